/*
 * Serializable record of a pig count and average weight on a date for one component batch,
 * optionally with the batch's start and end dates, the component name and a Batch object.
 * Instances sort by component id, then batch id, then by interval index when this one has it set,
 * otherwise by date.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

	namespace FarmDatabase.SharedClasses
	{
	/// <summary>
	/// Used to transfer data about the groups between filters
	/// </summary>
	[Serializable]
	public class GroupPeriod : IComparable
	{
		private DateTime date;
		private int componentId;
		private int componentBatchId;
		private int pigCount;
		private double avgWeight;
		private DateTime componentBatchStartDate;
		private DateTime componentBatchEndDate;
		private string compName;
		/// <summary>
		/// Neither constructor sets this, so it stays null until assigned through BatchInformation.
		/// </summary>
		private Batch batchInformation;
		/// <summary>
		/// -1 means no interval; only the TimeInterval setter changes it.
		/// </summary>
		private int timeInterval = -1;

		public GroupPeriod(DateTime date, int componentId, string compName, int componentBatchId, int pigCount, double avgWeight, DateTime componentBatchStartDate, DateTime componentBatchEndDate)
		{
			this.date = date;
			this.componentId = componentId;
			this.componentBatchId = componentBatchId;
			this.pigCount = pigCount;
			this.avgWeight = avgWeight;
			this.componentBatchStartDate = componentBatchStartDate;
			this.componentBatchEndDate = componentBatchEndDate;
			this.compName = compName;
		}

		/// <summary>
		/// The short constructor leaves compName null and both batch dates at DateTime.MinValue,
		/// the default value of an unassigned DateTime field.
		/// </summary>
		public GroupPeriod(DateTime date, int componentId, int componentBatchId, int pigCount, double avgWeight)
		{
			this.date = date;
			this.componentId = componentId;
			this.componentBatchId = componentBatchId;
			this.pigCount = pigCount;
			this.avgWeight = avgWeight;
		}

		public int TimeInterval
		{
			get 
			{
				return timeInterval;
			}
			set 
			{
				timeInterval = value;
			}
		}

		public string CompName
		{
			get 
			{
				return compName;
			}
			set 
			{
				compName = value;
			}
		}

		public DateTime Date
		{
			get 
			{
				return date;
			}
			set 
			{
				date = value;
			}
		}

		public int ComponentId
		{
			get 
			{
				return componentId;
			}
			set 
			{
				componentId = value;
			}
		}

		public int ComponentBatchId
		{
			get 
			{
				return componentBatchId;
			}
			set 
			{
				componentBatchId = value;
			}
		}

		public int PigCount
		{
			get 
			{
				return pigCount;
			}
			set 
			{
				pigCount = value;
			}
		}

		public double AvgWeight
		{
			get 
			{
				return avgWeight;
			}
			set 
			{
				avgWeight = value;
			}
		}

		public DateTime ComponentBatchStartDate
		{
			get 
			{
				return componentBatchStartDate;
			}
			set 
			{
				componentBatchStartDate = value;
			}
		}

		public DateTime ComponentBatchEndDate
		{
			get 
			{
				return componentBatchEndDate;
			}
			set 
			{
				componentBatchEndDate = value;
			}
		}

		public Batch BatchInformation
		{
			get 
			{
				return batchInformation;
			}
			set 
			{
				batchInformation = value;
			}
		}

		// Sort upwards
		public int CompareTo(Object obj)
		{
			// The cast throws InvalidCastException for another type, and a null obj fails when
			// gp.ComponentId is read.
			GroupPeriod gp = (GroupPeriod) obj;

			// Component id is compared before batch id: (component 2, batch 7) sorts after (2, 5)
			// and before (3, 1).
			if (componentId > gp.ComponentId)
				return 1;
			if (componentId < gp.ComponentId)
				return -1;

			if (componentBatchId > gp.ComponentBatchId)
				return 1;
			else if (componentBatchId < gp.ComponentBatchId)
				return -1;
			else
			{
				// Only this instance's interval is tested: interval 2 compared with one still at
				// -1 returns 1 even when its date is earlier.
				if (timeInterval != -1)
					return timeInterval.CompareTo(gp.TimeInterval);
				else if (this.date > gp.Date)
					return 1;
				else if (this.date < gp.Date)
					return -1;
				else
					return 0;
			}
		}
	}
}
