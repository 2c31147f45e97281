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
	/// <summary>
	/// This class contains a specific instruction which belongs to a kind of
	/// <see cref="ProgramLine"/> object. A <see cref="Pause"/> object has all the properties
	/// of a <see cref="ProgramLine"/> object but also includes the ability to set a time for the
	/// pause.
	/// </summary>
	/// <remarks>
	/// In the setters of the class variables it is checked if the values are in some range. This is to both be sure
	/// that only valid values is inserted into the objects and also that only valid values are inserted into the database.
	/// </remarks>
	/// <exception cref="DataValidatingException">If one of the values in the <see cref="Pause"/> object is outside the designed range.</exception>
	[Serializable]
	public class Pause : ProgramLine,  ISerializable
	{
		private Int32 pauseTimeInMinutes;
		/// <summary>
		/// Constructor for the <see cref="Pause"/> class.
		/// This does not surt a transaction towards the database.
		/// </summary>
		public Pause()
		{
		}
		/// <summary>
		/// The type arrives as a raw Int32 and is cast to ProgramLineType with no check that it
		/// names a defined member. The agitator is always set to STOP, because this overload has no
		/// agitator parameter.
		/// </summary>
		public Pause(Int32 id, Int32 type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 pauseTimeInMinutes)
		{
			Id = id;
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			Type = (ProgramLineType)type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			PauseTimeInMinutes = pauseTimeInMinutes;
		}
/// <summary>
/// PauseTimeInMinutes
/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 99.
		/// </exception>
		public Int32 PauseTimeInMinutes
		{
			get
			{
				// The getter checks the range again, so a field that got a value without passing
				// the setter throws on read instead of handing back an out-of-range pause. A
				// default-constructed Pause reads 0, which passes.
				if(0 > this.pauseTimeInMinutes || this.pauseTimeInMinutes > 99)
				{
					throw new DataValidatingException("\nPauseTimeInMinutes property not between 0 and 99.", "Pause_PauseTimeInMinutes");
				}
				return this.pauseTimeInMinutes;
			}
			set
			{
				// Both ends are inclusive: 0 and 99 are accepted, and -1 and 100 throw before the
				// field changes.
				if(0 > value || value > 99)
				{
					throw new DataValidatingException("\nPauseTimeInMinutes set value not between 0 and 99. Value was " + value + ".", "Pause_PauseTimeInMinutes");
				}
				this.pauseTimeInMinutes = value;
			}
		}
		/// <summary>
		/// This overload leaves Id and DigitalAgitatorSpeed at whatever the base class gives them.
		/// Use it for a line that has no database id yet.
		/// </summary>
		public Pause(ProgramLineType type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 pauseTimeInMinutes)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.PauseTimeInMinutes = pauseTimeInMinutes;
		}
		/// <summary>
		/// This is the overload that clone uses. DigitalAgitatorSpeed is set to STOP here as well,
		/// so a copy always carries STOP whatever the source held.
		/// </summary>
		public Pause(Int32 id, ProgramLineType type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 pauseTimeInMinutes)
		{
			Id = id;
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			PauseTimeInMinutes = pauseTimeInMinutes;
		}
		#region Clone
		/// <summary>
		/// Clone of the <see cref="Pause"/> class.
		/// </summary>
		public override ProgramLine clone()
		{
			// Each value is read through its property getter, so cloning throws
			// DataValidatingException if any stored value is out of range.
			Pause tmpObj = new Pause(Id, Type, StepNumber, ScaleId, FK_ProgramProcess_Number, IsActive, PauseTimeInMinutes);
			return tmpObj;
		}
		#endregion
		#region Serialization Code
		/// <summary>
		/// Constructor that allows a <see cref="Pause"/> object to be deserialized
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public Pause(SerializationInfo info, StreamingContext context)
		{
			// Field values are restored by the helper rather than through the setters in this
			// class, so the setters' range checks are not run here. The getters still check on the
			// first read.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Method called when serializing a <see cref="Pause"/> object
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The helper is given the whole object. A field added later is written only if the
			// helper picks it up.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
	/// <summary>
	/// The class contains a section silo object on the disc for a mix silo.
	/// If the mix silo has devided silos the section silo objects will be sub properties in the mix silo.
	/// It will only be used in the GUI, because the content of this class will in the setup be put of
	/// <see cref="DF_MixSilo"/> and into the controllers. 
	/// </summary>
	/// <remarks>
	/// In the setters of the class variables it is checked if the values are in some range. This is to both be sure
	/// that only valid values is inserted into the objects and also that only valid values are inserted into the database.
	/// </remarks>
	[Serializable]
	public class DF_SectionSilo : ISerializable
	{
		/// <summary>
		/// Every range-checked field starts at 0, which is inside its range, so a silo built with
		/// the default constructor can be read without throwing.
		/// </summary>
		private Int32 sectionSiloId;
		private Int32 sectionPlantId;
		private Int32 emptySensorAmount;
		private Int32 levelSensorAmount;
		private Int32 fullSensorAmount;
		private Int32 outletId;
		private Int32 feedhopperPositionInDisc;
		private Int32 returnOutletPositionInDisc;
		/// <summary>
		/// The Id for the section silo.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 99.
		/// </exception>
		public Int32 SectionSiloId 
		{
			get 
			{
				if(0 > this.sectionSiloId || this.sectionSiloId > 99)
				{
					throw new DataValidatingException("\nSectionSiloId property not between 0 and 99.", "DF_SectionSilo_SectionSiloId");
				}
				return this.sectionSiloId;
			}
			set
			{
				if(0 > value || value > 99)
				{
					throw new DataValidatingException("\nSectionSiloId set value not between 0 and 99. Value was " + value + ".", "DF_SectionSilo_SectionSiloId");
				}
				// The field is assigned before the list is told, so a listener that reads the item
				// sees the new value. A rejected value throws before this line, and then no event
				// fires.
				sectionSiloId = value;
				
				// Outside a list m_list is null, and then nothing is raised. This also holds while
				// the constructor runs, because m_list is attached only afterwards.
				if( m_list != null )
				{
				// IndexOf gives -1 if m_list is set but this item has since been removed from it.
				// In that case the ItemChanged event carries -1 as its index.
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		
		/// <summary>
		/// The name of the silo
		/// </summary>
		public String Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// Name is not checked in any way. A null value is stored as given, and only the
				// field initializer supplies the empty default.
				name = value;
				
				if( m_list != null )
				{
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// Id that identifies which <see cref="DF_SectionPlant"/> the silo is connected to.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 99.
		/// </exception>
		public Int32 SectionPlantId 
		{
			get 
			{
				if(0 > this.sectionPlantId || this.sectionPlantId > 99)
				{
					throw new DataValidatingException("\nSectionPlantId property not between 0 and 99.", "DF_SectionSilo_SectionPlantId");
				}
				return this.sectionPlantId;
			}
			set
			{
				if(0 > value || value > 99)
				{
					throw new DataValidatingException("\nSectionPlantId set value not between 0 and 99. Value was " + value + ".", "DF_SectionSilo_SectionPlantId");
				}
				sectionPlantId = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		
		/// <summary>
		/// The "sensor" in the silo that controls that it is empty.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999999.
		/// </exception>
		public Int32 EmptySensorAmount 
		{
			get 
			{
				// The range is 0 to 999999, both ends included. It is checked on read as well as
				// on write.
				if(0 > this.emptySensorAmount || this.emptySensorAmount > 999999)
				{
					throw new DataValidatingException("\nEmptySensorAmount property not between 0 and 999999.", "DF_SectionSilo_EmptySensorAmount");
				}
				return this.emptySensorAmount;
			}
			set
			{
				if(0 > value || value > 999999)
				{
					throw new DataValidatingException("\nEmptySensorAmount set value not between 0 and 999999. Value was " + value + ".", "DF_SectionSilo_EmptySensorAmount");
				}
				emptySensorAmount = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// The amount of raw materials above the <see cref="EmptySensorAmount"/> into the distribution is stopped. 
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999999.
		/// </exception>
		public Int32 LevelSensorAmount 
		{
			get 
			{
				if(0 > this.levelSensorAmount || this.levelSensorAmount > 999999)
				{
					throw new DataValidatingException("\nLevelSensorAmount property not between 0 and 999999.", "DF_SectionSilo_LevelSensorAmount");
				}
				return this.levelSensorAmount;
			}
			set
			{
				if(0 > value || value > 999999)
				{
					throw new DataValidatingException("\nLevelSensorAmount set value not between 0 and 999999. Value was " + value + ".", "DF_SectionSilo_LevelSensorAmount");
				}
				levelSensorAmount = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// The maximum content of the silo.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999999.
		/// </exception>
		public Int32 FullSensorAmount 
		{
			get 
			{
				if(0 > this.fullSensorAmount || this.fullSensorAmount > 999999)
				{
					throw new DataValidatingException("\nFullSensorAmount property not between 0 and 999999.", "DF_SectionSilo_FullSensorAmount");
				}
				return this.fullSensorAmount;
			}
			set
			{
				if(0 > value || value > 999999)
				{
					throw new DataValidatingException("\nFullSensorAmount set value not between 0 and 999999. Value was " + value + ".", "DF_SectionSilo_FullSensorAmount");
				}
				fullSensorAmount = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		/// <summary>
		/// Id that identifies which outlet the silo release product to.
		/// </summary>
		public Int32 OutletId 
		{
			// OutletId has no range check, unlike the other numeric properties. Any Int32 is
			// stored and raised to the list.
			get 
			{
				return this.outletId;
			}
			set
			{
				outletId = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// Position in the "disc" that the silo dumps material down the feed hopper.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 5000.
		/// </exception>
		public Int32 FeedhopperPositionInDisc 
		{
			get 
			{
				// The disc position runs from 0 to 5000, both ends included. The feed hopper and
				// return outlet positions share this range but are not compared with each other.
				if(0 > this.feedhopperPositionInDisc || this.feedhopperPositionInDisc > 5000)
				{
					throw new DataValidatingException("\nFeedhopperPositionInDisc property not between 0 and 5000.", "DF_SectionSilo_FeedhopperPositionInDisc");
				}
				return this.feedhopperPositionInDisc;
			}
			set
			{
				if(0 > value || value > 5000)
				{
					throw new DataValidatingException("\nFeedhopperPositionInDisc set value not between 0 and 5000. Value was " + value + ".", "DF_SectionSilo_FeedhopperPositionInDisc");
				}
				feedhopperPositionInDisc = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		/// <summary>
		/// Position in the "disc" that the silo can dump product put into the silo (from big return silos).
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 5000.
		/// </exception>
		public Int32 ReturnOutletPositionInDisc 
		{
			get 
			{
				if(0 > this.returnOutletPositionInDisc || this.returnOutletPositionInDisc > 5000)
				{
					throw new DataValidatingException("\nReturnOutletPositionInDisc property not between 0 and 5000.", "DF_SectionSilo_ReturnOutletPositionInDisc");
				}
				return this.returnOutletPositionInDisc;
			}
			set
			{
				if(0 > value || value > 5000)
				{
					throw new DataValidatingException("\nReturnOutletPositionInDisc set value not between 0 and 5000. Value was " + value + ".", "DF_SectionSilo_ReturnOutletPositionInDisc");
				}
				returnOutletPositionInDisc = value;
				
				if( m_list != null )
				{
				InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}		
		/// <summary>
		/// The field initializer runs before any constructor body, so Name is never null on a new
		/// silo unless null is set explicitly.
		/// </summary>
		private String name = "";
		/// <summary>
		/// Constructor for the <see cref="DF_SectionSilo"/> class.
		/// This does not surt a transaction towards the database.
		/// </summary>
		public DF_SectionSilo()
		{
		}

		/// <summary>
		/// Each argument goes through its setter, so a bad value throws part-way through, leaving
		/// the fields before it already set. No list event fires, because m_list is still null.
		/// </summary>
		public DF_SectionSilo(Int32 sectionSiloId, String name, Int32 sectionPlantId, Int32 emptySensorAmount, Int32 levelSensorAmount, Int32 fullSensorAmount, Int32 outletId, Int32 feedhopperPositionInDisc, Int32 returnOutletPositionInDisc)
		{
			SectionSiloId = sectionSiloId;
			Name = name;
			SectionPlantId = sectionPlantId;
			EmptySensorAmount = emptySensorAmount;
			LevelSensorAmount = levelSensorAmount;
			FullSensorAmount = fullSensorAmount;
			OutletId = outletId;
			FeedhopperPositionInDisc = feedhopperPositionInDisc;
			ReturnOutletPositionInDisc = returnOutletPositionInDisc;
		}
		#region Clone
		/// <summary>
		/// Clone of the <see cref="DF_SectionSilo"/> class.
		/// </summary>
		public DF_SectionSilo clone()
		{
			// The copy is a new object whose m_list is null, so changing the copy never raises
			// events on the original's list.
			return new DF_SectionSilo(SectionSiloId, Name, SectionPlantId, EmptySensorAmount, LevelSensorAmount, 
				FullSensorAmount, OutletId, FeedhopperPositionInDisc, ReturnOutletPositionInDisc);
		}
		#endregion
		#region Serialization Code
		/// <summary>
		/// Constructor that allows a <see cref="DF_SectionSilo"/> object to be deserialized
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public DF_SectionSilo(SerializationInfo info, StreamingContext context)
		{
			// m_list is marked NonSerialized, so a deserialized silo comes back detached and
			// raises no list events until it is attached again.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Method called when serializing a <see cref="DF_SectionSilo"/> object
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion

		// Backpointer to the list. For some reason the CollectionBase doesn't do this for us, or does but I don't see
		// how to access it. 
		[NonSerialized]
		public IList m_list = null;

		/// <summary>
		/// m_list must really be a DF_SectionSiloList_Adv, because any other IList here causes an
		/// InvalidCastException on the first property change.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if( m_list != null )
			{
				((DF_SectionSiloList_Adv)m_list).InvokeOnListChanged(e);
			}
		}
	}
	/// <summary>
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
			DF_MixDelivery tmpObj = new DF_MixDelivery(Id, Type, StepNumber, ScaleId, DigitalAgitatorSpeed, AnalogAgitatorSpeed, FK_ProgramProcess_Number, IsActive, DeliveryPlantId, ReceiverUnit, DeliveryFromType, EndCondition, DeliveryFromUnitId, DeliveryToUnitId, MaxDeliveryTime);
			return tmpObj;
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
	/// <summary>
	/// This class contains a specific instruction which belongs to a kind of
	/// <see cref="ProgramLine"/> object. A <see cref="CheckDistribution"/> object has all the properties
	/// of a <see cref="ProgramLine"/> object but also includes the ability to check the distribution
	/// to a range of pens.
	/// </summary>
	/// <remarks>
	/// In the setters of the class variables it is checked if the values are in some range. This is to both be sure
	/// that only valid values is inserted into the objects and also that only valid values are inserted into the database.
	/// </remarks>
	/// <exception cref="DataValidatingException">If one of the values in the <see cref="CheckDistribution"/> object is outside the designed range.</exception>
	[Serializable]
	public class CheckDistribution : ProgramLine,  ISerializable
	{
		private Int32 minimumPercentOfDailyQuantity;
		private Int32 fromPen;
		private Int32 toPen;
		/// <summary>
		/// The error report type defaults to EVENT. The other fields default to 0, which is inside
		/// their ranges.
		/// </summary>
		private CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType = CHECK_DISTRIBUTION_ERROR_SHOWN_AT.EVENT;
		/// <summary>
		/// Constructor for the <see cref="CheckDistribution"/> class.
		/// This does not surt a transaction towards the database.
		/// </summary>
		public CheckDistribution()
		{
		}
		/// <summary>
		/// errorReportType is cast from Int32 and then validated by the ErrorReportType setter, so
		/// an undefined code throws here.
		/// </summary>
		public CheckDistribution(Int32 id, Int32 type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 minimumPercentOfDailyQuantity, Int32 fromPen, Int32 toPen, Int32 errorReportType)
		{
			Id = id;
			Type = (ProgramLineType)type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
			FromPen = fromPen;
			ToPen = toPen;
			ErrorReportType = (CHECK_DISTRIBUTION_ERROR_SHOWN_AT)errorReportType;
		}
		public CheckDistribution(Int32 id, ProgramLineType type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 minimumPercentOfDailyQuantity, Int32 fromPen, Int32 toPen, CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType)
		{
			Id = id;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
			FromPen = fromPen;
			ToPen = toPen;
			ErrorReportType = errorReportType;
		}
		
		/// <summary>
		/// This overload sets no Id and is meant for a line not yet stored.
		/// </summary>
		public CheckDistribution(ProgramLineType type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 minimumPercentOfDailyQuantity, Int32 fromPen, Int32 toPen, CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
			this.FromPen = fromPen;
			this.ToPen = toPen;
			this.ErrorReportType = errorReportType;
		}
		
		/// <summary>
		/// The minimum percent of the daily quantity used when checking the distribution.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 100.
		/// </exception>
		public Int32 MinimumPercentOfDailyQuantity 
		{
			get 
			{
				// A percentage from 0 to 100, both ends included. For example, 100 is accepted and
				// 101 throws.
				if(0 > this.minimumPercentOfDailyQuantity || this.minimumPercentOfDailyQuantity > 100)
				{
					throw new DataValidatingException("\nMinimumPercentOfDailyQuantity property not between 0 and 100.", "CheckDistribution_MinimumPercentOfDailyQuantity");
				}
				return this.minimumPercentOfDailyQuantity;
			}
			set
			{
				if(0 > value || value > 100)
				{
					throw new DataValidatingException("\nMinimumPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", "CheckDistribution_MinimumPercentOfDailyQuantity");
				}
				this.minimumPercentOfDailyQuantity = value;
			}
		}
		/// <summary>
		/// The first pen to check for distribution.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999.
		/// </exception>
		public Int32 FromPen 
		{
			get 
			{
				if(0 > this.fromPen || this.fromPen > 999)
				{
					throw new DataValidatingException("\nFromPen property not between 0 and 999.", "CheckDistribution_FromPen");
				}
				return this.fromPen;
			}
			set
			{
				// FromPen and ToPen are each checked on their own. FromPen greater than ToPen is
				// not rejected here.
				if(0 > value || value > 999)
				{
					throw new DataValidatingException("\nFromPen set value not between 0 and 999. Value was " + value + ".", "CheckDistribution_FromPen");
				}
				this.fromPen = value;
			}
		}
		/// <summary>
		/// The last pen to check for distribution. TIP! The pen numbering continues after the mixsilos i.e. if there is 3 mixsilos
		/// the numbering ofthe pens will be 4, 5, 6 etc.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999.
		/// </exception>
		public Int32 ToPen 
		{
			get 
			{
				// Pen numbers continue after the mix silos. For example, with 3 mix silos the
				// first pen is 4, so a range covering the first three pens is FromPen 4, ToPen 6.
				if(0 > this.toPen || this.toPen > 999)
				{
					throw new DataValidatingException("\nToPen property not between 0 and 999.", "CheckDistribution_ToPen");
				}
				return this.toPen;
			}
			set
			{
				if(0 > value || value > 999)
				{
					throw new DataValidatingException("\nToPen set value not between 0 and 999. Value was " + value + ".", "CheckDistribution_ToPen");
				}
				this.toPen = value;
			}
		}
		/// <summary>
		/// Where the errors associated with the distribution shall be shown. <see cref="CHECK_DISTRIBUTION_ERROR_SHOWN_AT"/>.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If the value is not a defined <see cref="CHECK_DISTRIBUTION_ERROR_SHOWN_AT"/>.
		/// </exception>
		public CHECK_DISTRIBUTION_ERROR_SHOWN_AT ErrorReportType 
		{
			get 
			{
				if(!Enum.IsDefined(typeof(CHECK_DISTRIBUTION_ERROR_SHOWN_AT), this.errorReportType))
				{
					throw new DataValidatingException("\nErrorReportType property not a valid enum.", "CheckDistribution_ErrorReportType");
				}
				return this.errorReportType;
			}
			set
			{
				// Enum.IsDefined is checked before assignment, so an invalid value leaves the old
				// report type unchanged.
				if(!Enum.IsDefined(typeof(CHECK_DISTRIBUTION_ERROR_SHOWN_AT), value))
				{
					throw new DataValidatingException("\nErrorReportType set value not a valid enum. Value was " + value + ".", "CheckDistribution_ErrorReportType");
				}
				this.errorReportType = value;
			}
		}
		#region Clone
		/// <summary>
		/// Clone of the <see cref="CheckDistribution"/> class.
		/// </summary>
		public override ProgramLine clone()
		{
			// This goes through the constructor overload that takes an Id, so the copy keeps the
			// same Id as the source.
			CheckDistribution tmpObj = new CheckDistribution(Id, Type, StepNumber, ScaleId, FK_ProgramProcess_Number, IsActive, MinimumPercentOfDailyQuantity, FromPen, ToPen, ErrorReportType);
			return tmpObj;
		}
		#endregion
		#region Serialization Code
		/// <summary>
		/// Constructor that allows a <see cref="CheckDistribution"/> object to be deserialized
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public CheckDistribution(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Method called when serializing a <see cref="CheckDistribution"/> object
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
    #region RemotePackages
    /// <summary>
    /// In the normalize we have a distribution and delivery of a raw material, we
    /// want now to register a loss / gain on the scale that we fetched the raw material from send back
    /// from the JBox.
    /// </summary>
    [Serializable]
    public class RemoteRegisterLossOrGainOnBatch : PCParam, ISerializable
    {
        /// <summary>
        /// The scale id
        /// </summary>
        private int scaleId;
        /// <summary>
        /// The processcontroller id
        /// </summary>
        private int processControllerId;
        /// <summary>
        /// How much is fetched
        /// </summary>
        private double howMuchWasIntaken;
        /// <summary>
        /// The remote pre actual content
        /// </summary>
        private double remotePreActualContentKg;
        /// <summary>
        /// Post actual content
        /// </summary>
        private double remotePostActualContentKg;

        /// <summary>
        /// Scale id as a readable and writable property.
        /// <returns>Returns ScaleId</returns>
        /// </summary>
        public int ScaleId
        {
            get { return scaleId; }
            set { scaleId = value; }
        }

        /// <summary>
        /// The processcontroller id.
        /// <returns>Returns process controller id</returns>
        /// </summary>
        public int ProcessControllerId
        {
            get { return processControllerId; }
            set { processControllerId = value; }
        }

        /// <summary>
        /// How much was taken as a readable and writable property. 
        /// <returns>Returns how much was intaken</returns>
        /// </summary>
        public double HowMuchWasIntaken
        {
            get { return howMuchWasIntaken; }
            set { howMuchWasIntaken = value; }
        }

        /// <summary>
        /// The Pre actual content that the remote controller sends back as a readable and writable property.
        /// <returns>Returns remote pre actual content in Kg</returns>
        /// </summary>
        public double RemotePreActualContentKg
        {
            get { return remotePreActualContentKg; }
            set { remotePreActualContentKg = value; }
        }

        /// <summary>
        /// The POST actual content that the remote controller sends back as a readable and writable property.
        /// <returns>Returns remote post content in Kg</returns>
        /// </summary>
        public double RemotePostActualContentKg
        {
            get { return remotePostActualContentKg; }
            set { remotePostActualContentKg = value; }
        }

        /// <summary>
        /// Constructor for the registration of the loss / gain.
        /// </summary>
        /// <param name="scaleId">The scaleid that the remote shall register difference on</param>
        /// <param name="processControllerId">The processcontroller id</param>
        /// <param name="howMuchWasIntaken">How much was intaken from the silo that delivered to mini intake</param>
        /// <param name="remotePreActualContentKg">How much was registered when we start the remote regloss</param>
        /// <param name="remotePostActualContentKg">How much was registered when we stopped the remote regloss</param>
        public RemoteRegisterLossOrGainOnBatch(int scaleId, int processControllerId,
            double howMuchWasIntaken, double remotePreActualContentKg, double remotePostActualContentKg)
        {
            // Type is set first, so the receiver can tell which parameter kind the package
            // carries. The constructors that take arguments all set it themselves.
            Type = REMOTE_PARAM.REMOTE_REGISTER_LOSS_OR_GAIN_ON_BATCH;
            // None of these values are range-checked, so negative or NaN amounts are passed on as
            // given.
            ScaleId = scaleId;
            ProcessControllerId = processControllerId;
            HowMuchWasIntaken = howMuchWasIntaken;
            RemotePreActualContentKg = remotePreActualContentKg;
            RemotePostActualContentKg = remotePostActualContentKg;
        }

        #region Serialization Code
        /// <summary>
        /// Constructor that allows a <see cref="RemoteRegisterLossOrGainOnBatch"/> object to be deserialized
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public RemoteRegisterLossOrGainOnBatch(SerializationInfo info, StreamingContext context)
        {
            // Type is not set in this constructor. Its value comes only from what the helper
            // restores.
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Method called when serializing a <see cref="RemoteRegisterLossOrGainOnBatch"/> object
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }
    /// <summary>
    /// Returns if there is enough roon in the tank to distribute. There has to be 2% room in the tank available opposite what is added.
    /// </summary>
    [Serializable]
    public class RemoteCheckRoomInTank : PCComObj, ISerializable
    {
        /// <summary>
        /// If there is enough room in the tank.
        /// </summary>
        private Boolean roomInTank;

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteCheckRoomInTank()
        {
            // Both constructors set the return type, so a reply built either way is tagged as a
            // room-in-tank answer. RoomInTank defaults to false.
            Type = REMOTE_RETURN_TYPE.REMOTE_CHECK_ROOM_IN_TANK;
        }

        /// <summary>
        /// Constructor initializing the properties
        /// </summary>
        /// <param name="roomInTank">value to set the roomInTank variable to</param>
        public RemoteCheckRoomInTank( Boolean roomInTank)
        {
            Type = REMOTE_RETURN_TYPE.REMOTE_CHECK_ROOM_IN_TANK;
            RoomInTank = roomInTank;
        }

        /// <summary>
        /// Readable and writeable property for roomInTank.
        /// </summary>
        public Boolean RoomInTank
        {
            get { return roomInTank; }
            set { roomInTank = value; }
        }

        #region Serialization Code
        /// <summary>
        /// Constructor that allows a <see cref="RemoteCheckRoomInTank"/> object to be deserialized
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public RemoteCheckRoomInTank(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Method called when serializing a <see cref="RemoteCheckRoomInTank"/> object
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion
    }


    /// <summary>
    /// Reg the intake of a silo to batchdettails.
    /// </summary>
    [Serializable]
    public class RegIntakeFromSilo : PCParam, ISerializable
    {
        /// <summary>
        /// The referenced objects are held by reference. Whether they are written with this package
        /// depends on the serialization helper.
        /// </summary>
        private BatchConsistOf newComponent;
        private int logOrderId;
        private LogEvent logEvent;
        private PersistentProgramLineState persistentProgramLineState;
        private long transferId;
        private int mixSiloId;

        /// <summary>
        /// New component 
        /// </summary>
        public BatchConsistOf NewComponent
        {
            get { return newComponent; }
            set { newComponent = value; }
        }

        public int LogOrderId
        {
            get { return logOrderId; }
            set { logOrderId = value; }
        }

        /// <summary>
        /// The log event
        /// </summary>
        public LogEvent TheLogEvent
        {
            get { return logEvent; }
            set { logEvent = value; }
        }

        /// <summary>
        /// The perpertualprogramline state 
        /// </summary>
        public PersistentProgramLineState PersistentState
        {
            get { return persistentProgramLineState; }
            set { persistentProgramLineState = value; }
        }
        /// <summary>
        /// SiloTransfer ID
        /// </summary>
        public long TransferId
        {
            get { return transferId; }
            set { transferId = value; }
        }

        public int MixSiloId
        {
            get { return mixSiloId; }
            set { mixSiloId = value; }
        }
        /// <summary>
        /// Constructor initializing the properties
        /// </summary>
        /// <param name="newComponent">NewComponent to reg on batchdetails.</param>
        /// <param name="logOrderTid">LogOrderTid value</param>
        /// <param name="theLogEvent">LogEvent value</param>
         /// <param name="persistentState">PersistentProgramLine value</param>
        /// <param name="transferId">SiloTransferId value, the unique transfer</param>
        /// <param name="mixSiloId">Id of the mix silo</param>
        public RegIntakeFromSilo(BatchConsistOf newComponent, int logOrderTid, LogEvent theLogEvent, PersistentProgramLineState persistentState, long transferId, int mixSiloId)
        {
            // Type is set before the other values and is also set in the parameterless
            // constructor, so every instance built in code carries REG_INTAKE_FROM_SILO.
            Type = REMOTE_PARAM.REG_INTAKE_FROM_SILO;
            NewComponent = newComponent;
            LogOrderId = logOrderTid;
            TheLogEvent = theLogEvent;
            PersistentState = persistentState;
            // TransferId is a long, unlike the other ids, and identifies one transfer.
            this.TransferId = transferId;
            MixSiloId = mixSiloId;
        }
        /// <summary>
        /// Leaves every reference null and every number 0. Callers fill in the properties
        /// afterwards.
        /// </summary>
        public RegIntakeFromSilo()
        {
            Type = REMOTE_PARAM.REG_INTAKE_FROM_SILO;
        }
        #region Serialization Code
        /// <summary>
        /// Constructor that allows a <see cref="RegIntakeFromSilo"/> object to be deserialized
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public RegIntakeFromSilo(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Method called when serializing a <see cref="RegIntakeFromSilo"/> object
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion


    }

    /// <summary>
    /// This should return if the tank is delivering to the mixsilo we want.
    /// if not it shall stop its delivery so the wantedMixSilo can deliver to the tank
    /// </summary>
    [Serializable]
    public class GetRemoteCheckIfTankIsDeliveringToWantedMixsilo : PCParam, ISerializable
    {
        private Int32 tankId;
        private Int32 tankPcid;
        private Int32 mixsiloId;

        /// <summary>
        /// Only the type is set. TankId, TankPcid and MixsiloId stay 0 until they are assigned.
        /// </summary>
        public GetRemoteCheckIfTankIsDeliveringToWantedMixsilo()
        {
            Type = REMOTE_PARAM.GET_REMOTE_CHECK_IF_TANK_IS_DELIVERING_TO_WANTED_MIXSILO;
        }

        #region Properties

        public Int32 TankId
        {
            get { return tankId; }
            set { tankId = value; }
        }

        public Int32 TankPcid
        {
            get { return tankPcid; }
            set { tankPcid = value; }
        }

        public Int32 MixsiloId
        {
            get { return mixsiloId; }
            set { mixsiloId = value; }
        }
        #endregion

        /// <summary>
        /// The three ids are stored without range checks.
        /// </summary>
        public GetRemoteCheckIfTankIsDeliveringToWantedMixsilo(Int32 tankId, Int32 tankPcid, Int32 mixsiloId)
        {
            Type = REMOTE_PARAM.GET_REMOTE_CHECK_IF_TANK_IS_DELIVERING_TO_WANTED_MIXSILO;
            TankId = tankId;
            TankPcid = tankPcid;
            MixsiloId = mixsiloId;
        }

        #region Serialization Code
        /// <summary>
        /// Constructor that allows a <see cref="GetRemoteCheckIfTankIsDeliveringToWantedMixsilo"/> object to be deserialized
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public GetRemoteCheckIfTankIsDeliveringToWantedMixsilo(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// This is the ISerializable entry point, and it must stay paired with the deserializing
        /// constructor above.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

    }
    #endregion

}
