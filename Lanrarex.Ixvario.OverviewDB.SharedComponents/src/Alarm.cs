/*
 * Carries one alarm record as plain data: FarmId, PcId and AlarmSourceId, a numeric Val, a result
 * type, a registration time and a Sections string. Each property reads and writes its private
 * field directly with no checks, and the two constructors differ only in whether Sections is
 * supplied.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Serializable so it can be passed between parts of the system. Every field is persisted,
	/// including the plain sections string.
	/// </summary>
	[Serializable()]
	public class Alarm
    {
	    /// <summary>
	    /// -1 marks an id that has not been assigned. Both constructors overwrite all of these
	    /// defaults.
	    /// </summary>
	    private int id = -1;
	    private int farmId = -1;
	    private int pcId = -1;
        private int alarmSourceId = -1;
        private ALARM_RESULT_TYPE alarmResultType = ALARM_RESULT_TYPE.DEAD_PIGS;
        private DateTime regDate;
        private double val = 0;
        /// <summary>
        /// With no access modifier this field is private, like the others; it keeps its
        /// empty-string start unless the eight-argument constructor or the Sections setter replaces
        /// it.
        /// </summary>
        string sections = "";

        /// <summary>
        /// The setters accept any value, so an id can be set back to -1 after construction.
        /// </summary>
        public int Id
        {
            get
            {
                return this.id;
            }
			set
			{
				this.id = value;
			}
        }
        public int FarmId
        {
            get
            {
                return this.farmId;
            }
			set
			{
				this.farmId = value;
			}
        }
        public int PcId
        {
            get
            {
                return this.pcId;
            }
			set
			{
				this.pcId = value;
			}
        }
		
        public int AlarmSourceId
        {
            get
            {
                return this.alarmSourceId;
            }
			set
			{
				this.alarmSourceId = value;
			}
        }
		
        public ALARM_RESULT_TYPE AlarmResultType
        {
            get
            {
                return this.alarmResultType;
            }
			set
			{
				this.alarmResultType = value;
			}
        }
		

        public DateTime RegDate
        {
            get
            {
                return this.regDate;
            }
			set
			{
				this.regDate = value;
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
        public string Sections
        {
            get { return sections; }
            // There is no null check here, so Sections can become null despite its empty-string
            // default.
            set { sections = value; }
        }

        /// <summary>
        /// This overload leaves Sections as an empty string rather than null.
        /// </summary>
        public Alarm(int id, int farmId, int pcId, int alarmSourceId, double val, ALARM_RESULT_TYPE alarmResultType, DateTime regDate) 
        {
	        // Val comes before the result type and date in the parameter list, unlike the field
	        // order, so callers passing arguments by position must follow the parameters.
	        this.id = id;
	        this.farmId = farmId;
	        this.pcId = pcId;
	        this.alarmSourceId = alarmSourceId;
	        this.val = val;
	        this.alarmResultType = alarmResultType;
	        this.regDate = regDate;
        }
        /// <summary>
        /// This constructor repeats the seven assignments instead of chaining to the other one, so
        /// a new field must be set in both.
        /// </summary>
        public Alarm(int id, int farmId, int pcId, int alarmSourceId, double val, ALARM_RESULT_TYPE alarmResultType, DateTime regDate, string sections)
        {
            this.id = id;
            this.farmId = farmId;
            this.pcId = pcId;
            this.alarmSourceId = alarmSourceId;
            this.val = val;
            this.alarmResultType = alarmResultType;
            this.regDate = regDate;
            this.sections = sections;
        }

    }
}
