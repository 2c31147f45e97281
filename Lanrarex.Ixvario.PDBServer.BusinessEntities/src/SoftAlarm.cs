/*
 * Holds one soft alarm record: where it arose (scale, program process, step and program line
 * type), its code and status, two timestamps, and three spare int, double and string values. Most
 * properties validate on both set and get, throwing DataValidatingException with a field tag such
 * as SoftAlarm_ScaleId. Values are checked when assigned, and a field left at an unacceptable
 * default is caught when it is read. The first constructor turns database tick counts into
 * DateTime values, and clone rebuilds the alarm through the typed constructor. Serialization goes
 * through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities{
	/// <summary>
	/// Holds a single soft alarm. Soft alarms are alarms of less importance than hardware alarms.
	/// The actual alarm text is stored in the xml file, but with an numeric id as index.
	/// </summary>
	[Serializable]
	public class SoftAlarm:ISerializable {
		// Inner variables
		private int id;
		private int scaleId;
		private int  programProcessNo;
		private int  stepNo;
		/// <summary>
		/// The enum fields start at numeric zero; their getters reject that unless zero is a named
		/// member of the enum.
		/// </summary>
		private ProgramLineType programLineType;
		private SOFT_ALARM_CODE softAlarmCode;
		private SOFT_ALARM_STATUS alarmStatus;
		private DateTime alarmTime;
		private DateTime alarmProgramTime;
		private int int1;
		private int int2;
		private int int3;
		private double double1;
		private double double2;
		private double double3;
		/// <summary>
		/// The strings start empty rather than null, but their setters accept null.
		/// </summary>
		private string string1 = "";
		private string string2 = "";
		private string string3 = "";


		/// <summary>
		/// Database constructor: enums arrive as ints and times as tick counts. Every value passes
		/// through its validating setter, so a single column out of range stops construction with a
		/// DataValidatingException.
		/// </summary>
		public SoftAlarm(int dbId, int dbScaleId, int dbProgramProcessNo, int dbStepNo, 
			int dbProgramLineType, int dbSoftAlarmCode, int dbAlarmStatus, long dbAlarmTime, long dbAlarmProgramTime,
			int dbInt1, int dbInt2, int dbInt3, 
			double dbDouble1, double dbDouble2, double dbDouble3, 
			string dbString1, string dbString2, string dbString3)
		{
			this.Id = dbId;  
			this.ScaleId = dbScaleId;  

			this.ProgramProcessNo = dbProgramProcessNo;
			// An int that is not a named ProgramLineType survives the cast but fails
			// Enum.IsDefined in the setter.
			this.ProgramLineType = (ProgramLineType)dbProgramLineType;
			this.StepNo = dbStepNo;
            
			this.AlarmCode = (SOFT_ALARM_CODE)dbSoftAlarmCode; 
			this.AlarmStatus = (SOFT_ALARM_STATUS)dbAlarmStatus; 

			// Starting from DateTime's zero value (midnight, 1 January of year 1) and adding ticks
			// gives the same instant as new DateTime(ticks). For example, 36000000000 ticks, at
			// 10,000,000 ticks per second, is one hour and yields 01:00 on that day. AddTicks
			// throws ArgumentOutOfRangeException for a negative count or one past
			// DateTime.MaxValue.
			this.AlarmTime = new DateTime(); // makes time hh = 0; and mm = 0
			this.AlarmTime = this.AlarmTime.AddTicks(dbAlarmTime); //TickConverting in db gives seconds in time

			this.AlarmProgramTime = new DateTime(); // makes time hh = 0; and mm = 0
			this.AlarmProgramTime = this.AlarmProgramTime.AddTicks(dbAlarmProgramTime); //TickConverting in db gives seconds in time
            
			this.Int1 = dbInt1; 
			this.Int2 = dbInt2; 
			this.Int3 = dbInt3; 
			this.Double1 = dbDouble1; 
			this.Double2 = dbDouble2; 
			this.Double3 = dbDouble3; 
			this.String1 = dbString1;  
			this.String2 = dbString2; 
			this.String3 = dbString3; 
		}


		/// <summary>
		/// Typed constructor, used by clone. Its values arrive as enums and DateTime but still go
		/// through the same validating setters.
		/// </summary>
		public SoftAlarm(int dbId, int dbScaleId, int dbProgramProcessNo, int dbStepNo,
			ProgramLineType dbProgramLineType, SOFT_ALARM_CODE dbSoftAlarmCode, SOFT_ALARM_STATUS dbAlarmStatus, DateTime dbAlarmTime, DateTime dbAlarmProgramTime,
			int dbInt1, int dbInt2, int dbInt3, 
			double dbDouble1, double dbDouble2, double dbDouble3, 
			string dbString1, string dbString2, string dbString3)
		{
			this.Id = dbId;  
			this.ScaleId = dbScaleId;  
 
			this.ProgramProcessNo = dbProgramProcessNo;
			this.StepNo = dbStepNo;
			this.ProgramLineType = dbProgramLineType;
            
			this.AlarmCode = dbSoftAlarmCode; 
			this.AlarmStatus = dbAlarmStatus; 

			this.AlarmTime = new DateTime(); // makes time hh = 0; and mm = 0
			this.AlarmTime = dbAlarmTime; 

			this.AlarmProgramTime = new DateTime(); // makes time hh = 0; and mm = 0
			this.AlarmProgramTime = dbAlarmProgramTime; 
            
			this.Int1 = dbInt1; 
			this.Int2 = dbInt2; 
			this.Int3 = dbInt3; 
			this.Double1 = dbDouble1; 
			this.Double2 = dbDouble2; 
			this.Double3 = dbDouble3; 
			this.String1 = dbString1;  
			this.String2 = dbString2; 
			this.String3 = dbString3; 
		}

		/// <summary>
		/// Overloaded constructor to create a temp alarm object which is not to be stored in the database
		/// </summary>
		public SoftAlarm(int dbScaleId, SOFT_ALARM_CODE dbSoftAlarmCode, SOFT_ALARM_STATUS dbAlarmStatus, 
			DateTime dbAlarmTime, DateTime dbAlarmProgramTime)
		{
			// Temporary alarm: Id, ProgramProcessNo, StepNo and the spare ints and doubles stay 0,
			// which their checks accept. programLineType stays at numeric zero, so reading
			// ProgramLineType, or calling clone, throws unless zero is a defined ProgramLineType
			// value.
			this.ScaleId = dbScaleId; 
			this.AlarmCode = dbSoftAlarmCode; 
			this.AlarmStatus = dbAlarmStatus; 
			this.AlarmTime = dbAlarmTime; 
			this.AlarmProgramTime = dbAlarmProgramTime; 
		}

		/// <summary>
		/// All numeric fields stay zero and the strings stay empty, so reading the enum properties
		/// depends on zero being a defined member.
		/// </summary>
		public SoftAlarm()
		{
		}

		public int Id{
			get{
				// The getter rejects negative ids, as the setter does.
				if (0 > id) throw new DataValidatingException("\nId property not over 0.", "SoftAlarm_Id");
				return id;
			}
			set{
				// Zero is allowed; only negative ids are rejected.
				if (0 > value) throw new DataValidatingException("\nId property not over 0. Value was " + value + ".", "SoftAlarm_Id");
				id = value;                
			}
		}

		public int ScaleId{
			get{
				if (0 > scaleId || scaleId > 5) throw new DataValidatingException("\nScaleId property not between 0 and 5.", "SoftAlarm_ScaleId");
				return scaleId;
			}
			set{
				// Accepts 0 through 5 inclusive. For example, 6 throws with a message ending
				// "Value was 6.".
				if (0 > value || value > 5) throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was " + value + ".", "SoftAlarm_ScaleId");
				scaleId = value;                
			}
		}

		public int ProgramProcessNo{
			get{
				if (0 > scaleId || scaleId > 99) throw new DataValidatingException("\nProgramProcessNo property not between 0 and 99.", "SoftAlarm_ProgramProcessNo");
				return programProcessNo;
			}
			set{
				// The setter accepts process numbers 0 to 99 inclusive, so 100 throws.
				if (0 > value || value > 99) throw new DataValidatingException("\nProgramProcessNo set value not between 0 and 99. Value was " + value + ".", "SoftAlarm_ProgramProcessNo");
				programProcessNo = value;                
			}
		}

		public int StepNo{
			get{
				if (0 > scaleId || scaleId > 25) throw new DataValidatingException("\nStepNo property not between 0 and 25.", "SoftAlarm_StepNo");
				return stepNo;
			}
			set{
				// The setter accepts step numbers 0 to 25 inclusive.
				if (0 > value || value > 25) throw new DataValidatingException("\nStepNo set value not between 0 and 25. Value was " + value + ".", "SoftAlarm_StepNo");
				stepNo = value;                
			}
		}

	      
		public ProgramLineType ProgramLineType{
			get{
				// Enum.IsDefined is true only for a value equal to a named member, so a value
				// produced by casting an arbitrary int is rejected.
				if (!Enum.IsDefined(typeof(ProgramLineType), programLineType)) throw new DataValidatingException("\nProgramLineType property not a valid enum.", "SoftAlarm_ProgramLineType");
				return programLineType;
			}
			set{
				if (!Enum.IsDefined(typeof(ProgramLineType), value)) throw new DataValidatingException("\nProgramLineType set value not a valid enum. Value was " + value + ".", "SoftAlarm_ProgramLineType");
				programLineType = value;                
			}
		}

		public SOFT_ALARM_CODE AlarmCode{
			get{
				if (!Enum.IsDefined(typeof(SOFT_ALARM_CODE), softAlarmCode)) throw new DataValidatingException("\nAlarmCode property not a valid enum.", "SoftAlarm_AlarmCode");
				return softAlarmCode;
			}
			set{
				if (!Enum.IsDefined(typeof(SOFT_ALARM_CODE), value)) throw new DataValidatingException("\nAlarmCode set value not a valid enum. Value was " + value + ".", "SoftAlarm_AlarmCode");
				softAlarmCode = value;                
			}
		}

		public SOFT_ALARM_STATUS AlarmStatus{
			get{
				if (!Enum.IsDefined(typeof(SOFT_ALARM_STATUS), alarmStatus)) throw new DataValidatingException("\nAlarmStatus property not a valid enum.", "SoftAlarm_AlarmStatus");
				return alarmStatus;
			}
			set{
				if (!Enum.IsDefined(typeof(SOFT_ALARM_STATUS), value)) throw new DataValidatingException("\nAlarmStatus set value not a valid enum. Value was " + value + ".", "SoftAlarm_AlarmStatus");
				alarmStatus = value;                
			}
		}

		public DateTime AlarmTime{
			get{
				if (0 > alarmTime.Hour || alarmTime.Hour > 23 ||
					0 > alarmTime.Minute || alarmTime.Minute > 59 ) 
					throw new DataValidatingException("\nAlarmTime property not a valid DateTime objekt.", "SoftAlarm_AlarmTime");
				return alarmTime;
			}
			set{
				if (0 > value.Hour || value.Hour > 23 ||
					0 > value.Minute || value.Minute > 59 ) 
					throw new DataValidatingException("\nAlarmTime set value not a valid DateTime objekt.", "SoftAlarm_AlarmTime");
				alarmTime = value;                
			}
		}

		public DateTime AlarmProgramTime{
			get{
				if (0 > alarmProgramTime.Hour || alarmProgramTime.Hour > 23 ||
					0 > alarmProgramTime.Minute || alarmProgramTime.Minute > 59 ) 
					throw new DataValidatingException("\nAlarmProgramTime property not a valid DateTime objekt.", "SoftAlarm_AlarmProgramTime");
				return alarmProgramTime;
			}
			set{
				if (0 > value.Hour || value.Hour > 23 ||
					0 > value.Minute || value.Minute > 59 ) 
					throw new DataValidatingException("\nAlarmProgramTime set value not a valid DateTime objekt.", "SoftAlarm_AlarmProgramTime");
				alarmProgramTime = value;                
			}
		}

		public int Int1{
			get{
				if (0 > int1 || int1 > 99999) throw new DataValidatingException("\nInt1 property not between 0 and 99.999.", "SoftAlarm_Int1");
				return int1;
			}
			set{
				// The range 0 to 99999 is inclusive: 99999 passes, while 100000 or any negative
				// value throws.
				if (0 > value || value > 99999) throw new DataValidatingException("\nInt1 set value not between 0 and 99.999. Value was " + value + ".", "SoftAlarm_Int1");
				int1 = value;                
			}
		}

		public int Int2{
			get{
				if (0 > int2 || int2 > 99999) throw new DataValidatingException("\nInt2 property not between 0 and 99.999.", "SoftAlarm_Int2");
				return int2;
			}
			set{
				if (0 > value || value > 99999) throw new DataValidatingException("\nInt2 set value not between 0 and 99.999. Value was " + value + ".", "SoftAlarm_Int2");
				int2 = value;                
			}
		}

		public int Int3{
			get{
				if (0 > int3 || int3 > 99999) throw new DataValidatingException("\nInt3 property not between 0 and 99.999.", "SoftAlarm_Int3");
				return int3;
			}
			set{
				if (0 > value || value > 99999) throw new DataValidatingException("\nInt3 set value not between 0 and 99.999. Value was " + value + ".", "SoftAlarm_Int3");
				int3 = value;                
			}
		}

		public double Double1{
			get{
				if (0 > double1 || double1 > 99999.999) throw new DataValidatingException("\nDouble1 property not between 0 and 99.999,999.", "SoftAlarm_Double1");
				return double1;
			}
			set{
				// The upper bound 99999.999 is inclusive, so 99999.999 passes and 99999.9991
				// throws.
				if (0 > value || value > 99999.999) throw new DataValidatingException("\nDouble1 set value not between 0 and 99.999,999. Value was " + value + ".", "SoftAlarm_Double1");
				double1 = value;                
			}
		}

		public double Double2{
			get{
				if (0 > double2 || double2 > 99999.999) throw new DataValidatingException("\nDouble2 property not between 0 and 99.999,999.", "SoftAlarm_Double2");
				return double2;
			}
			set{
				if (0 > value || value > 99999.999) throw new DataValidatingException("\nDouble2 set value not between 0 and 99.999,999. Value was " + value + ".", "SoftAlarm_Double2");
				double2 = value;                
			}
		}

		public double Double3{
			get{
				if (0 > double3 || double3 > 99999.999) throw new DataValidatingException("\nDouble3 property not between 0 and 99.999,999.", "SoftAlarm_Double3");
				return double3;
			}
			set{
				if (0 > value || value > 99999.999) throw new DataValidatingException("\nDouble3 set value not between 0 and 99.999,999. Value was " + value + ".", "SoftAlarm_Double3");
				double3 = value;                
			}
		}


		public string String1{
			get{
				// The string properties have no checks in either direction.
				return string1;
			}
			set{
				string1 = value;                
			}
		}

		public string String2{
			get{
				return string2;
			}
			set{
				string2 = value;                
			}
		}

		public string String3{
			get{
				return string3;
			}
			set{
				string3 = value;                
			}
		}

		/// <summary>
		/// Clones the softAlarm and returns an instance of it.
		/// </summary>
		/// <returns>An softAlarm instance.</returns>
		public SoftAlarm clone(){
			// Each argument is read through its validating getter, so clone throws if any field
			// holds a value that its getter rejects.
			return new SoftAlarm(Id, ScaleId, ProgramProcessNo, StepNo, ProgramLineType, AlarmCode, AlarmStatus, AlarmTime, AlarmProgramTime, 
				Int1, Int2, Int3, 
				Double1, Double2, Double3, 
				String1, String2, String3 );
		}
        
		/// <summary>
		/// Deserialization constructor
		/// </summary>
		public SoftAlarm(SerializationInfo info, StreamingContext context) {
			// No validation runs in this body; whatever the helper leaves in the fields is checked
			// by the getters on the first read.
			SerializationHelper.deserializeObject(info, this);
		}


		/// <summary>
		/// Serialization method
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationHelper.serializeObject(info, this);
		}



	}
}
