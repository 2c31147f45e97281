using System;
using System.Collections;

namespace PDA_Server
{
	/// <summary>
	/// holds all clock values for all PC's.
	/// </summary>
	public class ClockHolder
	{
		#region Singleton

		/// <summary>
		/// Lazily created under syncInstance, so concurrent first callers still share one instance.
		/// </summary>
		private static ClockHolder instance;
		private static object syncInstance = new object();

		private ClockHolder()
		{
		}

		public static ClockHolder Instance
		{
			get
			{
				lock (syncInstance)
				{
					if (instance == null)
					{
						instance = new ClockHolder();
					}
					return instance;
				}
			}
		}
		#endregion

		/// <summary>
		/// Maps a controller id (int) to its latest clock (DateTime). Every read and write locks
		/// SyncRoot.
		/// </summary>
		private Hashtable clockHT = new Hashtable();

		/// <summary>
		/// Called by the ClockSetter class or the ClientHandler class to 
		/// get the current clock for a PC with a specific controllerId. 
		/// </summary>
		/// <param name="processControllerId">controllerId for the specific PC</param>
		/// <returns>The clock. If the PC is not either in online mode or paused mode a DateTime with value zero is returned.</returns>
		public DateTime getClock(int processControllerId)
		{
			// Unknown ids and failed reads both return a DateTime of zero ticks. Callers treat
			// that as "no clock".
			DateTime result = new DateTime(0);
			lock (clockHT.SyncRoot)
			{
				try
				{
					if (clockHT.ContainsKey(processControllerId) == true)
					{
						result = (DateTime) clockHT[processControllerId];
					}
					else
					{
						result = new DateTime(0);
					}
				}
				catch (Exception e)
				{
					// Errors are logged, not thrown, so the caller still gets the zero-tick value.
					Logger.Instance.LogALineToErrorFile("getClock: " + e.Message + e.StackTrace);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Called by the ClockSetter class when a new clock has arrived from PDB_Server to set it in the clockHT Hashtable.
		/// </summary>
		/// <param name="time">The new clock from PDB_Server.</param>
		/// <param name="processControllerId">The controllerId for the PC for whom the new clock belongs.</param>
		public void setNewClock(DateTime time, int processControllerId)
		{
			// Insert-or-replace: one entry per controller id, and the newest clock wins.
			lock (clockHT.SyncRoot)
			{
				try
				{
					if (clockHT.ContainsKey(processControllerId) == true)
					{
						clockHT[processControllerId] = time;
					}	    
					else
					{
						clockHT.Add(processControllerId, time);
					}
				}
				catch (Exception e)
				{
					Logger.Instance.LogALineToErrorFile("setNewClock: " + e.Message + e.StackTrace);
				}
			}
		}
	}
}//END OF NameSpace 
