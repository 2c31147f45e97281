/*
 * Holds one alarm from a process controller as a serializable record, along with the two enums for
 * its status and type. The parameterless constructor keeps the field defaults, Active and
 * HardAlarm, which are the zero members of both enums. A default instance therefore reads as an
 * active hard alarm until something sets other values. Every property is a plain get/set with no
 * checks.
 */
using System;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	/// <summary>
	/// Summary description for Alarm.
	/// </summary>
	[Serializable]
	public class Alarm
	{
		private int				id;
		private AlarmStatus		alarmStatus			= AlarmStatus.Active;
		private string			alarmText;
		private AlarmType		alarmType			= AlarmType.HardAlarm;
		private int				processControllerId;

		/// <summary>
		/// Copies each argument as given, without checks. ProcessControllerId links the alarm to a
		/// controller only by its int id, and a null alarmText is stored as null.
		/// </summary>
		public Alarm(int			id,
					 AlarmStatus	alarmStatus,
					 string			alarmText,
					 AlarmType		alarmType,
					 int			processControllerId)
		{
			this.id					= id;
			this.alarmStatus		= alarmStatus;
			this.alarmText			= alarmText;
			this.alarmType			= alarmType;
			this.processControllerId= processControllerId;
		}

		public Alarm()
		{}

		#region Id
		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				id						= value;
			}
		}
		#endregion
		
		#region AlarmStatus
		public AlarmStatus AlarmStatus
		{
			get
			{
				return alarmStatus;
			}
			set
			{
				alarmStatus					= value;
			}
		}
		#endregion

		#region AlarmText
		public string AlarmText
		{
			get
			{
				return alarmText;
			}
			set
			{
				alarmText						= value;
			}
		}
		#endregion

		#region ProcessControllerId
		public int ProcessControllerId
		{
			get
			{
				return processControllerId;
			}
			set
			{
				processControllerId				= value;
			}
		}
		#endregion

		#region AlarmType
		public AlarmType AlarmType
		{
			get
			{
				return alarmType;
			}
			set
			{
				alarmType					= value;
			}
		}
		#endregion
	}
}

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc
{
	/// <summary>
	/// Each member has an explicit number, so reordering the members does not change the numbers
	/// stored or compared elsewhere.
	/// </summary>
	public enum AlarmStatus
	{
		Active						= 0,
		Inactive					= 1,
		Reset						= 2
	}

	/// <summary>
	/// The zero member, HardAlarm, is what Alarm falls back to when no type is given.
	/// </summary>
	public enum AlarmType
	{
		HardAlarm = 0,
		SoftAlarm = 1
	}
}
