/*
 * Event data derived from EventArgs that can carry an operation message, an Alarm, a set point,
 * two clock values and an operation mode. Only the default constructor exists, so a raiser fills
 * the members it needs, and handlers should check which members still hold their start values.
 */
using System;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	/// <summary>
	/// Summary description for PdaEventObject.
	/// </summary>
	[Serializable]
	public class PdaEventObject : EventArgs
	{
		private string			operationMessage = null;
		private Alarm			alarm			= null;
		/// <summary>
		/// Starts at -1 rather than 0, so -1 means the setter was never called, unless a caller set
		/// -1 itself.
		/// </summary>
		private int				setPoint		= -1;
		/// <summary>
		/// Both clocks keep DateTime's default value until assigned. No time zone conversion
		/// happens here.
		/// </summary>
		private DateTime		clock;
		private DateTime		programClock;
		private OperationMode	operationMode;

		#region OperationMessage
		public string OperationMessage
		{
			get
			{
				return operationMessage;
			}
			set
			{
				operationMessage			= value;
			}
		}
		#endregion

		#region Alarm
		public Alarm Alarm
		{
			get
			{
				return alarm;
			}
			set
			{
				alarm			= value;
			}
		}
		#endregion

		#region SetPoint
		public int SetPoint
		{
			get
			{
				return setPoint;
			}
			set
			{
				setPoint		= value;
			}
		}
		#endregion

		#region Clock
		public DateTime Clock
		{
			get
			{
				return clock;
			}
			set
			{
				clock			= value;
			}
		}
		#endregion

		#region ProgramClock
		public DateTime ProgramClock
		{
			get
			{
				return programClock;
			}
			set
			{
				programClock			= value;
			}
		}
		#endregion

		#region OperationMode
		public OperationMode OperationMode
		{
			get
			{
				return operationMode;
			}
			set
			{
				operationMode			= value;
			}
		}
		#endregion

		public PdaEventObject()
		{
		}
	}
}
