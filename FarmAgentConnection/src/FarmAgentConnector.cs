/*
 * Keeps one process-wide remoting link to a farm agent on port 10000 over Genuine Channels TCP,
 * and answers queries about the table of PDB server entries that the agent sends. Callers choose
 * client, server or farm-database mode through one of three connect methods; each stores its
 * settings in shared fields and then calls the private connectToFarmAgent, which subscribes for
 * the table and fires connected and pdbListChanged. The _fromFarmAgent methods take later updates:
 * they swap pdbHT, refresh the cached online flags and re-raise events. A global Genuine Channels
 * handler, hooked in the constructor, reconnects when the agent link closes, aborts or fails. The
 * first failed try with keepTryingToConnect set starts a background loop that restarts the
 * FarmAgent process and retries until a connect succeeds. The query members lock pdbHT.SyncRoot,
 * filter entries by type, farm and Disconnected, and either return copies or open proxies to the
 * matching server's endpoint.
 */
using System;
using System.Threading;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using Belikov.GenuineChannels.GenuineTcp;
using FarmAgentInterface;
using FarmAgent;

using System.Net.Sockets;
using System.Collections;
using System.Diagnostics;



namespace FarmAgentConnection
{
	/// <summary>
	/// Only one instance exists, reached through Instance, so every field below is effectively
	/// process-wide state shared by the callers, the global event handler and the restart thread.
	/// </summary>
	public class FarmAgentConnector
	{
		#region EventDelegates
		/// <summary>
		/// The parameterless delegates signal that something changed, and the bool ones carry the
		/// new online state.
		/// </summary>
		public delegate void PdbListChangedDelegate();
		public delegate void ConnectedDelegate();
		public delegate void ReestablishingDelegate();
		public delegate void ConnectionBrokenDelegate();
		public delegate void FarmNameChangedDelegate(string farmName);
		public delegate void SetToGhostDelegate();
		public delegate void ImportExportServerOnlineDelegate(bool isOnline);
		public delegate void FarmDatabaseOnlineDelegate(bool isOnline);
		#endregion

		#region DotNetRemotingHelper
		/// <summary>
		/// Caches the well-known client types from the remoting configuration, keyed by object
		/// Type, and hands out proxies for them.
		/// </summary>
		private class RemotingHelper 
		{

			#region Private fields.



			/// <summary>
			/// Set once InitTypeCache has filled the table, so GetObject builds the cache only on
			/// its first call.
			/// </summary>
			private static bool _isInit = false;
			private static IDictionary _wellKnownTypes;

			#endregion



			#region Public members.



			/// <summary>
			/// The Hashtable indexer returns null for a key it lacks, so a type that was never
			/// registered as a well-known client type surfaces as a RemotingException.
			/// </summary>
			public static Object GetObject(Type type) 
			{
				if (!_isInit) InitTypeCache();
				WellKnownClientTypeEntry entry = (WellKnownClientTypeEntry) _wellKnownTypes[type];

				if (entry == null) throw new RemotingException("Type not found!");

				// Activator.GetObject only builds a proxy for the configured URL; nothing is sent
				// to the server until the first call on it.
				return Activator.GetObject(entry.ObjectType, entry.ObjectUrl);
			}

			public static void InitTypeCache() 
			{
				// The table is replaced on each call, so client types registered after the first
				// GetObject are seen only if InitTypeCache is called again.
				_wellKnownTypes = new Hashtable();
				foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes()) 
				{
					_wellKnownTypes.Add(entry.ObjectType, entry);
				}
				_isInit = true;
			}

			#endregion
		}
		#endregion

		#region Fields
		private static FarmAgentConnector instance = null;
		private static object lockObject = new object(); //for multi threading singleton pattern
		/// <summary>
		/// True only after a full connect, including the subscription, has succeeded; cleared when
		/// the agent's connection closes.
		/// </summary>
		private bool hasConnection = false;
		private string ip = "";
		private bool reconnectAutomatically;
		/// <summary>
		/// The global event handler reads this to avoid starting a reconnect while the restart loop
		/// is still alive.
		/// </summary>
		private Thread restartAndConnectThread;
		/// <summary>
		/// Sent to the agent only in the server and farm-database modes; the client-mode connect
		/// leaves whatever value it had.
		/// </summary>
		private int port = 0;
		private Hashtable pdbHT = new Hashtable(); //all pdbs - when the hashtable change, it is actually a new hashtable that is created
		private string farmNameFromFarmAgent = "";
		private string ip_location = "localhost"; // default = this machine

