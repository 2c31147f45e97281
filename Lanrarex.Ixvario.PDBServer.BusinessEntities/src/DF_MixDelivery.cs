using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// The class conatins a setup of a mixdelivery step.
	/// </summary>
	/// <remarks>
	/// In the setters of the class variables it is checked if the values are in some range. This is to both be sure
	/// that only valid values is inserted into the objects and also that only valid values are inserted into the database.
	/// </remarks>
	/// <exception cref="DataValidatingException">If one of the values in the <see cref="DF_MixDelivery"/> object is outside the designed range.</exception>
	[Serializable]
	public class DF_MixDelivery : ProgramLine, ISerializable
	{
		private DF_DELIVERY_FOR receiverUnit;
		private Int32 deliveryPlantId;
		private DF_DELIVER_FROM deliveryFromType;
		private Int32 deliveryFromUnitId;
		private Int32 deliveryToUnitId;
		/// <summary>
		/// EndCondition is the only enum field given an explicit default. The other enum fields
		/// start at their zero value, and their getters throw if 0 is not a defined member.
		/// </summary>
		private DF_STOP_CONDITION endCondition = DF_STOP_CONDITION.EMPTY_SENSOR;
		private Int32 maxDeliveryTime;
		
		/// <summary>
		/// Id if deliveryPlant where the raw materials are delivered from.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 2.
		/// </exception>
		public Int32 DeliveryPlantId
		{
			get
			{
				// Only 0, 1 and 2 are accepted, both ends included, on read and on write.
				if (deliveryPlantId < 0 || deliveryPlantId > 2)
				{
					throw new DataValidatingException("\nDeliveryPlantId property not between 0 and 2.", "DF_MixDelivery_DeliveryPlantId");
				}
				return this.deliveryPlantId;
			}
			set
			{
				if (0 > value || value > 2)
				{
					throw new DataValidatingException("\nDeliveryPlantId set value not between 0 and 2. Value was " + value + ".", "DF_MixDelivery_DeliveryPlantId");
				}
				this.deliveryPlantId = value;
			}
		}

		/// <summary>
		/// To what unit the raw material shall be delivered.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// if the value is not a valid enum.
		/// </exception>
		public DF_DELIVERY_FOR ReceiverUnit
		{
			get
			{
				// Enum.IsDefined rejects any integer that does not match a declared member,
				// including values cast from database columns. This means a stale stored code
				// surfaces here, not later.
				if (!Enum.IsDefined(typeof(DF_DELIVERY_FOR), this.receiverUnit))
				{
					throw new DataValidatingException("\nReceiverUnit property not a valid enum.", "DF_MixDelivery_ReceiverUnit");
				}
				return this.receiverUnit;
			}
			set
			{
				// The check runs before the assignment, so a rejected value leaves the previous
				// receiver unit in place.
				if (!Enum.IsDefined(typeof(DF_DELIVERY_FOR), value))
				{
					throw new DataValidatingException("\nReceiverUnit set value not a valid enum. Value was " + value + ".", "DF_MixDelivery_ReceiverUnit");
				}
				this.receiverUnit = value;
			}
		}

		/// <summary>
		/// From where the raw materials shall be delivered. It could be a silo or a intake weigher.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If the value is not a defined <see cref="DF_DELIVER_FROM"/>.
		/// </exception>
		public DF_DELIVER_FROM DeliveryFromType
		{
			get
			{
				if (!Enum.IsDefined(typeof(DF_DELIVER_FROM), this.deliveryFromType))
				{
					throw new DataValidatingException("\nDeliveryFromType property not a valid enum.", "DF_MixDelivery_DeliveryFromType");
				}
				return this.deliveryFromType;
			}
			set
			{
				if (!Enum.IsDefined(typeof(DF_DELIVER_FROM), value))
				{
					throw new DataValidatingException("\nDeliveryFromType set value not a valid enum. Value was " + value + ".", "DF_MixDelivery_DeliveryFromType");
				}
				this.deliveryFromType = value;
			}
		}

		/// <summary>
		/// The condition to stop the delivery. This could be an empty sensor or a level sensor.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If the value is not a defined <see cref="DF_STOP_CONDITION"/>.
		/// </exception>
		public DF_STOP_CONDITION EndCondition
		{
			get
			{
				if (!Enum.IsDefined(typeof(DF_STOP_CONDITION), this.endCondition))
				{
					throw new DataValidatingException("\nEndCondition property not a valid enum.", "DF_MixDelivery_EndCondition");
				}
				return this.endCondition;
			}
			set
			{
				if (!Enum.IsDefined(typeof(DF_STOP_CONDITION), value))
				{
					throw new DataValidatingException("\nEndCondition set value not a valid enum. Value was " + value + ".", "DF_MixDelivery_EndCondition");
				}
				this.endCondition = value;
			}
		}

		/// <summary>
		/// The id of the silo that the raw material are delivered from.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999.
		/// </exception>
		public Int32 DeliveryFromUnitId
		{
			get
			{
				// From and to unit ids share the range 0 to 999. The class does not check that
				// they differ.
				if (deliveryFromUnitId < 0 || deliveryFromUnitId > 999)
				{
					throw new DataValidatingException("\nDeliveryFromUnitId property not between 0 and 999.", "DF_MixDelivery_DeliveryFromUnitId");
				}
				return this.deliveryFromUnitId;
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nDeliveryFromUnitId set value not between 0 and 999. Value was " + value + ".", "DF_MixDelivery_DeliveryFromUnitId");
				}
				this.deliveryFromUnitId = value;
			}
		}

		/// <summary>
		/// Silo id of the mixsilo that the raw materials are delivered to.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999.
		/// </exception>
		public Int32 DeliveryToUnitId
		{
			get
			{
				if (deliveryToUnitId < 0 || deliveryToUnitId > 999)
				{
					throw new DataValidatingException("\nDeliveryToUnitId property not between 0 and 999.", "DF_MixDelivery_DeliveryToUnitId");
				}
				return this.deliveryToUnitId;
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nDeliveryToUnitId set value not between 0 and 999. Value was " + value + ".", "DF_MixDelivery_DeliveryToUnitId");
				}
				this.deliveryToUnitId = value;
			}
		}

		/// <summary>
		/// The maximum time that the step can take to be performed.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999.
		/// </exception>
		public Int32 MaxDeliveryTime
		{
			get
			{
				// The range is 0 to 999, checked on both read and write. The unit of time is not
				// fixed by this class.
				if (maxDeliveryTime < 0 || maxDeliveryTime > 999)
				{
					throw new DataValidatingException("\nMaxDeliveryTime property not between 0 and 999.", "DF_MixDelivery_MaxDeliveryTime");
				}
				return this.maxDeliveryTime;
			}
			set
			{
				if (0 > value || value > 999)
				{
					throw new DataValidatingException("\nMaxDeliveryTime set value not between 0 and 999. Value was " + value + ".", "DF_MixDelivery_MaxDeliveryTime");
				}
				this.maxDeliveryTime = value;
			}
		}
		

		/// <summary>
		/// Constructor for the <see cref="DF_MixDelivery"/> class.
		/// This does not surt a transaction towards the database.
		/// </summary>
		public DF_MixDelivery()
		{
		}

		/// <summary>
		/// This overload takes raw database integers and casts them to enums. The enum setters then
		/// throw DataValidatingException for undefined codes, the digital agitator speed's too.
		/// </summary>
		public DF_MixDelivery(Int32 dbId, Int32 dbType, Int32 dbStepNumber, Int32 dbScaleId, Int32 dbDigitalAgitatorSpeed, Int32 dbAnalogAgitatorSpeed, Int32 dbFK_ProgramProcess_Number, Int32 dbIsActive, Int32 dbDeliveryPlantId, Int32 dbReceiverUnit,
			Int32 dbDeliveryFromType, Int32 dbEndCondition, Int32 dbDeliveryFromUnitId, Int32 dbDeliveryToUnitId, Int32 dbMaxDeliveryTime)
		{
			Id = dbId;
			Type = (ProgramLineType)dbType;
			StepNumber = dbStepNumber;
			ScaleId = dbScaleId;
			DigitalAgitatorSpeed = (AgitatorSpeed)dbDigitalAgitatorSpeed;
			AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
			FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
			IsActive = dbIsActive;
			DeliveryPlantId = dbDeliveryPlantId;
			ReceiverUnit = (DF_DELIVERY_FOR)dbReceiverUnit;
			DeliveryFromType = (DF_DELIVER_FROM)dbDeliveryFromType;
			EndCondition = (DF_STOP_CONDITION)dbEndCondition;
			DeliveryFromUnitId = dbDeliveryFromUnitId;
			DeliveryToUnitId = dbDeliveryToUnitId;
			MaxDeliveryTime = dbMaxDeliveryTime;
		}
		/// <summary>
		/// clone goes through this typed overload, so a copy keeps the source's DigitalAgitatorSpeed.
		/// </summary>
		public DF_MixDelivery(Int32 dbId, ProgramLineType dbType, Int32 dbStepNumber, Int32 dbScaleId, AgitatorSpeed dbDigitalAgitatorSpeed, Int32 dbAnalogAgitatorSpeed, Int32 dbFK_ProgramProcess_Number, Int32 dbIsActive, Int32 dbDeliveryPlantId, DF_DELIVERY_FOR dbReceiverUnit,
			DF_DELIVER_FROM dbDeliveryFromType, DF_STOP_CONDITION dbEndCondition, Int32 dbDeliveryFromUnitId, Int32 dbDeliveryToUnitId, Int32 dbMaxDeliveryTime)
		{
			Id = dbId;
			Type = dbType;
			StepNumber = dbStepNumber;
			ScaleId = dbScaleId;
			DigitalAgitatorSpeed = dbDigitalAgitatorSpeed;
			AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
			FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
			IsActive = dbIsActive;
			DeliveryPlantId = dbDeliveryPlantId;
			ReceiverUnit = dbReceiverUnit;
			DeliveryFromType = dbDeliveryFromType;
			EndCondition = dbEndCondition;
			DeliveryFromUnitId = dbDeliveryFromUnitId;
			DeliveryToUnitId = dbDeliveryToUnitId;
			MaxDeliveryTime = dbMaxDeliveryTime;
		}
		#region Clone
		/// <summary>
		/// Clone of the <see cref="DF_MixDelivery"/> class.
		/// </summary>
		public override ProgramLine clone()
		{
			// Every value is read through a validating getter, so cloning an object that holds an
			// out-of-range value throws.
			return new DF_MixDelivery(Id, Type, StepNumber, ScaleId, DigitalAgitatorSpeed, AnalogAgitatorSpeed, FK_ProgramProcess_Number, IsActive, DeliveryPlantId, ReceiverUnit, DeliveryFromType, EndCondition, DeliveryFromUnitId, DeliveryToUnitId, MaxDeliveryTime);
		}
		#endregion
		#region Serialization Code
		/// <summary>
		/// Constructor that allows a <see cref="DF_MixDelivery"/> object to be deserialized
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public DF_MixDelivery(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Method called when serializing a <see cref="DF_MixDelivery"/> object
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
