using System;
using System.Collections;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace PDA_Server
{
	/// <summary>
	/// Holds the latest operation message of each process controller and when it arrived.
	/// </summary>
	public class OperationMessageHolder
	{
		#region Singleton
		private static OperationMessageHolder instance;
		private static object syncInstance = new object();

		private OperationMessageHolder()
		{
		}

		public static OperationMessageHolder Instance
		{
			get
			{
				lock (syncInstance)
				{
					if (instance == null)
					{
						instance = new OperationMessageHolder();
					}
					return instance;
				}
			}
		}
		#endregion

		// Controller id (int) to its latest OperationMessage, and to the ticks it arrived at.
		private Hashtable messageHT = new Hashtable();
		private Hashtable ticksHT = new Hashtable();

		/// <summary>
		/// Returns the latest message of the controller, or null with ticks 0 when none arrived.
		/// </summary>
		public OperationMessage getOperationMessage(int processControllerId, out long lastUpdated)
		{
			lock (messageHT.SyncRoot)
			{
				if (messageHT.ContainsKey(processControllerId))
				{
					lastUpdated = (long) ticksHT[processControllerId];
					return (OperationMessage) messageHT[processControllerId];
				}
				lastUpdated = 0;
				return null;
			}
		}

		public void updateOperationMessage(OperationMessage message, int processControllerId)
		{
			lock (messageHT.SyncRoot)
			{
				messageHT[processControllerId] = message;
				ticksHT[processControllerId] = DateTime.Now.Ticks;
			}
		}
	}
}