		/// <summary>
		/// The farm this process belongs to; the online detection and the Local* members filter on
		/// it.
		/// </summary>
		private int farmId = 0;
		private bool restartFarmAgentIfNone;
		/// <summary>
		/// Decides whether the connect announces this process to the agent through
		/// connectOtherServerType.
		/// </summary>
		private SERVER_TYPE serverType = SERVER_TYPE.NOT_SERVER;
		private bool keepTryingToConnect;
		/// <summary>
		/// While true, a failed connect may start the restart thread, and restartFarmAgent kills
		/// and relaunches the agent unconditionally.
		/// </summary>
		private bool firstConnectionTry = true;
		/// <summary>
		/// Set only by connectFarmDatabaseToFarmAgent and passed along to connectOtherServerType.
		/// </summary>
		private ArrayList farmIds;
		/// <summary>
		/// Last known online states; the matching events fire only when a new table changes them.
		/// </summary>
		private bool farmDatabaseOnline=false;
		private bool importExportOnline=false;



		#endregion

		#region Double events from farmAgent
		public event ConnectedDelegate connected;
		public event ReestablishingDelegate reestablishing;
		public event ConnectionBrokenDelegate connectionBroken;
		public event PdbListChangedDelegate pdbListChanged;
		public event FarmNameChangedDelegate farmNameChanged;
		public event SetToGhostDelegate setToGhost;
		public event ImportExportServerOnlineDelegate importExportServerOnlineEvent;
		public event FarmDatabaseOnlineDelegate farmDatabaseOnlineEvent;
		#endregion


		/// <summary>
		/// The agent proxy, replaced on every connect attempt, even when the attempt later fails.
		/// </summary>
		private IFarmAgent farmAgent;

		private FarmAgentConnector()
		{
			// register dns - for optimization
			ConfigurationSettings.GetConfig("DNS");
			// This handler receives events for every Genuine connection in the process, not only
			// the agent's, which is why it filters by connection name and URL.
			GenuineGlobalEventProvider.GenuineChannelsGlobalEvent+=new GenuineChannelsGlobalEventHandler(GenuineGlobalEventProvider_GenuineChannelsGlobalEvent);
			
		}
        
		/// <summary>
		/// Threadsafe singleton FarmAgentConnector
		/// </summary>
		public static FarmAgentConnector Instance 
		{
			get 
			{
				// Every read takes the lock, even after the instance exists, so creation happens
				// at most once across threads.
				lock(lockObject) 
				{
					if (instance==null) 
					{
						instance = new FarmAgentConnector();
					}
					return instance;
				} // synchronized
			}
		}



		#region connect to farmAgent methods
		/// <summary>
		/// Relvant to CMD
		/// Connect to FarmAgent with up to 5 retries pr restart
		/// </summary>
		/// <param name="ip_location"></param>
		/// <param name="reconnectAutomatically"></param>
		/// <param name="restartFarmAgentIfNone"></param>
		/// <param name="keepTryingToConnect"></param>
		/// <param name="farmId"></param>
		/// <returns></returns>
		public bool connectToFarmAgent(string ip_location, bool reconnectAutomatically, bool restartFarmAgentIfNone, bool keepTryingToConnect, int farmId)
		{
			// Client mode: serverType is reset to NOT_SERVER so an earlier server-mode call does
			// not make this connect announce itself again. A false result may still be followed by
			// a background restart and reconnect.
			this.ip_location = ip_location;
			this.reconnectAutomatically = reconnectAutomatically;
			this.restartFarmAgentIfNone = restartFarmAgentIfNone;
			this.keepTryingToConnect = keepTryingToConnect;
			serverType = SERVER_TYPE.NOT_SERVER;
			
			this.farmId = farmId;


			return connectToFarmAgent();
		}


		/// <summary>
		/// Relevant to Server
		/// Connect to FarmAgent - in Server mode (with all it's properties)
		/// </summary>
		/// <param name="ip_location"></param>
		/// <param name="reconnectAutomatically"></param>
		/// <param name="restartFarmAgentIfNone"></param>
		/// <param name="keepTryingToConnect"></param>
		/// <param name="port"></param>
		/// <param name="serverType"></param>
		/// <param name="farmId"></param>
		public bool connectServerToFarmAgent(string ip_location, bool reconnectAutomatically, bool restartFarmAgentIfNone, bool keepTryingToConnect, int port, SERVER_TYPE serverType, int farmId)
		{
			// Server mode: the port and server type are passed to the agent so it can register
			// this process.
			this.ip_location = ip_location;
			this.reconnectAutomatically = reconnectAutomatically;
			this.restartFarmAgentIfNone = restartFarmAgentIfNone;
			this.keepTryingToConnect = keepTryingToConnect;

			this.serverType = serverType;
			this.ip = ip;
			this.port = port;
			this.farmId = farmId;


			return connectToFarmAgent();
		}

