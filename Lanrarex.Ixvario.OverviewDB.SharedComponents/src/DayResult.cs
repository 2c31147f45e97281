/*
 * Base record for one day's measured value: a date, a double value and a pig count. The fields are
 * protected so that subclasses can read them directly, as DayDeadResult does with pigCount.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Result from DB
	/// </summary>
	[Serializable()]
    public class DayResult
	{
		protected DateTime date;
		protected double val;
		protected int pigCount;
		/// <summary>
		/// The constructor does not set this field. It stays -1 until the GroupDay setter is
		/// called.
		/// </summary>
		protected int groupDay = -1;
		
		public DayResult(DateTime date, double val, int pigCount)
		{
			this.date = date;
			this.val = val;
			this.pigCount = pigCount;
		}

		public DateTime Date
		{
			get
			{
				return this.date;
			}
			set
			{
				this.date = value;
			}
		}
		
		public double Val
		{
			get
			{
				return this.val;
			}
			set
			{
				this.val = value;
			}
		}

        public int GroupDay
        {
            get { return groupDay; }
            set { groupDay = value; }
        }

        public int PigCount
        {
            get
            {
                return this.pigCount;
            }
            set
            {
                this.pigCount = value;
            }
        }

	}
}
