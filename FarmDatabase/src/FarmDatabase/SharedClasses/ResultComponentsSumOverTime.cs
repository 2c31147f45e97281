/*
 * Serializable per-component totals for kg, FEsv, FEdr and price at one date, with the component's
 * number and name. Instances sort by component number, then by interval index when this instance
 * has one, otherwise by date.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	/// <summary>
	/// Used to transfer sum values for components over time for a period from server to client
	/// </summary>
	[Serializable]
	public class ResultComponentsSumOverTime : IComparable
	{
		private DateTime date;
		private int component; 
		private double sumKg;
		private double sumFEsv;
		private double sumFEdr;
		private double sumPrice;
		private string compName;
		/// <summary>
		/// -1 means no interval; the constructor takes none, so the sort changes from dates to
		/// intervals only after TimeInterval is assigned.
		/// </summary>
		private int timeInterval = -1;

		public ResultComponentsSumOverTime(DateTime date, int component, string compName, double sumKg, double sumFEsv, double sumFEdr, double sumPrice)
		{
			this.date = date;
			this.component = component;
			this.sumKg = sumKg;
			this.sumFEsv = sumFEsv;
			this.sumFEdr = sumFEdr;
			this.sumPrice = sumPrice;
			this.compName = compName;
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

		public int Component
		{
			get 
			{
				return component;
			}
			set 
			{
				component = value;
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

		public int CompareTo(Object obj)
		{
			// The cast throws InvalidCastException for another type, and a null obj fails when
			// r.Component is read.
			ResultComponentsSumOverTime r = (ResultComponentsSumOverTime) obj;

			if (this.component > r.Component)
				return 1;
			else if (this.component < r.Component)
				return -1;
			else
			{
				// The date fallback uses DateTime.CompareTo, which orders by ticks and gives the
				// same result as the explicit greater and less tests in the other result classes;
				// as there, only this instance's interval is tested.
				if (this.timeInterval != -1)
					return this.timeInterval.CompareTo(r.TimeInterval);
				else
					return this.date.CompareTo(r.Date);
			}
		}
	}
}