		/// <summary>
		/// Farm-database mode: farmIds carries the farms served, while farmId keeps its earlier
		/// value, which is 0 unless set before.
		/// </summary>
		public bool connectFarmDatabaseToFarmAgent(string ip_location, bool reconnectAutomatically, bool restartFarmAgentIfNone, bool keepTryingToConnect, int port, SERVER_TYPE serverType,  ArrayList farmIds)
		{
			this.ip_location = ip_location;
			this.reconnectAutomatically = reconnectAutomatically;
			this.restartFarmAgentIfNone = restartFarmAgentIfNone;
			this.keepTryingToConnect = keepTryingToConnect;

			this.serverType = serverType;
			this.ip = ip;
			this.port = port;
			this.farmIds = farmIds;


			return connectToFarmAgent();
		}

	

		/// <summary>
		/// Registers the channel, builds the agent proxy, tests it, optionally announces this
		/// server, subscribes for the PDB table and then raises events. It is also called from the
		/// restart thread and from the global event handler.
		/// </summary>
		private bool connectToFarmAgent()
		{
			bool connectionToFarmAgentCreated = false;
			try
			{
				
				// Registering a channel under a name that is already registered throws, so later
				// attempts end up here and keep using the channel from the first attempt.
				try
				{
					// The name set here is the connection name that the global event handler
					// matches to recognise the agent link.
					IDictionary props=new Hashtable();
					props["name"]="GTCPFarmAgentClient";
					props["NoSizeChecking"]= "true";
					props["priority"]			= 100.ToString();
					props["Compression"]		= "false";
					props["MaxQueuedItems"]		= 1000000.ToString();

					GenuineTcpChannel gc = new GenuineTcpChannel(props,null,null);
					ChannelServices.RegisterChannel(gc);
				}
				catch(Exception)
				{
				}
				farmAgent = (IFarmAgent) Activator.GetObject(typeof(IFarmAgent), "gtcp://"+ip_location+":10000/"+"FarmAgentTCP");
				// just to test the connection, since remoting is so lazy
				connectionToFarmAgentCreated = true;
				// Set before the test call so the catch can tell a failure to build the proxy from
				// an agent that is unreachable.
				farmAgent.testConnection();
				
				// Only these three server types register with the agent; PDB and NOT_SERVER
				// processes only subscribe.
				if (serverType == SERVER_TYPE.FARM_DATABASE || serverType == SERVER_TYPE.IMPORT_EXPORT_SERVER || serverType == SERVER_TYPE.OVERVIEW_DATABASE)
					farmAgent.connectOtherServerType(serverType.ToString(),port,"",serverType,farmId,farmIds);

				// The subscription returns the full current table, which replaces any earlier one.
				pdbHT = farmAgent.subscribeOnPdbChanges(new FarmAgentConnectorCallback());
				// The initial table goes through the same path as pushed updates, so online events
				// and one pdbListChanged fire here; the pdbListChanged below then fires a second
				// time.
				connectedPDBsChanged_fromFarmAgent(pdbHT);
				
				
				hasConnection = true;
				// fire setToConnected
				if (connected!=null)
					connected();
				// fire event
				if (pdbListChanged!=null)
					pdbListChanged();
			}
			catch(Exception ee)
			{
				// Only failures after the proxy was built can start a background restart; channel
				// or proxy errors are just logged.
				if (connectionToFarmAgentCreated) 
				{
					// The background restart is started only on the first failed try while
					// keepTryingToConnect is set; restartAndReconnect clears firstConnectionTry,
					// so its own failed retries never start a second restart thread.
					if (ee is SocketException && firstConnectionTry && keepTryingToConnect)
					{
						
						//no agent was running 
						Console.WriteLine("No Farm Agent running  - I start it my self..");

						// A background thread, so a retry loop that never succeeds does not keep
						// the process alive on exit.
						restartAndConnectThread = new Thread( new ThreadStart(restartAndReconnect));
						restartAndConnectThread.IsBackground = true;
						restartAndConnectThread.Start();
					}
				}
				else	
				{
					Console.WriteLine("Error creating the channel for connecting to the farm agent - server problem");
				}
				// Every failure returns false, even when a restart thread has just been started.
				return false;
			}

			return true;
		}

