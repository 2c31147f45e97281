/*
 * Extends DayResult with an integer clock value, which is stored next to the date, value and pig
 * count and can be changed later.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	[Serializable()]
	public class DayClockResult : DayResult
	{
		private int clock;

		public DayClockResult(DateTime date, double val, int clock, int pigCount) : base (date, val, pigCount)
		{
			this.clock = clock;
		}

		public int Clock
		{
			get
			{
				return this.clock;
			}
			set
			{
				this.clock = value;
			}
		}

	}
}
