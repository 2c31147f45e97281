/*
 * Serializable per-mix totals for kg, FEsv, FEdr and price at one date, with the mix id and name.
 * Sorting is by mix id, then by interval index when this instance has one, otherwise by date.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	/// <summary>
	/// Used to transfer sum values for mixes over time for a period from server to client
	/// </summary>
	[Serializable]
	public class ResultMixSumOverTime : IComparable
	{
		private DateTime date;
		private int mixid;
		private double sumKg;
		private double sumFEsv;
		private double sumFEdr;
		private double sumPrice;
		private string mixName;
		/// <summary>
		/// -1 marks no interval; the constructor leaves it there, and only the TimeInterval setter
		/// changes it.
		/// </summary>
		private int timeInterval = -1;

		public ResultMixSumOverTime(DateTime date, int mixid, string mixName, double sumKg, double sumFEsv, double sumFEdr, double sumPrice)
		{
			this.date = date;
			this.mixid = mixid;
			this.sumKg = sumKg;
			this.sumFEsv = sumFEsv;
			this.sumFEdr = sumFEdr;
			this.sumPrice = sumPrice;
			this.mixName = mixName;
		}

		public string MixName
		{
			get 
			{
				return mixName;
			}
			set 
			{
				mixName = value;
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

		public int Mixid
		{
			get 
			{
				return mixid;
			}
			set 
			{
				mixid = value;
			}
		}

		public double SumKg
		{
			get 
			{
				return sumKg;
			}
			set 
			{
				sumKg = value;
			}
		}

		public double SumFEsv	
		{
			get 
			{
				return sumFEsv;
			}
			set 
			{
				sumFEsv = value;
			}
		}

		public double SumFEdr	
		{
			get 
			{
				return sumFEdr;
			}
			set 
			{
				sumFEdr = value;
			}
		}

		public double SumPrice	
		{
			get 
			{
				return sumPrice;
			}
			set 
			{
				sumPrice = value;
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
			// r.Mixid is read.
			ResultMixSumOverTime r = (ResultMixSumOverTime) obj;

			if (this.mixid > r.Mixid)
				return 1;
			else if (this.mixid < r.Mixid)
				return -1;
			else
			{
				// Two rows with mixid 3 and intervals 1 and 4 order 1 before 4 whatever their
				// dates; with both at -1 the earlier date comes first.
				if (this.timeInterval != -1)
					return this.timeInterval.CompareTo(r.TimeInterval);
				else if (this.date > r.Date)
					return 1;
				else if (this.date < r.Date)
					return -1;
				else
					return 0;
			}
		}
	}
}