		private void restartAndReconnect()
		{
			// Each round restarts the agent and then tries five connects 5 seconds apart, which is
			// about 25 seconds of sleep plus up to 8 seconds of restart waits. Rounds repeat with
			// no limit, and the loop is left only by the return on success.
			int i = 0;
			bool restarted = false;
			
			do
			{
				//kill / restart FarmAgent
				restartFarmAgent();
					
				// Cleared after the first restart, so later rounds relaunch the agent only by
				// chance, and failed connects made from here never spawn another restart thread.
				firstConnectionTry = false;
				
				//try to connect 5 times
				for (i = 0; i < 5; i++)
				{
					Console.WriteLine("trying to connect to FarmAgent");
					// A successful connect also fires connected and pdbListChanged, on this
					// background thread.
					if (this.connectToFarmAgent())
					{
						restarted = true;
						Console.WriteLine("Got thread connection");
						return;
					}
					// The sleep follows the fifth failed try as well, before the next round
					// begins.
					Thread.Sleep(5000);
				}//for
				
			}//do
			while(!restarted);
		}

		/// <summary>
		/// FarmAgent is killed from time to time to fool the filewall on the clients
		/// </summary>
		/// <returns></returns>
		private void restartFarmAgent()
		{
			try
			{
				// Does nothing unless the caller asked for agent restarts; the retry loop then
				// just keeps reconnecting.
				if (restartFarmAgentIfNone)
				{
					Console.WriteLine("Now in restartFarmAgent()");

					Random r = new Random();
					// r.Next(10) returns 0 to 9, and the even values 0, 2, 4, 6 and 8 make 5 out
					// of 10, so later rounds restart the agent about half the time.
					if (firstConnectionTry || r.Next(10)%2==0)
					{
						//stop - safety precaution 
						Process[] processes = Process.GetProcessesByName("FarmAgent");
						// Every process named FarmAgent is killed, and the 1 second pause is taken
						// only when at least one was found.
						if (processes.Length>0)
						{
							foreach(Process p in processes)
							{
								try
								{
									p.Kill(); 
								}
								catch(Exception ee)
								{
									Console.WriteLine("Error killing a process: "+ee.Message+"\r\n"+ee.StackTrace);
								}
								p.Dispose();
							}
							Thread.Sleep(1000);
						}

						Process process = new Process();
						// Launched by bare file name through the shell, so it is resolved the way
						// the shell resolves it.
						process.StartInfo = new ProcessStartInfo("FarmAgent.exe");
						process.StartInfo.UseShellExecute=true;
						process.Start();
						process.Dispose();
						// Gives the new agent 7 seconds to open its port before the connect
						// attempts start.
						Thread.Sleep(7000);
					}//if first try or 50% chancce
					
				}//if restartFarmAgent

			}
			catch(Exception eee)
			{
				// Errors are only logged, so the retry loop in restartAndReconnect carries on.
				Console.WriteLine("Error restarting FarmAgent: "+eee.Message+"\r\n"+eee.StackTrace);
			}
		}





		#endregion


