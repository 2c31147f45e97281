/*
 * Serializable record of a pig count and an average weight for one group on one date, together
 * with that group's start and end dates. Instances sort by group number first, then by interval
 * index when this instance has one, otherwise by date.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	[Serializable]
	public class ComponentBatch : IComparable
	{
		private DateTime date;
		private int group;
		private int pigCount;
		private double avgWeight; 
		private DateTime groupStartDate;
		private DateTime groupEndDate;
		/// <summary>
		/// -1 means no interval has been assigned; the constructor never sets it, and once the
		/// setter gives it any other value, CompareTo orders by interval instead of by date.
		/// </summary>
		private int timeInterval = -1;

		public ComponentBatch(DateTime date, int group, int pigCount, double avgWeight, DateTime groupStartDate, DateTime groupEndDate)
		{
			this.date = date;
			this.group = group;
			this.pigCount = pigCount;
			this.avgWeight = avgWeight;
			this.groupStartDate = groupStartDate;
			this.groupEndDate = groupEndDate;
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

		public int Group
		{
			get 
			{
				return group;
			}
			set 
			{
				group = value;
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

		public DateTime GroupStartDate
		{
			get 
			{
				return groupStartDate;
			}
			set 
			{
				groupStartDate = value;
			}
		}

		public DateTime GroupEndDate
		{
			get 
			{
				return groupEndDate;
			}
			set 
			{
				groupEndDate = value;
			}
		}

		// Sort upwards
		public int CompareTo(Object obj)
		{
			// The cast throws InvalidCastException when obj is another type; a null obj passes the
			// cast and then fails when c.Group is read.
			ComponentBatch c = (ComponentBatch) obj;

			if (this.group > c.Group)
				return 1;
			else if (this.group < c.Group)
				return -1;
			else 
			{
				// Only this instance's interval is tested: comparing interval 3 with one still at
				// -1 returns 1, while the reverse comparison skips to the date tests.
				if (this.timeInterval != -1)
					return this.timeInterval.CompareTo(c.TimeInterval);
				else if (this.date > c.Date)
					return 1;
				else if (this.date < c.Date)
					return -1;
				else
					return 0;
			}
		}
	}
}
