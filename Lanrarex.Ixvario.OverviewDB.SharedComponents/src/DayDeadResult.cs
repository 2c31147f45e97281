/*
 * Extends DayResult with the day's dead pig count and a running total of dead pigs. It derives a
 * mortality percentage from that total and the inherited pig count.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	[Serializable()]
	public class DayDeadResult : DayResult
	{
		private int deadPigCount;
		private int sumDeadPigCount;
		
		public DayDeadResult(DateTime date, double val, int deadPigCount, int pigCount, int sumDeadPigCount) : base (date, val, pigCount)
		{
			this.deadPigCount = deadPigCount;
			this.sumDeadPigCount = sumDeadPigCount;
		}

		public int DeadPigCount
		{
			get
			{
				return this.deadPigCount;
			}
			set
			{
				this.deadPigCount = value;
			}
		}

        public int SumDeadPigCount
        {
            get
            {
                return this.sumDeadPigCount;
            }
            set
            {
                this.sumDeadPigCount = value;
            }
        }

        /// <summary>
        /// Computes sum / (pigCount + sum) * 100. For example, a sum of 5 and a pigCount of 95 give
        /// 5 / 100 * 100 = 5. It returns 0 unless both counts are above zero.
        /// </summary>
        public double DeadPigCountPercentage
        {
            get
            {
                try
                {
                    if (this.sumDeadPigCount > 0 && this.pigCount > 0)
                        return ((double)this.sumDeadPigCount / ((double)this.pigCount + (double)this.sumDeadPigCount)) * 100;
                    else
                        return 0;
                }
                catch
                {
                    return 0;
                }
            }
        }
	}
}