		/// <summary>
		/// called from farmAgentConnectorCallback class
		/// </summary>
		/// <param name="nodeList"></param>
		public void connectedPDBsChanged_fromFarmAgent(Hashtable nodeList)
		{
			// Runs for the initial table and for each pushed update. For example, with farmId 3, a
			// connected FARM_DATABASE entry whose FarmIds holds 3 and 4 sets foundFarmDatabase; if
			// farmDatabaseOnline was false, it becomes true and the event fires with true.
			try
			{


				// The lock is on the incoming table's SyncRoot, and the events below are raised
				// while it is held.
				lock (nodeList.SyncRoot)
				{
					// find farm databases
					bool foundFarmDatabase = false;
					bool foundImportExport = false;
					
					foreach(PDBServer pdb in nodeList.Values)
					{
						// Farm databases match through their FarmIds list, import/export servers
						// through their single FarmId.
						if (pdb.ServerType == SERVER_TYPE.FARM_DATABASE && !pdb.Disconnected && pdb.FarmIds!=null && pdb.FarmIds.Contains(this.farmId))
							foundFarmDatabase = true;
						if (pdb.ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER && !pdb.Disconnected && pdb.FarmId == this.farmId)
							foundImportExport = true;
					}

					if (foundFarmDatabase != farmDatabaseOnline)
					{
						farmDatabaseOnline = foundFarmDatabase;
						if (farmDatabaseOnlineEvent!=null)
							farmDatabaseOnlineEvent(this.farmDatabaseOnline);
					}
					if (foundImportExport!=importExportOnline)
					{
						importExportOnline = foundImportExport;
						if (importExportServerOnlineEvent!=null)
							importExportServerOnlineEvent(importExportOnline);
					}


				}

				// Swapping the reference means readers that already locked the old table's
				// SyncRoot keep iterating their own snapshot. If an error occurs before this line,
				// the old table stays in place.
				pdbHT = nodeList;
				if (pdbListChanged!=null)
					pdbListChanged();
			}
			catch(Exception ee)
			{
				// Errors are logged and swallowed so the remote caller does not receive an
				// exception.
				Console.WriteLine(ee.Message+"\r\n"+ee.StackTrace);
			}
		}
		/// <summary>
		/// called from farmAgentConnectorCallback class
		/// </summary>
		/// <param name="farmName"></param>
		public void farmNameChanged_fromFarmAgent(string farmName)
		{
			// Stores the name and forwards it to subscribers.
			farmNameFromFarmAgent = farmName;
			// fire event
			if (farmNameChanged!=null)
				farmNameChanged(farmName);
		}
		/// <summary>
		/// called from farmAgentConnectorCallback class
		/// </summary>
		public void setToGhost_fromFarmAgent()
		{
			// fire event
			if (setToGhost!=null)
				setToGhost();
		}
	

		#region get inside usefull info in Hashtable containing all pdbs


		public IFarmAgent FarmAgent
		{
			// Null before the first connect attempt, and it may be a proxy to an agent that is no
			// longer reachable.
			get{return farmAgent;}
		}


		/// <summary>
		/// Get all pdbs containing remote objects
		/// </summary>
		public Hashtable getPDBsWithFarmId(int farmIdToReceiveFrom)
		{
			// Connected entries of the given farm, leaving out farm databases (by the
			// IsFarmDatabase flag) and import/export servers. The result is a new table with the
			// same keys, so callers may change it without touching pdbHT.
			Hashtable result = new Hashtable();

			lock (pdbHT.SyncRoot)
			{
				foreach(DictionaryEntry pdbEntry in pdbHT)
				{
					if (!((PDBServer)pdbEntry.Value).Disconnected && ! ((PDBServer)pdbEntry.Value).IsFarmDatabase  && ((PDBServer)pdbEntry.Value).ServerType != SERVER_TYPE.IMPORT_EXPORT_SERVER && ((PDBServer)pdbEntry.Value).FarmId == farmIdToReceiveFrom)
						result[pdbEntry.Key]=pdbEntry.Value;
				}
			}
			return result;
		}


