/*
 * Holds one silo's stock figures, limits, alarm input and scale/PC assignments, plus two lists of
 * batches. Every numeric property checks its range both when set and when read, and throws
 * DataValidatingException with a key such as "Silo_Id" when the value is out of range. Many
 * setters report the change through m_list, the owning list, so bound views refresh. clone
 * rebuilds a silo through the validating constructor, then deep-copies and sorts both batch lists.
 * Serialization goes through SerializationHelper in both directions.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable()]
	public class Silo : ISerializable
	{
		#region variables
		/// <summary>
		/// Every int and double field starts at 0 and name starts as "", and each range below
		/// includes 0, so a silo built with the parameterless constructor can be read without
		/// throwing.
		/// </summary>
		private int id;
		private string name = "";
		private double alarmLimit;
		private double maxLimit;
		private double actualContentKg;
		private double totalConsumption;
		private int pcId;
		private int scaleId;
		private double dailyUseOfComponent;
		private double useSinceLastMidnightCalculation;
		private int intakeAtPcId;
		private int intakeAtScaleId;
		private int mixSiloId;

		private int logicIOSiloAlarmIn;
		/// <summary>
		/// Each list is expected to hold only Batch objects; clone casts every element to Batch.
		/// </summary>
		private ArrayList batchAL;
		private ArrayList allBatchesAL;
		[NonSerialized()]    
		public IList m_list;
		#endregion

		#region constructors

		/// <summary>
		/// Assigns through the properties rather than the fields, so every argument is
		/// range-checked. A bad value, such as dbScaleId 6, throws before the object is finished.
		/// m_list is still null here, so no change events are raised.
		/// </summary>
		public Silo(int dbId, string dbName, double dbAlarmLimit, double dbMaxLimit, 
			double dbActualContentKg,double dbTotalConsumption, int dbPcId,
			int dbScaleId, int dbLogicIOSiloAlarmIn, double dailyUseOfComponent,
			double useSinceLastMidnightCalculation,int intakeAtPcId,
			int intakeAtScaleId, int mixSiloId)
		{
			Id=dbId;
			Name = dbName;
			AlarmLimit=dbAlarmLimit;
			MaxLimit=dbMaxLimit;
			ActualContentKg=dbActualContentKg;
			TotalConsumption=dbTotalConsumption;
			PcId = dbPcId;
			ScaleId=dbScaleId;
			DailyUseOfComponent = dailyUseOfComponent;
			UseSinceLastMidnightCalculation = useSinceLastMidnightCalculation;
			LogicIOSiloAlarmIn=dbLogicIOSiloAlarmIn;								
			BatchAL=new ArrayList();
			AllBatchesAL=new ArrayList();
			IntakeAtPcId=intakeAtPcId;
			IntakeAtScaleId=intakeAtScaleId;
			MixSiloId=mixSiloId;
		}

		/// <summary>
		/// Same as the constructor above but takes no alarm input, so LogicIOSiloAlarmIn stays 0.
		/// The property accepts 0.
		/// </summary>
		public Silo(int dbId, string dbName, double dbAlarmLimit, double dbMaxLimit, 
			double dbActualContentKg, double dbTotalConsumption,int dbPcId, int dbScaleId,
			double dailyUseOfComponent,double useSinceLastMidnightCalculation,
			int intakeAtPcId,int intakeAtScaleId, int mixSiloId)
		{
			Id=dbId;
			Name = dbName;
			AlarmLimit=dbAlarmLimit;
			MaxLimit=dbMaxLimit;
			ActualContentKg=dbActualContentKg;
			TotalConsumption=dbTotalConsumption;
			PcId = dbPcId;
			ScaleId=dbScaleId;
			DailyUseOfComponent = dailyUseOfComponent;
			UseSinceLastMidnightCalculation = useSinceLastMidnightCalculation;
			BatchAL=new ArrayList();
			AllBatchesAL=new ArrayList();
			IntakeAtPcId=intakeAtPcId;
			IntakeAtScaleId=intakeAtScaleId;
			MixSiloId=mixSiloId;
		}

		public Silo()
		{
			BatchAL=new ArrayList();
			AllBatchesAL=new ArrayList();
		}

		#endregion

		#region Properties

		public int Id
		{
			get
			{
				// Getters re-check the stored field as well, so an out-of-range value that reached
				// the field some other way surfaces on the first read.
				if(0>id || id>199)
				{
					throw new DataValidatingException("\nId property not between 0 and 199.",
						"Silo_Id");
				}
				return id;
			}
			set
			{
				if(0>value || value>199)
				{
					throw new DataValidatingException("\nId set value not " +
						"between 0 and 199. Value was "+value+".",
						"Silo_Id");
				}
				id=value;
				// The event carries this silo's position in the owning list, found by IndexOf on
				// every change.
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int MixSiloId
		{
			get
			{
				if(0>mixSiloId || mixSiloId>99)
					throw new DataValidatingException("\nMixSiloId property not between 0 and 99.",
						"Silo_MixSiloId");
				return mixSiloId;
			}
			set
			{
				if(0>value || value>99)
					throw new DataValidatingException("\nMixSiloId set value not " +
						"between 0 and 99. Value was "+value+".",
						"Silo_MixSiloId");
				mixSiloId=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}


		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Single quotes are stripped before storing, so "Silo 'A'" is stored as "Silo A".
				// A null value throws NullReferenceException at Replace.
				value=value.Replace("'","");
				name=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		
		public double AlarmLimit
		{
			get
			{
				// Accepted range is 0 to 99999.999 inclusive. 100000 throws, and so does -0.001.
				if(0>alarmLimit || alarmLimit>99999.999)
					throw new DataValidatingException("\nAlarmLimit property not between 0 and 99.999,999.",
						"Silo_AlarmLimit");
				return alarmLimit;
			}
			set
			{
				if(0>value || value>99999.999)
					throw new DataValidatingException("\nAlarmLimit set value not " +
						"between 0 and 99.999,999. Value was "+value+".",
						"Silo_AlarmLimit");
				alarmLimit=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double MaxLimit
		{
			get
			{
				if(0>maxLimit || maxLimit>9999999.9)
					throw new DataValidatingException("\nMaxLimit property not between 0 and 9.999.999,9.",
						"Silo_MaxLimit");
				return maxLimit;
			}
			set
			{
				if(0>value || value>9999999.9)
					throw new DataValidatingException("\nMaxLimit set value not " +
						"between 0 and 9.999.999,9. Value was "+value+".",
						"Silo_MaxLimit");
				maxLimit=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double ActualContentKg
		{
			get
			{
				// This is the only figure allowed to go negative, down to -9999999.999, so the
				// content can drop below zero.
				if(-9999999.999>actualContentKg || actualContentKg>9999999.999)
					throw new DataValidatingException("\nActualContentKg property not between -9.999.999,999 and 9.999.999,999.",
						"Silo_ActualContentKg");
				return actualContentKg;
			}
			set
			{
				if(-9999999.999>value || value>9999999.999)
					throw new DataValidatingException("\nActualContentKg set value not " +
						"between -9.999.999,999 and 9.999.999,999. Value was "+value+".",
						"Silo_ActualContentKg");
				actualContentKg=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double TotalConsumption
		{
			get
			{
				// The upper bound, 99999999.999, is ten times MaxLimit's.
				if(0>totalConsumption || totalConsumption>99999999.999)
					throw new DataValidatingException("\nTotalConsumption property not between 0 and 99.999.999,999.",
						"Silo_TotalConsumption");
				return totalConsumption;
			}
			set
			{
				if(0>value || value>99999999.999)
					throw new DataValidatingException("\nTotalConsumption set value not " +
						"between 0 and 99.999.999,999. Value was "+value+".",
						"Silo_TotalConsumption");
				totalConsumption=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int PcId
		{
			get
			{
				if(0>pcId || pcId>199)
					throw new DataValidatingException("\nPcId property not between 0 and 199.",
						"Silo_PcId");
				return pcId;
			}
			set
			{
				if(0>value || value>199)
					throw new DataValidatingException("\nPcId set value not " +
						"between 0 and 199. Value was "+value+".",
						"Silo_PcId");
				pcId=value;
			}
		}

		public int ScaleId
		{
			get
			{
				// Only 0 through 5 are accepted. The same bound applies to IntakeAtScaleId.
				if(0>scaleId || scaleId>5)
					throw new DataValidatingException("\nScaleId property not between 0 and 5.",
						"Silo_ScaleId");
				return scaleId;
			}
			set
			{
				if(0>value || value>5)
					throw new DataValidatingException("\nScaleId set value not " +
						"between 0 and 5. Value was "+value+".",
						"Silo_ScaleId");
				scaleId=value;
			}
		}
		
		public int LogicIOSiloAlarmIn
		{
			get
			{
				// Valid values are exactly 0 or 10000 through 50000. For example, 0 and 10000
				// pass, and 9999 and 50001 throw.
				if(logicIOSiloAlarmIn!=0 && (10000 > logicIOSiloAlarmIn || logicIOSiloAlarmIn > 50000))
                    throw new DataValidatingException("\nLogicIOSiloAlarmIn property not 0 or between 10.000 and 50.000.",
						"Silo_LogicIOSiloAlarmIn");
				return logicIOSiloAlarmIn;
			}
			set
			{
				if(value!=0 && (10000 > value ||value > 50000))
                    throw new DataValidatingException("\nLogicIOSiloAlarmIn set value not 0 or between 10.000 and 50.000. Value was "+value+".",
						"Silo_LogicIOSiloAlarmIn");
				logicIOSiloAlarmIn=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public int IntakeAtPcId
		{
			get
			{
				if(0>intakeAtPcId || intakeAtPcId>199)
					throw new DataValidatingException("\nIntakeAtPcId property not between 0 and 199.",
						"Silo_IntakeAtPcId");
				return intakeAtPcId;
			}
			set
			{
				if(0>value || value>199)
					throw new DataValidatingException("\nIntakeAtPcId set value " +
						"between 0 and 199. Value was "+value+".",
						"Silo_IntakeAtPcId");
				intakeAtPcId=value;
			}
		}

		public int IntakeAtScaleId
		{
			get
			{
				if(0>intakeAtScaleId || intakeAtScaleId>5)
					throw new DataValidatingException("\nIntakeAtScaleId property not between 0 and 5.",
						"Silo_IntakeAtScaleId");
				return intakeAtScaleId;
			}
			set
			{
				if(0>value || value>5)
					throw new DataValidatingException("\nIntakeAtScaleId set value " +
						"between 0 and 5. Value was "+value+".",
						"Silo_IntakeAtScaleId");
				intakeAtScaleId=value;
			}
		}
		
		public ArrayList BatchAL
		{
			get
			{
				return batchAL;
			}
			set
			{
				// Replaces the whole list reference. Adding to or removing from the list itself
				// raises no change event.
				batchAL=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}
		
		public ArrayList AllBatchesAL
		{
			get
			{
				return allBatchesAL;
			}
			set
			{
				allBatchesAL=value;
				if (m_list != null)
					InvokeListChanged(
						new ListChangedEventArgs(
						ListChangedType.ItemChanged, m_list.IndexOf(this)));
			}
		}

		public double DailyUseOfComponent
		{
			get
			{
				// Upper bound is 999999, a whole number, unlike the fractional bounds above.
				if(0>dailyUseOfComponent || dailyUseOfComponent>999999)
					throw new DataValidatingException("\nDailyUseOfComponent property not between 0 and 999999.",
						"Mixes_DailyUseOfComponent");
				return dailyUseOfComponent;
			}
			set
			{
				if(0>value || value>999999)
					throw new DataValidatingException("\nDailyUseOfComponent set value not " +
						"between 0 and 999999. Value was "+value+".",
						"Mixes_DailyUseOfComponent");
				dailyUseOfComponent=value;
			}
		}

		public double UseSinceLastMidnightCalculation
		{
			get
			{
				if(0>useSinceLastMidnightCalculation || useSinceLastMidnightCalculation>999999)
					throw new DataValidatingException("\nUseSinceLastMidnightCalculation property not between 0 and 999999.",
						"Mixes_UseSinceLastMidnightCalculation");
				return useSinceLastMidnightCalculation;
			}
			set
			{
				if(0>value || value>999999)
					throw new DataValidatingException("\nUseSinceLastMidnightCalculation set value not " +
						"between 0 and 999999. Value was "+value+".",
						"Mixes_UseSinceLastMidnightCalculation");
				useSinceLastMidnightCalculation=value;
			}
		}
		
		#endregion

		#region SiloList

		/// <summary>
		/// Forwards the event to the owning list's InvokeOnListChanged. If m_list holds an IList
		/// that is not a SiloList_Adv, the cast throws InvalidCastException. Being virtual, a
		/// subclass can replace this routing.
		/// </summary>
		public virtual void InvokeListChanged(ListChangedEventArgs e)
		{
			if (m_list != null)
			{
				((SiloList_Adv)m_list).InvokeOnListChanged(e);
			}
		}

		#endregion

		#region clone

		public Silo clone()
		{
			// Reads every value through its validating getter and passes it to the validating
			// constructor. An out-of-range field therefore makes clone throw. The copy's m_list
			// stays null, so the clone is detached from any list and raises no events.
			Silo clone = new Silo(Id,Name,AlarmLimit,MaxLimit,ActualContentKg,TotalConsumption,PcId,ScaleId,
				LogicIOSiloAlarmIn,DailyUseOfComponent,UseSinceLastMidnightCalculation,IntakeAtPcId,
				IntakeAtScaleId, MixSiloId);
			
			// Any exception while copying batches reaches the caller, so no copy is returned with
			// only some of the batches, or unsorted.
			try
			{
				// A fresh Batch instance serves as the comparer for sorting both copied lists.
				IComparer batchComparer = new Batch();
				IEnumerator batchEnumArr=batchAL.GetEnumerator();
				while(batchEnumArr.MoveNext())
				{
					// An element that is not a Batch throws InvalidCastException here.
					Batch oldBatch=(Batch)batchEnumArr.Current;
					// Each batch is cloned rather than shared, so later edits to the copy's
					// batches do not touch this silo's batches.
					Batch newBatch=oldBatch.clone();
					clone.BatchAL.Add(newBatch);
				}
				// Only the copy is sorted; this silo's own batchAL keeps its order.
				clone.BatchAL.Sort(batchComparer);


				IEnumerator alleBatchEnumArr=allBatchesAL.GetEnumerator();
				while(alleBatchEnumArr.MoveNext())
				{
					Batch oldBatch=(Batch)alleBatchEnumArr.Current;
					Batch newBatch = oldBatch.clone();
					clone.AllBatchesAL.Add(newBatch);
				}
				clone.AllBatchesAL.Sort(batchComparer);
			}
			catch(Exception)
			{
				throw;
			}

			return clone;
		}

		#endregion

		#region ToString
		public override string ToString()
		{
			// Goes through the validating getters, so this throws if any stored value is out of
			// range. It lists both batch lists by count only, and MaxLimit is not included.
			return "Id: "+Id+", Name: "+Name+", AlarmLimit: "+AlarmLimit+", ActualContentKg: "+ActualContentKg
				+", TotalConsumption: "+TotalConsumption+", PcId: "+PcId+", ScaleId: "+ScaleId
				+", DailyUseOfComponent: "+DailyUseOfComponent+", UseSinceLastMidnightCalculation: "+UseSinceLastMidnightCalculation
				+", IntakeAtPcId: "+IntakeAtPcId+", IntakeAtScaleId: "+IntakeAtScaleId+", LogicIOSiloAlarmIn: "
				+LogicIOSiloAlarmIn+", BatchAL: count-"+BatchAL.Count+", MixSiloId: "+MixSiloId
				+", AllBatchesAL: count-"+AllBatchesAL.Count;
			
		}

		#endregion

		#region Serializing

		/// <summary>
		/// The deserialization constructor runs no other constructor. The fields, including both
		/// batch lists, hold only what SerializationHelper.deserializeObject restores into this
		/// instance.
		/// </summary>
		public Silo(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info,this);
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writing is delegated to the same helper, which must agree with deserializeObject on
			// what is stored.
			SerializationHelper.serializeObject(info,this);
		}
		#endregion
	}
}
