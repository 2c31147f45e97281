/*
 * Describes a mix silo as a Silo with three level sensors (top, middle, bottom), each holding a
 * priority, a content in kg and an order amount in kg, plus links to an outlet, mixture, section
 * and pen. Both data constructors derive each sensor's digital-input logic id by adding a fixed
 * offset to the mix silo id. Only the long constructor also fills the inherited Silo fields,
 * setting Id to 100 plus the mix silo id. Most setters, once m_list has been assigned, raise an
 * ItemChanged notification carrying this object's index in that list. Three further properties
 * reuse the priority fields as their storage, and both clone methods build copies with freshly
 * cloned batch lists.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable] 
	public class MP_Mixsilo : Silo, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Offsets added to the mix silo id: mix silo 7 gets logic ids 24307, 24407 and 24507. The
		/// three ranges stay apart only while ids are 0 to 99; id 100 gives a top id of 24400, the
		/// same as the middle id for mix silo 0.
		/// </summary>
		private const int sensorTopDigitalInLogicIdOffset		= 24300;
		private const int sensorMiddleDigitalInLogicIdOffset	= 24400;
		private const int sensorBottomDigitalInLogicIdOffset	= 24500;

		private int mixsiloId;
		private int outletId;
		private int mixsiloTopSensorPriority;
		private int mixsiloMiddleSensorPriority;
		private int mixsiloBottomSensorPriority;
		private double mixsiloTopSensorContentKg;
		private double mixsiloMiddleSensorContentKg;
		private double mixsiloBottomSensorContentKg;
		private double orderAmountKgTopSensor;
		private double orderAmountKgMiddleSensor;
		private double orderAmountKgBottomSensor;
		private int sensorTopDigitalInLogicId;
		private int sensorMiddleDigitalInLogicId;
		private int sensorBottomDigitalInLogicId;
		private double percentOfDailyQuantity;
		private int mixtureId;
		private int numberOfOrdersWaiting;
		private int sectionId;
		private int penPcid;
		private string multiphaseMixtureId = "";

		/// <summary>
		/// Public and marked NonSerialized. While it is null the setters raise no notification.
		/// Once it is set it should contain this object, because the index sent is
		/// m_list.IndexOf(this), which is -1 when the object is absent.
		/// </summary>
		[NonSerialized]
		public System.Collections.IList m_list;


		public MP_Mixsilo()
		{
		}

		/// <summary>
		/// Every value is assigned through a property. m_list has no initializer and is still null
		/// during construction, so no list notification fires here. The batch lists are stored as
		/// the references passed in.
		/// </summary>
		public MP_Mixsilo(int dbMixsiloId, int dbOutletId,  double dbPercentOfDailyQuantity, int dbMixtureId, 
			string dbMultiphaseMixtureId, int dbNumberOfOrdersWaiting, int dbMixsiloTopSensorPriority, 
			int dbMixsiloMiddleSensorPriority, int dbMixsiloBottomSensorPriority, double dbMixsiloTopSensorContentKg, 
			double dbMixsiloMiddleSensorContentKg, double dbMixsiloBottomSensorContentKg, double dbOrderAmountKgTopSensor, 
			double dbOrderAmountKgMiddleSensor, double dbOrderAmountKgBottomSensor, string dbName, double dbAlarmLimit, 
			double dbMaxLimit, double dbActualContentKg, double dbTotalConsumption, int dbPcid, int dbScaleId,
			System.Collections.ArrayList dbBatchAL, System.Collections.ArrayList dbAllBatchAL, double dbDailyUseOfComponent, double dbUseSinceLastMidnightCalculation,
			int dbSectionId, int dbPenPcid)
		{
			this.MixsiloId = dbMixsiloId;
			this.OutletId = dbOutletId;
			this.MixtureId = dbMixtureId;
			this.PercentOfDailyQuantity = dbPercentOfDailyQuantity;
			this.MixsiloTopSensorContentKg = dbMixsiloTopSensorContentKg;
			this.MixsiloMiddleSensorContentKg = dbMixsiloMiddleSensorContentKg;
			this.MixsiloBottomSensorContentKg = dbMixsiloBottomSensorContentKg;
			this.OrderAmountKgTopSensor = dbOrderAmountKgTopSensor;
			this.OrderAmountKgMiddleSensor = dbOrderAmountKgMiddleSensor;
			this.OrderAmountKgBottomSensor = dbOrderAmountKgBottomSensor;
			this.MultiphaseMixtureId = dbMultiphaseMixtureId;
			this.MixsiloTopSensorPriority = dbMixsiloTopSensorPriority;
			this.MixsiloMiddleSensorPriority = dbMixsiloMiddleSensorPriority;
			this.MixsiloBottomSensorPriority = dbMixsiloBottomSensorPriority;
			this.NumberOfOrdersWaiting = dbNumberOfOrdersWaiting;
			this.SectionId = dbSectionId;
			this.PenPcid = dbPenPcid;
			// Built from the dbMixsiloId parameter rather than from any value the caller supplies,
			// so these three ids always follow the offsets at construction.
			this.SensorTopDigitalInLogicId = dbMixsiloId + sensorTopDigitalInLogicIdOffset;
			this.SensorMiddleDigitalInLogicId = dbMixsiloId + sensorMiddleDigitalInLogicIdOffset;
			this.SensorBottomDigitalInLogicId = dbMixsiloId + sensorBottomDigitalInLogicIdOffset;
			// Silo Id is shifted by 100, so mix silo 5 becomes Id 105.
			Id = 100 + dbMixsiloId;
			Name = dbName;
			AlarmLimit = dbAlarmLimit;
			MaxLimit = dbMaxLimit;
			ActualContentKg = dbActualContentKg;
			TotalConsumption = dbTotalConsumption;
			PcId = dbPcid;
			ScaleId = dbScaleId;
			BatchAL = dbBatchAL;
			AllBatchesAL = dbAllBatchAL;
			DailyUseOfComponent = dbDailyUseOfComponent;
			UseSinceLastMidnightCalculation = dbUseSinceLastMidnightCalculation;
		}

		public MP_Mixsilo(int dbMixsiloId, int dbOutletId,  double dbPercentOfDailyQuantity, int dbMixtureId,
			string dbMultiphaseMixtureId, int dbNumberOfOrdersWaiting, int dbMixsiloTopSensorPriority, 
			int dbMixsiloMiddleSensorPriority, int dbMixsiloBottomSensorPriority, double dbMixsiloTopSensorContentKg, 
			double dbMixsiloMiddleSensorContentKg, double dbMixsiloBottomSensorContentKg, double dbOrderAmountKgTopSensor, 
			double dbOrderAmountKgMiddleSensor, double dbOrderAmountKgBottomSensor, int dbSectionId, int dbPenPcid)
		{
			// The short constructor starts with empty batch lists so that clone's foreach loops
			// have something to walk; Name, Id and the other Silo values are not set here.
			BatchAL = new System.Collections.ArrayList();
			AllBatchesAL = new System.Collections.ArrayList();
			this.MixsiloId = dbMixsiloId;
			this.OutletId = dbOutletId;
			this.MixtureId = dbMixtureId;
			this.PercentOfDailyQuantity = dbPercentOfDailyQuantity;
			this.MixsiloTopSensorContentKg = dbMixsiloTopSensorContentKg;
			this.MixsiloMiddleSensorContentKg = dbMixsiloMiddleSensorContentKg;
			this.MixsiloBottomSensorContentKg = dbMixsiloBottomSensorContentKg;
			this.OrderAmountKgTopSensor = dbOrderAmountKgTopSensor;
			this.OrderAmountKgMiddleSensor = dbOrderAmountKgMiddleSensor;
			this.OrderAmountKgBottomSensor = dbOrderAmountKgBottomSensor;
			this.MultiphaseMixtureId = dbMultiphaseMixtureId;
			this.MixsiloTopSensorPriority = dbMixsiloTopSensorPriority;
			this.MixsiloMiddleSensorPriority = dbMixsiloMiddleSensorPriority;
			this.MixsiloBottomSensorPriority = dbMixsiloBottomSensorPriority;
			this.NumberOfOrdersWaiting = dbNumberOfOrdersWaiting;
			this.SectionId = dbSectionId;
			this.PenPcid = dbPenPcid;
			this.SensorTopDigitalInLogicId = dbMixsiloId + sensorTopDigitalInLogicIdOffset;
			this.SensorMiddleDigitalInLogicId = dbMixsiloId + sensorMiddleDigitalInLogicIdOffset;
			this.SensorBottomDigitalInLogicId = dbMixsiloId + sensorBottomDigitalInLogicIdOffset;
		}

		/// <summary>
		/// Changing MixsiloId later does not recompute Id or the three sensor logic ids; those
		/// follow the id only at construction.
		/// </summary>
		public int MixsiloId
		{
			get{ return this.mixsiloId;}

			set
			{	
				this.mixsiloId = value;

				// Shared pattern in most setters: store the value first, then notify the list when
				// one is attached, so listeners read the new value.
				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int MixtureId
		{
			get{ return this.mixtureId;}

			set
			{	
				this.mixtureId = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int OutletId
		{
			get{ return this.outletId; }

			set
			{
				this.outletId = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double MixsiloTopSensorContentKg
		{
			get{ return this.mixsiloTopSensorContentKg;}

			set
			{	
				this.mixsiloTopSensorContentKg = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double MixsiloMiddleSensorContentKg
		{
			get{ return this.mixsiloMiddleSensorContentKg;}

			set
			{	
				this.mixsiloMiddleSensorContentKg = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double MixsiloBottomSensorContentKg
		{
			get{ return this.mixsiloBottomSensorContentKg;}

			set
			{	
				this.mixsiloBottomSensorContentKg = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double OrderAmountKgTopSensor
		{
			get{ return this.orderAmountKgTopSensor;}

			set
			{	
				this.orderAmountKgTopSensor = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double OrderAmountKgMiddleSensor
		{
			get{ return this.orderAmountKgMiddleSensor;}

			set
			{	
				this.orderAmountKgMiddleSensor = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double OrderAmountKgBottomSensor
		{
			get{ return this.orderAmountKgBottomSensor;}

			set
			{	
				this.orderAmountKgBottomSensor = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double PercentOfDailyQuantity
		{
			get{ return this.percentOfDailyQuantity;}

			set
			{	
				this.percentOfDailyQuantity = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public string MultiphaseMixtureId
		{
			get{ return this.multiphaseMixtureId;}

			set
			{	
				this.multiphaseMixtureId = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int SensorTopDigitalInLogicId
		{
			get{ return this.sensorTopDigitalInLogicId;}

			set
			{	
				this.sensorTopDigitalInLogicId = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int SensorMiddleDigitalInLogicId
		{
			get{ return this.sensorMiddleDigitalInLogicId;}

			set
			{	
				this.sensorMiddleDigitalInLogicId = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int SensorBottomDigitalInLogicId
		{
			get{ return this.sensorBottomDigitalInLogicId;}

			set
			{	
				this.sensorBottomDigitalInLogicId = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int MixsiloTopSensorPriority 
		{
			get{ return this.mixsiloTopSensorPriority;}

			set
			{	
				// This setter only stores the value and raises no list notification, unlike the
				// middle and bottom priority setters.
				this.mixsiloTopSensorPriority = value;
			}
		}

		public int MixsiloMiddleSensorPriority 
		{
			get{ return this.mixsiloMiddleSensorPriority;}

			set
			{	
				this.mixsiloMiddleSensorPriority = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int MixsiloBottomSensorPriority
		{
			get{ return this.mixsiloBottomSensorPriority;}

			set
			{	
				this.mixsiloBottomSensorPriority = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int NumberOfOrdersWaiting 
		{
			get{ return this.numberOfOrdersWaiting;}

			set
			{	
				this.numberOfOrdersWaiting = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int SectionId
		{
			get{ return this.sectionId;}

			set
			{	
				this.sectionId = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		
		public int PenPcid
		{
			get{ return this.penPcid;}

			set
			{
				this.penPcid = value;

				if (m_list != null)
					this.InvokeListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		/// <summary>
		/// Shares its storage with mixsiloTopSensorPriority, so writing either one changes both;
		/// writes made here raise no notification.
		/// </summary>
		public int DF_DistanceToReturnOutletDeliveryPlantOne
		{
			get{ return this.mixsiloTopSensorPriority;}
			set{ this.mixsiloTopSensorPriority = value;}
		}

		/// <summary>
		/// Shares its storage with mixsiloMiddleSensorPriority, and writes here skip the
		/// notification that the MixsiloMiddleSensorPriority setter raises.
		/// </summary>
		public int DF_DistanceToReturnOutletDeliveryPlantTwo
		{
			get{ return this.mixsiloMiddleSensorPriority;}
			set{ this.mixsiloMiddleSensorPriority = value;}
		}

		/// <summary>
		/// Shares its storage with mixsiloBottomSensorPriority, and writes here skip the
		/// notification that the MixsiloBottomSensorPriority setter raises.
		/// </summary>
		public int AlternativeMixsiloId
		{
			get{ return this.mixsiloBottomSensorPriority;}
			set{ this.mixsiloBottomSensorPriority = value;}
		}


		/// <summary>
		/// Produces a copy whose batch lists hold Batch.clone() results, so the copy's lists are
		/// not shared with this object. Every element must be a Batch, or the foreach cast throws
		/// InvalidCastException. A line is written to the console on each call.
		/// </summary>
		public MP_Mixsilo clone()
		{
			Console.WriteLine("MP_Mixsilo.clone() MixsiloId : " + this.MixsiloId);

			System.Collections.ArrayList newBatchAL = new System.Collections.ArrayList();
			foreach(Batch b in BatchAL)			
			{
				newBatchAL.Add(b.clone());
			}

			System.Collections.ArrayList newAllBatchAL = new System.Collections.ArrayList();
			foreach(Batch b in AllBatchesAL )
			{
				newAllBatchAL.Add(b.clone());
			}


          
			// Goes through the long constructor, so Id is derived again as 100 plus MixsiloId and
			// the sensor logic ids are taken again from the offsets. Values set directly on the
			// Sensor logic id properties are not carried over, and m_list stays null in the copy,
			// so the copy raises no notifications.
			return new MP_Mixsilo(this.MixsiloId, this.OutletId, this.PercentOfDailyQuantity, this.MixtureId, 
				this.MultiphaseMixtureId, this.NumberOfOrdersWaiting, this.MixsiloTopSensorPriority, this.MixsiloMiddleSensorPriority, this.MixsiloBottomSensorPriority,
				this.MixsiloTopSensorContentKg, this.MixsiloMiddleSensorContentKg, this.MixsiloBottomSensorContentKg, this.OrderAmountKgTopSensor, 
				this.OrderAmountKgMiddleSensor, this.OrderAmountKgBottomSensor, this.Name, this.AlarmLimit, this.MaxLimit, this.ActualContentKg, 
				this.TotalConsumption, this.PcId, this.ScaleId, newBatchAL, newAllBatchAL, this.DailyUseOfComponent, this.UseSinceLastMidnightCalculation, this.SectionId, this.PenPcid);
		}

		/// <summary>
		/// Same body as clone, including the console message that names clone.
		/// </summary>
		public MP_Mixsilo cloneMixSilo()
		{
			Console.WriteLine("MP_Mixsilo.clone() MixsiloId : " + this.MixsiloId);

			System.Collections.ArrayList newBatchAL = new System.Collections.ArrayList();
			foreach(Batch b in BatchAL)			
			{
				newBatchAL.Add(b.clone());
			}

			System.Collections.ArrayList newAllBatchAL = new System.Collections.ArrayList();
			foreach(Batch b in AllBatchesAL )
			{
				newAllBatchAL.Add(b.clone());
			}


          
			return new MP_Mixsilo(this.MixsiloId, this.OutletId, this.PercentOfDailyQuantity, this.MixtureId, 
				this.MultiphaseMixtureId, this.NumberOfOrdersWaiting, this.MixsiloTopSensorPriority, this.MixsiloMiddleSensorPriority, this.MixsiloBottomSensorPriority,
				this.MixsiloTopSensorContentKg, this.MixsiloMiddleSensorContentKg, this.MixsiloBottomSensorContentKg, this.OrderAmountKgTopSensor, 
				this.OrderAmountKgMiddleSensor, this.OrderAmountKgBottomSensor, this.Name, this.AlarmLimit, this.MaxLimit, this.ActualContentKg, 
				this.TotalConsumption, this.PcId, this.ScaleId, newBatchAL, newAllBatchAL, this.DailyUseOfComponent, this.UseSinceLastMidnightCalculation, this.SectionId, this.PenPcid);
		}

		#region ISerializable Members

		/// <summary>
		/// Deserialization constructor; SerializationHelper fills this instance, and neither
		/// constructor logic nor list notification runs here.
		/// </summary>
		public MP_Mixsilo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
