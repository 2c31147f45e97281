/*
 * Keeps one process-wide table from process-controller id to its latest program clock, shared
 * through a lazily created singleton; reads and writes lock the table's SyncRoot so several
 * threads can use it.
 */
using System;
using System.Collections;

namespace PDA_Server
{
	/// <summary>
	/// Holds the latest program clock for each process controller.
	/// </summary>

	#region ProgramClockHolder
	public class ProgramClockHolder
	{
		#region singleton
		private static ProgramClockHolder instance;
		private static object syncInstance = new object();
		private ProgramClockHolder(){}

		public static ProgramClockHolder Instance
		{
			get
			{
				lock(syncInstance)
				{
					if(instance != null) 
						return instance;

					instance = new ProgramClockHolder();

					return instance;
				}
			}
		}
		#endregion

		/// <summary>
		/// Keys are boxed int controller ids and values are boxed DateTime; a later set for the
		/// same id replaces the earlier clock.
		/// </summary>
		private Hashtable programClockHT = new Hashtable();

		public DateTime getProgramClock(int processControllerId)
		{
			lock(programClockHT.SyncRoot)
			{
				// An id that was never set yields a DateTime of zero ticks, DateTime.MinValue,
				// instead of an error.
				if(programClockHT.ContainsKey(processControllerId))
					return (DateTime) programClockHT[processControllerId];
				else
					return new DateTime(0);
			}
		}

		public void setNewProgramClock(DateTime time,int processControllerId)
		{
			lock(programClockHT.SyncRoot)
			{
				if(programClockHT.ContainsKey(processControllerId))
					programClockHT[processControllerId] = time;
				else 
					programClockHT.Add(processControllerId,time);
			}

		}
	}
	#endregion
}
