/*
 * Serializable record of the dead pigs counted on one date for a farm, group, section and pen,
 * with their average weight. Sorting uses the interval index when this instance has one, otherwise
 * the date; farm, group, section and pen take no part in the order.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	[Serializable]
	public class DeadPigs : IComparable
	{
		private DateTime date;
		private int farmId;
		private int groupId;
		private string section;
		private int penId;
		private int sumDead;
		private double avgWeight;
		/// <summary>
		/// -1 means no interval; only the second constructor sets it, so records built with the
		/// first one sort by date until TimeInterval is assigned.
		/// </summary>
		private int timeInterval = -1;

		public DeadPigs(DateTime date, int farmId, int groupId, string section, int penId, int sumDead, double avgWeight)
		{
			this.date = date;
			this.farmId = farmId;
			this.groupId = groupId;
			this.section = section;
			this.penId = penId;
			this.sumDead = sumDead;
			this.avgWeight = avgWeight;
		}

		public DeadPigs(DateTime date, int farmId, int groupId, string section, int penId, int sumDead, double avgWeight, int timeInterval)
		{
			this.date = date;
			this.farmId = farmId;
			this.groupId = groupId;
			this.section = section;
			this.penId = penId;
			this.sumDead = sumDead;
			this.avgWeight = avgWeight;
			this.timeInterval = timeInterval;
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

		public int FarmId
		{
			get 
			{
				return farmId;
			}
			set 
			{
				farmId = value;
			}
		}

		public int GroupId
		{
			get 
			{
				return groupId;
			}
			set 
			{
				groupId = value;
			}
		}

		public string Section
		{
			get 
			{
				return section;
			}
			set 
			{
				section = value;
			}
		}

		public int PenId
		{
			get 
			{
				return penId;
			}
			set 
			{
				penId = value;
			}
		}

		public int SumDead
		{
			get 
			{
				return sumDead;
			}
			set 
			{
				sumDead = value;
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

		public int CompareTo(Object obj)
		{
			// The cast throws InvalidCastException for another type, and a null obj fails when
			// d.TimeInterval or d.Date is read.
			DeadPigs d = (DeadPigs) obj;

			// Only this instance's interval is tested: comparing 5 with -1 returns 1, while
			// comparing -1 with 5 falls through to the date checks.
			if (this.timeInterval != -1)
				return this.timeInterval.CompareTo(d.TimeInterval);
			else if (this.date > d.Date)
				return 1;
			else if (this.date < d.Date)
				return -1;
			else 
				return 0;
		}
	}
}
