/*
 * Serializable group record built on Super, adding a group id, a pig count, start and end dates,
 * and a day count derived from the current clock.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Maps mitab_groups table in Ixvario
	/// </summary>
	[Serializable]
	public class Group : Super
	{
		private int groupId = -1;
		private int pigCount = -1;
		/// <summary>
		/// Both dates default to the moment the object is created, so a Group from the
		/// parameterless constructor reports GroupDay 0 until a full day has passed.
		/// </summary>
		private DateTime start_date = DateTime.Now;
		private DateTime end_date = DateTime.Now;
				
		public Group()
		{
		}

		public Group(int id, int groupId, DateTime regDate, int pigCount, DateTime start_date, DateTime end_date)
		{
			this.id = id;
			this.groupId = groupId;
			this.regDate = regDate;
			this.pigCount = pigCount;
			this.start_date = start_date;
			this.end_date = end_date;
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

		public int GroupDay
		{
			get 
			{
				// Recomputed on every read from the clock as whole days, truncated toward zero: a
				// start 36 hours ago gives 1, and a start 36 hours ahead gives -1.
				return (DateTime.Now - start_date).Days;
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

		public DateTime Start_date
		{
			get 
			{
				return start_date;
			}
			set 
			{
				start_date = value;
			}
		}

		public DateTime End_date
		{
			get 
			{
				return end_date;
			}
			set 
			{
				end_date = value;
			}
		}
	}
}
