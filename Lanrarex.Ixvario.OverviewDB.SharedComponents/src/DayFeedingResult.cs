/*
 * Extends DayResult with three feeding figures: kg, fesv and fedr. All are doubles set by the
 * constructor and can be changed later. None of them is derived from another or from Val.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	[Serializable()]
	public class DayFeedingResult : DayResult
	{
		private double kg;
		private double fesv;
		private double fedr;

		public DayFeedingResult(DateTime date, double val, double kg, double fesv, double fedr, int pigCount) : base (date, val, pigCount)
		{
			this.kg = kg;
			this.fesv = fesv;
			this.fedr = fedr;
		}

		public double Kg
		{
			get
			{
				return this.kg;
			}
			set
			{
				this.kg = value;
			}
		}
		public double Fesv
		{
			get
			{
				return this.fesv;
			}
			set
			{
				this.fesv = value;
			}
		}
		public double Fedr
		{
			get
			{
				return this.fedr;
			}
			set
			{
				this.fedr = value;
			}
		}

	}
}
