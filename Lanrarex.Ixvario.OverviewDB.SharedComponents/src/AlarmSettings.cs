/*
 * Holds one alarm limit record for each of four measurements. It creates four Setting objects with
 * ids 0 to 3, and each Setting's constructor maps its id to an ALARM_RESULT_TYPE. Each Setting
 * also carries a lower and an upper threshold and an SMS limit. The outer class only holds these
 * four settings, and its setters can replace a whole Setting. Setting also knows id 4, but this
 * class creates no setting with that id.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	[Serializable()]
	public class AlarmSettings
    {
        /// <summary>
        /// These ids choose each setting's Type in the Setting constructor, so changing a number
        /// here changes which measurement the setting reports.
        /// </summary>
        private Setting feedingUsage = new Setting(0);
        private Setting waterUsage = new Setting(1);
        private Setting temperature = new Setting(2);
        private Setting deadPigs = new Setting(3);
		
        public AlarmSettings.Setting FeedingUsage
        {
            get { return feedingUsage; }
            set { feedingUsage = value; }
        }
        public AlarmSettings.Setting WaterUsage
        {
            get { return waterUsage; }
            set { waterUsage = value; }
        }
        public AlarmSettings.Setting Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }
        public AlarmSettings.Setting DeadPigs
        {
            get { return deadPigs; }
            set { deadPigs = value; }
        }

		[Serializable()]
		public class Setting
		{
			/// <summary>
			/// These defaults stand until the constructor runs. Any id outside 0 to 4 keeps Type
			/// FEEDING_USAGE.
			/// </summary>
			private int id = -1;
			private ALARM_RESULT_TYPE type = ALARM_RESULT_TYPE.FEEDING_USAGE;
			private double valueBelow = 0;
			private double valueAbove = 0;
			private int maxSMSCount = 5; // default is 5

			/// <summary>
			/// Id and Type have no setters, so the constructor argument fixes both for the life of
			/// the object.
			/// </summary>
			public int Id
			{
				get
				{
					return this.id;
				}
			}
			public ALARM_RESULT_TYPE Type
			{
				get
				{
					return this.type;
				}
			}
			public double ValueBelow
			{
				get
				{
					return this.valueBelow;
				}
				set
				{
					this.valueBelow = value;
				}
			}
			public double ValueAbove
			{
				get
				{
					return this.valueAbove;
				}
				set
				{
					this.valueAbove = value;
				}
			}
            public int MaxSmsCount
            {
                get
                {
                    return this.maxSMSCount;
                }
                set
                {
                    this.maxSMSCount = value;
                }
            }

			/// <summary>
			/// Maps the id to the enum member with the same numeric value. For example, new
			/// Setting(2) gives Type TEMPERATURE. new Setting(7) stores Id 7, but Type stays
			/// FEEDING_USAGE because no branch matches.
			/// </summary>
			public Setting(int id)
			{
				this.id = id;
				if (this.id == 0)
                    type = ALARM_RESULT_TYPE.FEEDING_USAGE;
				else  if (this.id == 1)
                    type = ALARM_RESULT_TYPE.WATER_USAGE;
				else  if (this.id == 2)
                    type = ALARM_RESULT_TYPE.TEMPERATURE;
				else  if (this.id == 3)
                    type = ALARM_RESULT_TYPE.DEAD_PIGS;
                else if (this.id == 4)
                    type = ALARM_RESULT_TYPE.PH;
			}

		}

    }
}
