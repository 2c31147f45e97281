/*
 * Abstract base that holds a start time, a start interval and a task type as plain settable values
 * with no checks, and relies on the Serializable attribute alone.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Abstract base class for scheduled tasks.
	/// </summary>
	[Serializable()]
	public abstract class Task
	{
		/// <summary>
		/// Until they are set these stay DateTime.MinValue, TimeSpan.Zero and the enum's zero
		/// value.
		/// </summary>
		private DateTime startTime;
		private TimeSpan startInterval;
		private TASK_TYPE taskType;
        
        public Task()
		{
		}

		public DateTime StartTime 
		{
			get {return this.startTime;}
			set {this.startTime = value;}
		} 

		public TimeSpan StartInterval
		{
			get {return this.startInterval;} 
			set {this.startInterval = value;} 
		} 

		public TASK_TYPE TaskType 
		{
			get {return this.taskType; }
			set {this.taskType = value;}
		} 
	}
}