		/// <summary>
		/// does this farm have an import/export server located
		/// </summary>
		/// <param name="farmIdToFindFrom"></param>
		/// <returns></returns>
		public bool hasImportExportServer(int farmIdToFindFrom)
		{
			// Returns on the first connected import/export entry of that farm.
			lock (pdbHT.SyncRoot)
			{
				foreach(DictionaryEntry pdbEntry in pdbHT)
				{
					if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER && ((PDBServer)pdbEntry.Value).FarmId == farmIdToFindFrom)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Takes the first matching entry in Hashtable enumeration order, so with several servers
		/// for one farm, which one is chosen is not defined.
		/// </summary>
		public MarshalByRefObject getImportExportServerInstance(int farmIdToFindFrom)
		{
			// pick the right pdb server
			PDBServer pdbToReceiveServerFrom = null;
			
			lock (pdbHT.SyncRoot)
			{
				foreach(DictionaryEntry pdbEntry in pdbHT)
				{
					if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER && ((PDBServer)pdbEntry.Value).FarmId == farmIdToFindFrom)
					{
						pdbToReceiveServerFrom = (PDBServer)pdbEntry.Value;
						break;
					}
				}
			}
			if (pdbToReceiveServerFrom !=null)
			{
				try
				{


					MarshalByRefObject tmp = (MarshalByRefObject) Activator.GetObject(typeof(MarshalByRefObject), "gtcp://"+pdbToReceiveServerFrom.Ip+":"+pdbToReceiveServerFrom.Port+"/"+"ImportExportServerTCP");
					// ToString forces a round trip, so an unreachable server fails here and yields
					// null instead of failing at the caller's first use.
					tmp.ToString();
					return tmp;
				}
				catch(Exception eee)
				{
					Console.Out.WriteLine(eee.Message+"\r\n"+eee.StackTrace);
					return null;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Not filtered by farm; the first connected OVERVIEW_DATABASE entry in enumeration order
		/// is used, through the FarmOverviewTCP endpoint.
		/// </summary>
		public MarshalByRefObject getOverviewDatabaseInstance()
		{
			// pick the right pdb server
			PDBServer pdbToReceiveServerFrom = null;
			
			lock (pdbHT.SyncRoot)
			{
				foreach(DictionaryEntry pdbEntry in pdbHT)
				{
					if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).ServerType == SERVER_TYPE.OVERVIEW_DATABASE)
					{
						pdbToReceiveServerFrom = (PDBServer)pdbEntry.Value;
						break;
					}
				}
			}
			if (pdbToReceiveServerFrom !=null)
			{
				try
				{


					MarshalByRefObject tmp = (MarshalByRefObject) Activator.GetObject(typeof(MarshalByRefObject), "gtcp://"+pdbToReceiveServerFrom.Ip+":"+pdbToReceiveServerFrom.Port+"/"+"FarmOverviewTCP");
					tmp.ToString();
					return tmp;
				}
				catch(Exception eee)
				{
					Console.Out.WriteLine(eee.Message+"\r\n"+eee.StackTrace);
					return null;
				}
			}
			else
				return null;
		}

		/// <summary>
		/// Same match as getImportExportServerInstance but without contacting the server; for
		/// example, Ip "srv1" and Port 8737 give "srv1:8737".
		/// </summary>
		public string getImportExportServerAdress(int farmIdToFindFrom)
		{
			// pick the right pdb server
			PDBServer pdbToReceiveServerFrom = null;
			
			lock (pdbHT.SyncRoot)
			{
				foreach(DictionaryEntry pdbEntry in pdbHT)
				{
					if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER && ((PDBServer)pdbEntry.Value).FarmId == farmIdToFindFrom)
					{
						pdbToReceiveServerFrom = (PDBServer)pdbEntry.Value;
						break;
					}
				}
			}
			if (pdbToReceiveServerFrom !=null)
			{
				return pdbToReceiveServerFrom.Ip+":"+pdbToReceiveServerFrom.Port;
			}
			else
				return null;
		}

		/// <summary>
		/// the importexport server that imports/exports this pdb - or null if none
		/// </summary>
		/// <param name="pdbId"></param>
		/// <returns></returns>
		public PDBServer getImportExportServerForPdb(int pdbId)
		{
			// pick the right pdb server
			PDBServer pdbToReceiveServerFrom = null;

			// Two passes under one lock: the first finds the entry by Id whatever its type or
			// state, and the second finds a connected import/export server of that entry's farm.
			// Null if either is missing.
			lock (pdbHT.SyncRoot)
			{

				// find farm
				PDBServer thisPDB = null;
				foreach(PDBServer pdb in pdbHT.Values)
				{
					if (pdb.Id == pdbId)
					{
						thisPDB = pdb;
						break;
					}
				}
				if (thisPDB == null)
					return null;

				int farmIdToFindFrom = thisPDB.FarmId;

				foreach(PDBServer pdb in pdbHT.Values)
				{
					if (!pdb.Disconnected && pdb.ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER && pdb.FarmId == farmIdToFindFrom)
					{
						pdbToReceiveServerFrom = pdb;
						break;
					}
				}
			}
			
			return pdbToReceiveServerFrom;

		}


		#region Properties

		public bool HasConnection
		{
			// Written from the connect path and the event handler threads without a lock.
			get{return hasConnection;}
		}
		public bool ReconnectAutomatically
		{
			get{return reconnectAutomatically;}
			set{reconnectAutomatically = value;}
		}

		public bool RestartFarmAgentIfNone
		{
			get{return restartFarmAgentIfNone;}
			set{restartFarmAgentIfNone = value;}
		}

		public ArrayList FarmIdList
		{
			// The result order follows the Hashtable enumeration order.
			get
			{
				ArrayList result = new ArrayList();
				lock (pdbHT.SyncRoot)
				{
					// Counts only PDB entries, disconnected ones included, and lists each
					// farm id once.
					foreach(PDBServer pdb in pdbHT.Values)
						if (pdb.ServerType ==  SERVER_TYPE.PDB && !result.Contains(pdb.FarmId))
							result.Add(pdb.FarmId);
				}
				return result;
			}
		}

		// all pdbs that has a remote section on it
		public Hashtable PDBsWithRemote
		{
			// The same filter as getPDBsWithFarmId, but without the farm check.
			get
			{
				Hashtable result = new Hashtable();

				lock (pdbHT.SyncRoot)
				{
					foreach(DictionaryEntry pdbEntry in pdbHT)
					{
						if (!((PDBServer)pdbEntry.Value).Disconnected && ! ((PDBServer)pdbEntry.Value).IsFarmDatabase && ((PDBServer)pdbEntry.Value).ServerType != SERVER_TYPE.IMPORT_EXPORT_SERVER)
							result[pdbEntry.Key]=pdbEntry.Value;
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Connected farm databases of every farm, returned as a new table with the same keys.
		/// </summary>
		public Hashtable AllFarmDatabasesWithRemote
		{
			get
			{
				Hashtable result = new Hashtable();

				lock (pdbHT.SyncRoot)
				{
					foreach(DictionaryEntry pdbEntry in pdbHT)
					{
						if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).IsFarmDatabase)
							result[pdbEntry.Key]=pdbEntry.Value;
					}
				}
				return result;
			}
		}
		
		// all pdbs that should be listed/show in the local client (except import/export of course)
		public Hashtable PDBsWithoutRemote
		{
			// Narrower than PDBsWithRemote: only entries flagged LocalPdb that belong to this
			// process's farmId.
			get
			{
				Hashtable result = new Hashtable();

				lock (pdbHT.SyncRoot)
				{
					foreach(DictionaryEntry pdbEntry in pdbHT)
					{
						if (((PDBServer)pdbEntry.Value).LocalPdb && !((PDBServer)pdbEntry.Value).Disconnected && ! ((PDBServer)pdbEntry.Value).IsFarmDatabase && ((PDBServer)pdbEntry.Value).ServerType != SERVER_TYPE.IMPORT_EXPORT_SERVER && ((PDBServer)pdbEntry.Value).FarmId==farmId)
							result[pdbEntry.Key]=pdbEntry.Value;
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Updated only when a table arrives through connectedPDBsChanged_fromFarmAgent, so it
		/// stays stale between updates.
		/// </summary>
		public bool ImportExportServerOnline
		{
			get { return importExportOnline; } 
		}

		public bool LocalFarmDatabaseOnline
		{
			get { return farmDatabaseOnline; }
		}


		/// <summary>
		/// Farm databases are matched through their FarmIds list and reached at the FarmDbTCP
		/// endpoint; ToString forces a round trip, so an unreachable server yields null.
		/// </summary>
		public MarshalByRefObject farmDatabaseInstance(int farmIdToFindFrom)
		{

			// pick the right pdb server
			PDBServer pdbToReceiveServerFrom = null;
			
			lock (pdbHT.SyncRoot)
			{
				foreach(DictionaryEntry pdbEntry in pdbHT)
				{
					if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).IsFarmDatabase  && ((PDBServer)pdbEntry.Value).FarmIds != null && ((PDBServer)pdbEntry.Value).FarmIds.Contains(farmIdToFindFrom))
					{
						pdbToReceiveServerFrom = (PDBServer)pdbEntry.Value;
						break;
					}
				}
			}
			if (pdbToReceiveServerFrom !=null)
			{
				try
				{
					MarshalByRefObject tmp = (MarshalByRefObject) Activator.GetObject(typeof(MarshalByRefObject), "gtcp://"+pdbToReceiveServerFrom.Ip+":"+pdbToReceiveServerFrom.Port+"/"+"FarmDbTCP");
					tmp.ToString();
					return tmp;
				}
				catch(Exception eee)
				{
					Console.Out.WriteLine(eee.Message+"\r\n"+eee.StackTrace);
					return null;
				}

			}
			else
				return null;
		}
		/// <summary>
		/// Like farmDatabaseInstance(farmId); every read builds a new proxy and makes a remote
		/// call.
		/// </summary>
		public MarshalByRefObject LocalFarmDatabaseInstance
		{
			get 
			{
				// pick the right pdb server
				PDBServer pdbToReceiveServerFrom = null;
			
				lock (pdbHT.SyncRoot)
				{
					foreach(DictionaryEntry pdbEntry in pdbHT)
					{
						if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).IsFarmDatabase  && ((PDBServer)pdbEntry.Value).FarmIds != null && ((PDBServer)pdbEntry.Value).FarmIds.Contains(this.farmId))
						{
							pdbToReceiveServerFrom = (PDBServer)pdbEntry.Value;
							break;
						}
					}
				}
				if (pdbToReceiveServerFrom !=null)
				{
					try
					{
						MarshalByRefObject tmp = (MarshalByRefObject) Activator.GetObject(typeof(MarshalByRefObject), "gtcp://"+pdbToReceiveServerFrom.Ip+":"+pdbToReceiveServerFrom.Port+"/"+"FarmDbTCP");
						tmp.ToString();
						return tmp;
					}
					catch(Exception eee)
					{
						Console.Out.WriteLine(eee.Message+"\r\n"+eee.StackTrace);
						return null;
					}
				}
				else
					return null;
			}
		}

		/// <summary>
		/// address to the LOCAL importexport server - or null if none
		/// </summary>
		public string LocalImportExportServerAddress
		{
			// Gives the same result as getImportExportServerAdress(farmId).
			get 
			{
				// pick the right pdb server
				PDBServer pdbToReceiveServerFrom = null;
			
				lock (pdbHT.SyncRoot)
				{
					foreach(DictionaryEntry pdbEntry in pdbHT)
					{
						if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER && ((PDBServer)pdbEntry.Value).FarmId == farmId)
						{
							pdbToReceiveServerFrom = (PDBServer)pdbEntry.Value;
							break;
						}
					}
				}
				if (pdbToReceiveServerFrom !=null)
				{
					return pdbToReceiveServerFrom.Ip+":"+pdbToReceiveServerFrom.Port;
				}
				else
					return null;
			}
		}


		/// <summary>
		/// Returns the PDBServer entries themselves, not proxies, for all farms.
		/// </summary>
		public ArrayList AllImportExportServers
		{
			get
			{
				ArrayList result = new ArrayList();
			
				lock (pdbHT.SyncRoot)
				{
					foreach(DictionaryEntry pdbEntry in pdbHT)
					{
						if (!((PDBServer)pdbEntry.Value).Disconnected && ((PDBServer)pdbEntry.Value).ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER)
						{
							result.Add(pdbEntry.Value);
						}
					}
				}
				return result;
			}
		}

        

		#endregion


		#endregion


		#region GenuineChannels callbacks
		/// <summary>
		/// Closed agent links reconnect only when reconnectAutomatically is set, while aborting or
		/// failed connections always trigger a connect attempt. The reconnect runs on the thread
		/// that raised the event.
		/// </summary>
		private void GenuineGlobalEventProvider_GenuineChannelsGlobalEvent(object sender, GenuineEventArgs e)
		{
			if (e.EventType==GenuineEventType.ConnectionClosed)
			{
				try
				{
					// The agent link is recognized either by its channel name or by ":10000" in
					// its URL; other closed connections leave hasConnection as it is.
					if ((e.HostInformation.SecuritySessionParameters != null &&
						e.HostInformation.SecuritySessionParameters.ConnectionName == "GTCPFarmAgentClient") ||
						e.HostInformation.Url.IndexOf(":10000")>0)
					{
						// Cleared even when reconnectAutomatically is false.
						hasConnection = false;
						if (reconnectAutomatically)
						{
							if (connectionBroken!=null)
								connectionBroken();
						
							// make sure system tries to reconnect from first try
							firstConnectionTry = true;

							// With firstConnectionTry set again, a failed attempt here can start a
							// new restart thread, if keepTryingToConnect is set.
							this.connectToFarmAgent();
						}
					}

				}
				catch(Exception ee)
				{
					Console.WriteLine(DateTime.Now.ToLongTimeString()+" GTcpConnectionClosed error writing to console : "+e.HostInformation+"\r\n"+ee.Message+" - "+ee.StackTrace);
				}
			}
			else if (e.EventType==GenuineEventType.ConnectionReestablishing)
			{
				try
				{
					// Forwarded for any host, not only the agent.
					if (reestablishing!=null)
						reestablishing();
				}
				catch(Exception ee)
				{
					Console.WriteLine(DateTime.Now.ToLongTimeString()+" GeneralConnectionReestablishing error writing to console : "+e.HostInformation);
				}
			}
			else if ((e.EventType==GenuineEventType.ConnectionAborting 	|| e.EventType==GenuineEventType.ConnectingFailed) && (restartAndConnectThread == null || !restartAndConnectThread.IsAlive)) 
			{
				// Aborting and failed connections reconnect, regardless of reconnectAutomatically
				// and of which host the event came from, unless the restart loop is already retrying.
				firstConnectionTry = true;
				this.connectToFarmAgent();
			}
		}

		#endregion
	}
}
