using System;
using Model;
using System.Collections;
using System.Threading;

namespace PDA_Server
{
	/// <summary>
	/// holds setpoints for each processControllerId.
	/// </summary>
	public class SetPointHolder
	{
		#region Singleton

		private static SetPointHolder instance;
		private static object syncInstance = new object();

		private SetPointHolder()
		{
			// The polling thread starts as soon as the singleton is first used.
			addCollectorThread = new Thread(new ThreadStart(addCollectors));
			addCollectorThread.Start();
		}

		~SetPointHolder()
		{
			isRunning = false;
		}

		public static SetPointHolder Instance
		{
			get
			{
				lock (syncInstance)
				{
					if (instance == null)
					{
						instance = new SetPointHolder();
					}
					return instance;
				}
			}
		}
		#endregion

		/// <summary>
		/// Holds a SetpointCollector object for every PdbNode.
		/// </summary>
		private Hashtable collectorsHT = new Hashtable();

		/// <summary>
		/// The thread that adds SetpointCollectors to the collectorsHT Hashtable.
		/// </summary>
		private Thread addCollectorThread;

		/// <summary>
		/// True as long as the thread that collects set points should run.
		/// </summary>
		private bool isRunning = true;
		public bool IsRunning
		{
			get
			{
				return isRunning;
			}
			set
			{
				isRunning = value;
			}
		}

		/// <summary>
		/// Thread method. Watches for changes in the pdbNode table in the database,
		/// and adds a SetpointCollector object for each new PdbNode.
		/// </summary>
		private void addCollectors()
		{
			// Runs one pass per second until IsRunning is cleared.
			while (IsRunning == true)
			{
				try
				{
					foreach (PdbNode pdbNode in PDBHandler.Instance.getAllPdbNodes())
					{
						// Collectors are keyed by PdbId. getSetpoint looks them up by
						// processControllerId, so the two ids must match.
						if (collectorsHT.ContainsKey(pdbNode.PdbId) == true)
						{
							// A collector is replaced only after its fetch has finished. This
							// keeps at most one fetch per node in flight.
							if (((SetPointHolder.SetpointCollector) collectorsHT[pdbNode.PdbId]).Done == true)
							{
								// The new collector is seeded with the last set point, so readers
								// keep the old value until a new one arrives.
								collectorsHT[pdbNode.PdbId] = new SetpointCollector(pdbNode.PdbId, ((SetpointCollector) collectorsHT[pdbNode.PdbId]).SetPoint);
							}
						}
						else
						{
							// -1 marks "no set point collected yet". getSetpoint returns the same
							// value for unknown ids.
							collectorsHT.Add(pdbNode.PdbId, new SetpointCollector(pdbNode.PdbId, -1));
						}
					}
				}
				catch (Exception e)
				{
					// Caught per pass, so one failed lookup does not end the polling thread.
					Console.WriteLine("addCollectors: " + e.Message + e.StackTrace);
				}
				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// Called from the ClientHandler class to get the setpoint for a specific PC.
		/// </summary>
		/// <param name="processControllerId">specifies which PC</param>
		/// <returns>the setpoint</returns>
		public int getSetpoint(int processControllerId)
		{
			lock (collectorsHT.SyncRoot)
			{
				if (collectorsHT.ContainsKey(processControllerId) == true)
				{
					return ((SetpointCollector) collectorsHT[processControllerId]).SetPoint;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Runs a single fetch on its own thread. addCollectors replaces it once Done is true.
		/// </summary>
		private class SetpointCollector
		{
			/// <summary>
			/// The thread that collects the setpoint.
			/// </summary>
			private Thread collectorThread;

			/// <summary>
			/// the setpoint.
			/// </summary>
			private int setPoint;

			/// <summary>
			/// used to identify the PC.
			/// </summary>
			private int processControllerId;
			
			/// <summary>
			/// Used to let the addCollectors method know when a setpoint has been collected.
			/// </summary>
			private bool done = false;
			public bool Done
			{
				get
				{
					return done;
				}
			}

			/// <summary>
			/// The constructor.
			/// </summary>
			/// <param name="processControllerId">tells which PC</param>
			/// <param name="previousSetPoint">the latest setpoint collected. Used by the addCollectors method.</param>
			public SetpointCollector(int processControllerId, int previousSetPoint)
			{
				this.processControllerId = processControllerId;
				this.setPoint = previousSetPoint;
				this.collectorThread = new Thread(new ThreadStart(collectSetpoint));
				collectorThread.Start();
			}

			/// <summary>
			/// Used by the addCollectors method to see what the previous setpoint was.
			/// </summary>
			public int SetPoint
			{
				get
				{
					return setPoint;
				}
			}


			/// <summary>
			/// The thread method fetches the PdbNode with the specific processControllerId, 
			/// and calls its PdbServer.getSetpoint().
			/// </summary>
			private void collectSetpoint()
			{
				try
				{
					PdbNode pdbNode = PDBHandler.Instance.getPdbNode(processControllerId);
					if (pdbNode != null)
					{
						// If the node is missing or the call throws, setPoint keeps its previous
						// value.
						setPoint = pdbNode.PdbServer.getSetpoint();
					}
				}
				catch (Exception e)
				{
					System.Console.WriteLine("SetPointCollector: " + e.Message + e.StackTrace);
				}
				finally
				{
					// Set in finally, so a failed fetch still lets the next pass start a new
					// collector.
					done = true;
				}
			}	
		}
	}
}//END OF NameSpace 
