using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels.Tcp;
using System.Configuration;
using Belikov.GenuineChannels;
using Belikov.GenuineChannels.TransportContext;
using Belikov.GenuineChannels.GenuineTcp;
using Belikov.GenuineChannels.GenuineUdp;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using Belikov.GenuineChannels.BroadcastEngine;
using FarmAgentInterface;
using FarmAgent;

namespace FarmAgentEngine
{
	/// <summary>
	/// Summary description for FarmAgentObjectHolder. This class is a singleton,
	/// and holds all functionality for the FarmAgent, received here via RemoteFarmAgent.
	/// </summary>
	public class FarmAgentObjectHolder
	{
		/// <summary>
		/// Signature of the in-process event raised before the GUI callbacks are sent the filtered
		/// PDB table.
		/// </summary>
		public delegate void ConnectedPDBsChanged();

		/// <summary>
		/// Set by the Instance getter before init runs, so any call to Instance made during init
		/// gets this same object back instead of building a second one.
		/// </summary>
		private static FarmAgentObjectHolder instance = null;
		/// <summary>
		/// Milliseconds an entry may stay in nodeList after being marked disconnected.
		/// sendCurrentRegistered removes it once the gap exceeds this, for example disconnected at
		/// tick 1,000,000 and checked at 1,044,001.
		/// </summary>
		private const int TIME_DISCONNECTED_TO_LIVE = 44000;
		/// <summary>
		/// Milliseconds a connected entry that is not in localPdbs may go without a multicast
		/// update before sendCurrentRegistered marks it disconnected.
		/// </summary>
		private const int TIME_NOT_RECEIVED_TO_LIVE = 45000;
		/// <summary>
		/// Pause in milliseconds between the periodic multicasts made by intervalMultiSenderThread.
		/// </summary>
		private const int SEND_INTERVAL = 10000;

		// FarmAgents on the network
		ArrayList localIPs = new ArrayList(); // these are VM ips, if the FarmAgent is running inside a VM.
		/// <summary>
		/// Address written into every local PDB before it is multicast. It stays empty until
		/// findPrimaryIp succeeds with at least one address.
		/// </summary>
		string primaryIp = "";

		/// <summary>
		/// Every known PDB, local and remote, keyed by PDBServer.Key. Methods that enumerate or
		/// change it take a lock on this table first.
		/// </summary>
		private Hashtable nodeList = new Hashtable();

		// Local PDBs can be fetched using this instead of going via nodeList.
		private Hashtable localPdbs = new Hashtable();

		/// <summary>
		/// Multicast dispatcher built by createSender. It stays null if that setup throws, and
		/// callers retry createSender when they find it null.
		/// </summary>
		private Dispatcher dispatcher;	

		// List the pdbs on the same farm but on other hosts.
		private Hashtable remoteNodesList = new Hashtable();

		// Store callback information, the map.
		private static Hashtable clientSessions = new Hashtable();

		// GUI callback on PDB changes.
		private Hashtable localCallbacks = new Hashtable();

		// Our interface to the Filter GUI.
		Dispatcher guiDispatcher = new Dispatcher(typeof(IFarmAgentPdbListCallback));
		/// <summary>
		/// Transparent proxy over guiDispatcher. A call on it is delivered asynchronously to every
		/// receiver added through addGuiCallback.
		/// </summary>
		IFarmAgentPdbListCallback guiCallback;

		/// <summary>
		/// Raised by callConnectedPDBsChanged before the GUI proxy is called.
		/// </summary>
		public event ConnectedPDBsChanged connectedPDBsChanged;

		/// <summary>
		/// Private so that the only way to get the object is the Instance getter, which also runs
		/// init.
		/// </summary>
		private FarmAgentObjectHolder() {
		}

		/// <summary>
		/// Completion handler for the asynchronous broadcast calls of both dispatchers. The results
		/// are not examined.
		/// </summary>
		public void BroadcastCallFinishedHandler(Dispatcher dispatcher, 
			IMessage message, ResultCollector resultCollector)
		{
		}

		/// <summary>
		/// Replaces localIPs with the text form of every address that DNS returns for this
		/// machine's host name. synchronizeNodeList uses these addresses to recognise its own
		/// multicasts.
		/// </summary>
		public void findLocalIps() {
			ArrayList IpList = new ArrayList();

			IPHostEntry localIpHost = Dns.GetHostByName(Dns.GetHostName());
			foreach (IPAddress address in localIpHost.AddressList) {
				IpList.Add(address + "");
			}

			this.localIPs = IpList;
			return;
		}

		/// <summary>
		/// Takes the second DNS address when there is more than one, otherwise the first. If there
		/// are no addresses or the lookup throws, the previous primaryIp is kept.
		/// </summary>
		public void findPrimaryIp() {
			try {
				IPHostEntry localIpHost = Dns.GetHostByName(Dns.GetHostName());
				if (localIpHost.AddressList.Length > 0) {
					if (localIpHost.AddressList.Length > 1) {
						this.primaryIp = localIpHost.AddressList[1] + "";
					} else {
						this.primaryIp = localIpHost.AddressList[0] + "";
					}
				}
			} catch (Exception) {
			}
		}

		public string PrimaryIp {
			get { return this.primaryIp; }
		}

		// Microsoft's environment.TickCount resets after just under 25 days, which really throws the FarmAgent for a loop.
		int lastTickCount = 0;
		int tickCountsRolloverCount = 0;
		/// <summary>
		/// Extends the 32-bit Environment.TickCount to a long by counting wraps. A drop below the
		/// last value read counts as one wrap, and 2^32 is added for each. For example, last
		/// 2147483640 and current -2147483640 give -2147483640 + 4294967296 = 2147483656, so the
		/// value keeps rising. A wrap is only noticed if the property is read more than once per
		/// wrap period, which the ten-second sender thread ensures.
		/// </summary>
		public long TotalTickCountWithRollover {
			get {
				int currentTickCounts = Environment.TickCount;
				if (currentTickCounts < this.lastTickCount) {
					this.tickCountsRolloverCount++;
				}
				this.lastTickCount = currentTickCounts;

				return currentTickCounts + (0x100000000L * this.tickCountsRolloverCount);
			}
		}

		/// <summary>
		/// One-time network setup, run from the Instance getter. The receiver is registered before
		/// the sender, and the sender thread starts only after the sender dispatcher exists.
		/// </summary>
		private void init() {
			ConfigurationSettings.GetConfig("DNS");
			this.findLocalIps();
			this.findPrimaryIp();

			// MULTICAST REALM
			Hashtable props = new Hashtable();
			FarmAgentMulticast multiCaster;
			GenuineUdpChannel receiver = null;
			try {
				multiCaster = new FarmAgentMulticast();

				props["name"] = "BroadcastFetcher";
				props["Compression"] = "false";
				props["Address"] = "gudp://0.0.0.0:11000";
				props["JoinTo"] = "227.37.37.37";
				props["UdpAddress"] = "gudp://0.0.0.0:11000";
				props["UdpJoinTo"] = "227.37.37.37";
				receiver = new GenuineUdpChannel(props, null, null);
				ChannelServices.RegisterChannel(receiver);
				RemotingServices.Marshal(multiCaster, "FarmAgent.rem");
				// The sender in createSender targets this same court name, so multicasts from any
				// agent, this one included, reach the FarmAgentMulticast marshalled above.
				CourtCollection.Attach("FarmAgentCourt250b-pcName", multiCaster, null);
			} catch (Exception e) {
				Console.WriteLine("Error registering the multicast receiver: " + e.Message + " - " + e.StackTrace);
			}

			// Register for events when things connect to/ disconnect from this FarmAgent.
			GenuineGlobalEventProvider.GenuineChannelsGlobalEvent += 
			 	new GenuineChannelsGlobalEventHandler(GenuineGlobalEventProvider_GenuineChannelsGlobalEvent);
			// REMOTE REALM
			props = new Hashtable();		
			props["name"]			 = "PDBServerWatcher";
			props["priority"]	   = "100";
			props["port"]		  = "10000";
			props["PingTimeOut"]	   = "15000";
			props["ConnectTimeOut"]	= "35000";
			props["TimeoutToRememberClient"] = "35000";
			
			// The TCP channel listens on port 10000 and exposes FarmAgent and RemoteFarmAgent as
			// singletons. Unlike the multicast setup, a failure here is not caught, so it
			// propagates out of the Instance getter.
			BinaryServerFormatterSinkProvider setProvider = 
				(BinaryServerFormatterSinkProvider) GenuineUtility.GetDefaultServerSinkChain();
			GenuineTcpChannel channelrcvr = new GenuineTcpChannel(props, null, setProvider);
			ChannelServices.RegisterChannel(channelrcvr);
			WellKnownServiceTypeEntry objEntry = new WellKnownServiceTypeEntry(typeof(FarmAgent), "FarmAgentTCP", WellKnownObjectMode.Singleton);
			RemotingConfiguration.RegisterWellKnownServiceType(objEntry);
			objEntry = new WellKnownServiceTypeEntry(typeof(RemoteFarmAgent), "RemoteFarmAgentTCP", WellKnownObjectMode.Singleton);
			RemotingConfiguration.RegisterWellKnownServiceType(objEntry);
			
			// MULTICAST SENDER

			createSender();

			/************************************************/
			guiDispatcher.BroadcastCallFinishedHandler = new BroadcastCallFinishedHandler(this.BroadcastCallFinishedHandler);
			// Asynchronous calls keep a slow or unreachable GUI from blocking the caller.
			guiDispatcher.CallIsAsync = true;
			guiCallback = (IFarmAgentPdbListCallback) guiDispatcher.TransparentProxy;

			// A background thread does not keep the process alive on shutdown.
			Thread senderThread = new Thread(new ThreadStart(intervalMultiSenderThread));
			senderThread.IsBackground = true;
			senderThread.Start();

			// Our remote FarmAgent starts its own communication whenever it is instantiated.
			// Just wake it up here.
			RemoteFarmAgentHandler RFAH = RemoteFarmAgentHandler.Instance;
			/************************************************/
		}

		/// <summary>
		/// Registers a GUI receiver. From then on it gets every updatedPdbList sent through
		/// guiCallback.
		/// </summary>
		public void addGuiCallback(IFarmAgentPdbListCallback guiCallback) {
			this.guiDispatcher.Add((MarshalByRefObject) guiCallback);
		}

		/// <summary>
		/// Fires the local event, then sends the GUI a shallow copy of nodeList with ghost entries
		/// removed. Ghosts are dropped from the copy so that the shared table keeps them. Any
		/// exception, including one from the GUI proxy, is swallowed.
		/// </summary>
		public void callConnectedPDBsChanged() {
			if (this.connectedPDBsChanged != null) {
				this.connectedPDBsChanged();
			}
			try {
				Hashtable callbackMap = (Hashtable)this.nodeList.Clone();
				ArrayList keysToBeDeleted = new ArrayList();
				foreach (DictionaryEntry entry in callbackMap) {
					if ((((PDBServer)entry.Value)).Ghost) {
						keysToBeDeleted.Add(entry.Key);
					}
				}
				foreach (String key in keysToBeDeleted) {
					callbackMap.Remove(key);
				}
				guiCallback.updatedPdbList(callbackMap);
				
			} catch(Exception e) {
				String msg = e.Message;
			}
		}

		public static FarmAgentObjectHolder Instance {
			get {
				if(FarmAgentObjectHolder.instance == null) {
					FarmAgentObjectHolder.instance = new FarmAgentObjectHolder();
					FarmAgentObjectHolder.instance.init();
				}
				return FarmAgentObjectHolder.instance;
			}
		}

		/// <summary>
		/// Registers a PDB that connected to this agent under its Key in both localPdbs and
		/// nodeList. The callback stored in the current caller's session, if any, is kept for that
		/// key. The connection time is stamped, the update is multicast and the GUI is notified.
		/// </summary>
		public void connectedPdb(PDBServer pdb) {
			lock (localPdbs) {
				this.localPdbs[pdb.Key] = pdb;
			}
			lock (nodeList) {
				this.nodeList[pdb.Key] = pdb;
			}
			IDictionary session = FetchClientSession(null);
			if(session["Callback"] != null) {
				localCallbacks[pdb.Key] = session["Callback"];
			}
			pdb.ConnectedAtTime = TotalTickCountWithRollover;
			sendCurrentRegistered();
			callConnectedPDBsChanged();
		}

		/// <summary>
		/// Keeps the entry but flags it and stamps the time. sendCurrentRegistered removes it once
		/// TIME_DISCONNECTED_TO_LIVE has passed.
		/// </summary>
		public void disconnectedFromPdb(PDBServer pdb) {
			pdb.Disconnected = true;
			pdb.DisconnectedAtTime = TotalTickCountWithRollover;
			sendCurrentRegistered();
			callConnectedPDBsChanged();
		}

		public Hashtable NodeList {
			get {
				return this.nodeList;
			}	
		}

		public Hashtable LocalPdbs {
			get {
				return this.localPdbs;
			}	
		}

		/// <summary>
		/// Returns the session map for a remote URI, defaulting to the URI of the remote caller on
		/// the current thread. A synchronized map holding a "Connected" timestamp is created on
		/// first use, and later calls with the same URI return that same map.
		/// </summary>
		public static IDictionary FetchClientSession(string clientUri = null) {
			lock(clientSessions) {
				if (clientUri == null) {
					clientUri = GenuineUtility.FetchCurrentRemoteUri();
				}
				if(! FarmAgentObjectHolder.clientSessions.ContainsKey(clientUri)) {
					IDictionary entry = Hashtable.Synchronized(new Hashtable());
					entry["Connected"] = DateTime.Now;
					clientSessions[clientUri] = entry;
				}
				return FarmAgentObjectHolder.clientSessions[clientUri] as IDictionary;
			}
		}

		/// <summary>
		/// Runs forever. An exception in one round is logged so that the next round still happens
		/// ten seconds later.
		/// </summary>
		private void intervalMultiSenderThread() {
			while (true) {
				try {
					Thread.Sleep(SEND_INTERVAL);
					this.sendCurrentRegistered();
				} catch (Exception e) {
					Console.WriteLine("Error sending current registered: " + e.Message + " - " + e.StackTrace);
				}
			}
		}

		/// <summary>
		/// Each of the three setup steps has its own try, so a failure in one does not skip the
		/// others. Port 0 lets the system choose the local sending port.
		/// </summary>
		private void createSender() {
			// MULTICAST SENDER
			// Register the channel so that remoting knows about it.
			try {
				Hashtable props = new Hashtable();
				props["name"] = "BroadcastSender1";
				props["Compression"] = "false";
				props["Address"] = "gudp://0.0.0.0:0";
				props["MulticastTo"] = "gbudp://227.37.37.37:11000";
				props["UdpAddress"] = "gudp://0.0.0.0:0";
				props["UdpMulticastTo"] = "gbudp://227.37.37.37:11000";
				GenuineUdpChannel channelSender = new GenuineUdpChannel(props, null, null);
				ChannelServices.RegisterChannel(channelSender);
			} catch (Exception e) {
				String ss = e.StackTrace;
			}

			try {
				WellKnownServiceTypeEntry objEntry = new WellKnownServiceTypeEntry(typeof(IFarmAgentMulticast), "FarmAgent.rem", WellKnownObjectMode.Singleton);
				RemotingConfiguration.RegisterWellKnownServiceType( objEntry );
			} catch (Exception e) {
				String ss = e.StackTrace;
			}

			// Retain the dispatcher firmly.
			try {
				IBroadcastSenderProvider provider = ChannelServices.GetChannel("BroadcastSender1") as IBroadcastSenderProvider;
				Dispatcher opt = new Dispatcher(typeof(IFarmAgentMulticast));
				opt.BroadcastCallFinishedHandler = new BroadcastCallFinishedHandler(this.BroadcastCallFinishedHandler);
				opt.CallIsAsync = true;
				opt.Add(provider.GetBroadcastSender("FarmAgentCourt250b-pcName"));
				opt.MaximumNumberOfConsecutiveFailsToEnableSimulationMode = 0;
				opt.MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically = 0;
				this.dispatcher = opt;
			} catch (Exception e) {
				String ss = e.StackTrace;
			}
		}
		
		/// <summary>
		/// Marks every still-connected local PDB as disconnected at the current tick. A multicast
		/// is sent only if at least one entry changed.
		/// </summary>
		public void disconnectAllLocalPDBs() {
			bool changed = false;
			lock (localPdbs) {
				foreach (PDBServer pdb in this.localPdbs.Values) {
					if (!pdb.Disconnected) {
						pdb.Disconnected = true;
						pdb.DisconnectedAtTime = TotalTickCountWithRollover;
						changed = true;
					}
				}
			}
			if (changed) {
				sendCurrentRegistered();
			}
		}

		/*
		 * Sends out the local PDBs + FauxPDBs.
		 *	Means that the FarmAgent can see both local and lan-based
		 *	PDBs.
		 */
		public void sendCurrentRegistered() {
			// The same routine serves both the periodic timer and event-driven updates. It
			// refreshes local entries, ages out stale ones, then multicasts.
			Console.WriteLine("In sendCurrentRegistered()");
			this.findPrimaryIp();

			try {
				bool changed = false;
				lock (localPdbs) {
					foreach (PDBServer localPDB in localPdbs.Values) {
						// Local PDBs are always advertised with this machine's current primary
						// address, and TimeConnected is recomputed on each send so that receivers
						// can compare connection ages.
						if (localPDB.Ip != primaryIp) {
							localPDB.Ip = primaryIp;
							changed = true;
						}
						localPDB.TimeConnected = TotalTickCountWithRollover - localPDB.ConnectedAtTime;
					}
				}

				long now = TotalTickCountWithRollover;
				ArrayList keysToBeDeleted = new ArrayList();
				// Keys are collected during the loop and removed afterwards, because a Hashtable
				// enumerator fails if the table is changed while it is enumerated.
				lock (nodeList) {
					foreach (PDBServer remotePDB in nodeList.Values) {
						Console.WriteLine((now - remotePDB.DisconnectedAtTime) + "");

						if (remotePDB.Disconnected && (now - remotePDB.DisconnectedAtTime) > TIME_DISCONNECTED_TO_LIVE) { // 44 seconds
							keysToBeDeleted.Add(remotePDB.Key);
							Console.WriteLine("to be deleted: " + remotePDB.Ip + ":" + remotePDB.Port);
							changed = true;
						}
						// Entries in localPdbs are exempt, because their freshness comes from the
						// TCP connection rather than from multicasts.
						if (! remotePDB.Disconnected && ! localPdbs.ContainsKey(remotePDB.Key) && (now - remotePDB.RecievedAtTime) > TIME_NOT_RECEIVED_TO_LIVE) { // 45 seconds
							remotePDB.Disconnected = true;
							remotePDB.DisconnectedAtTime = now;
							changed = true;
							Console.WriteLine("Not hear from FarmAgent with: " + remotePDB.Ip + ":" + remotePDB.Port);
						}
					}

					// A removed entry is dropped from all three tables, so a stale callback cannot
					// be used later for that key.
					foreach(string key in keysToBeDeleted) {
						this.nodeList.Remove(key);
						lock (localPdbs) this.localPdbs.Remove(key);
						this.localCallbacks.Remove(key);
					}
				}

				if (keysToBeDeleted.Count > 0 || changed) {
					callConnectedPDBsChanged();
				}
			} catch (Exception e) {
				String ss = e.StackTrace;
			}

			try {
				if (this.dispatcher == null) {
					this.createSender();
				}

				object[] Receivers = new object[0];
				dispatcher.GetListOfReceivers(out Receivers, null, null);
				Console.WriteLine("Recievers: " + Receivers.Length);

				IFarmAgentMulticast inv = (IFarmAgentMulticast) dispatcher.TransparentProxy;

				// The local table is always sent. The list last received through
				// setUpdatedRemoteNodes is re-sent only when it is not empty.
				inv.synchronizeNodeList(this.localPdbs);
				if (this.remoteNodesList.Count > 0) {
					inv.synchronizeNodeList(this.remoteNodesList);
				}
			} catch (Exception e) {
				Console.WriteLine(e.ToString());
			}
		}

		// We should not loop back our own messages.
		public void synchronizeNodeList(Hashtable nodeList) {
			// The address list is refreshed first so that a newly added interface is recognised as
			// this machine.
			findLocalIps();
			bool isComeFromMyself = false;
			string host = GenuineUtility.CurrentRemoteHost.PhysicalAddress.ToString();

			foreach(string ip in this.localIPs) {
				if (host == ip || host.StartsWith(ip + ":")) {
					isComeFromMyself = true;
					break;
				}
			}

			// We don't want to update the nodelist with messages that we ourselves broadcast.
			if (!isComeFromMyself) {
				bool changed = false;
				// Local PDBs are indexed by Id, so that a remote entry with the same Id can be
				// recognised as the same PDB connected elsewhere.
				Hashtable localGhostedPdbs = new Hashtable();
				lock (localPdbs) {
					foreach (PDBServer pdb in localPdbs.Values) {
						localGhostedPdbs[pdb.Id] = pdb;
					}
				}
				lock (this.nodeList) {
					long now = TotalTickCountWithRollover;
					// Here nodeList is the received parameter, which hides the field. The field is
					// reached only through this.nodeList.
					IDictionaryEnumerator nodeListEnum = nodeList.GetEnumerator();
					while (nodeListEnum.MoveNext()) {
						DictionaryEntry entry = (DictionaryEntry) nodeListEnum.Current;
						PDBServer remotePDB = (PDBServer) entry.Value;

						if (this.nodeList.ContainsKey(entry.Key)) { // The list received contains a key we already have saved.
							// Here we decide if the PDB on another computer is a ghost PDB (since he
							// has been reported as a new one).
						    if(remotePDB.ServerType == SERVER_TYPE.PDB &&
								!remotePDB.Disconnected &&
								!remotePDB.Ghost && 
								localGhostedPdbs.ContainsKey(remotePDB.Id) &&
								!((PDBServer) localGhostedPdbs[remotePDB.Id]).Disconnected
								) {

								// Of two connected copies of the same PDB Id, the one connected
								// more recently becomes the ghost. For example, a local copy
								// connected 10,000 ms ago against a remote TimeConnected of 60,000
								// ghosts the local copy and sends its callback setToGhost once. In
								// the opposite case the received entry is flagged, and that flag
								// is copied into nodeList just below.
								if (now - 
									((PDBServer) localGhostedPdbs[remotePDB.Id]).ConnectedAtTime < remotePDB.TimeConnected) {
									// Ghost REAL FarmAgent.
									if (localCallbacks[((PDBServer) localGhostedPdbs[remotePDB.Id]).Key] != null && !((PDBServer) localGhostedPdbs[remotePDB.Id]).Ghost) {
										PdbCallerThread callerThread = new PdbCallerThread(null, (IFarmAgentPdbListCallback) localCallbacks[((PDBServer) localGhostedPdbs[remotePDB.Id]).Key], CALLBACK_TYPE.SET_TO_GHOST);
										new Thread(new ThreadStart(callerThread.send)).Start();
									}
									((PDBServer) localGhostedPdbs[remotePDB.Id]).Ghost = true;
								} else {
									remotePDB.Ghost = true;
								}
							}


							// Update the remote/remote's lastReceived time. 
							PDBServer nodeEntry = (PDBServer) this.nodeList[entry.Key];
							// Any message that names the entry counts as proof of life for the
							// staleness check in sendCurrentRegistered.
							nodeEntry.RecievedAtTime = now;
							
							if (!nodeEntry.Disconnected && remotePDB.Disconnected) {
								nodeEntry.Disconnected = true;
								nodeEntry.DisconnectedAtTime = now;
								changed = true;
							} else if (nodeEntry.Disconnected && !remotePDB.Disconnected) {
								nodeEntry.Disconnected = false;
								changed = true;
							} 
							// Each field copy below is skipped for keys in localPdbs, so that
							// remote reports never overwrite this agent's own PDBs.
							if (remotePDB.Id != nodeEntry.Id && localPdbs[remotePDB.Key] == null) { // don't override entries of local PDBs
								nodeEntry.Id = remotePDB.Id;
								changed = true;
							}
							if (remotePDB.FarmName != nodeEntry.FarmName && localPdbs[remotePDB.Key] == null) {
								nodeEntry.FarmName = remotePDB.FarmName;
								changed = true;
							}
							if (remotePDB.Ghost != nodeEntry.Ghost && localPdbs[remotePDB.Key] == null) {
								nodeEntry.Ghost = remotePDB.Ghost;
								changed = true;
							}
							if (remotePDB.AlarmStatus != nodeEntry.AlarmStatus && localPdbs[remotePDB.Key] == null) {
								nodeEntry.AlarmStatus = remotePDB.AlarmStatus;
								changed = true;
							}
							if (remotePDB.Ip != nodeEntry.Ip && localPdbs[remotePDB.Key] == null) {
								nodeEntry.Ip = remotePDB.Ip;
								changed = true;
							}
							if (remotePDB.FarmId != nodeEntry.FarmId && localPdbs[remotePDB.Key] == null) {
								nodeEntry.FarmId = remotePDB.FarmId;
								changed = true;
							}
							if (remotePDB.PcName != nodeEntry.PcName && localPdbs[remotePDB.Key] == null) {
								nodeEntry.PcName = remotePDB.PcName;
								changed = true;
							}
						}

						// Just roll with the new entry
						else {
							// Disconnected entries are not added as new ones. An entry whose Ip is
							// one of this machine's addresses is not stored either, though the GUI
							// is still notified.
							if (!remotePDB.Disconnected) {
								bool sourceHostComesFromSelf = false;
								foreach(string ip in this.localIPs) {
									if (remotePDB.Ip == ip) {
										sourceHostComesFromSelf = true;
										break;
									}
								}
								if (!sourceHostComesFromSelf) {
									remotePDB.RecievedAtTime = now;
									this.nodeList[entry.Key] = remotePDB;
								}
								changed = true;
							}
						}

					}
				}
				if (changed) {
					callConnectedPDBsChanged();
				}
			}
		}

		/// <summary>
		/// Merges the received list first, then keeps it so that sendCurrentRegistered
		/// re-multicasts it on each round.
		/// </summary>
		public void setUpdatedRemoteNodes(Hashtable remoteNodes) {
			this.synchronizeNodeList(remoteNodes);
			this.remoteNodesList = remoteNodes;
		}

		/// <summary>
		/// Multicasts the new farm name to every agent in the court, this one included. Each
		/// receiving agent applies it through setFarmNameToLocalPdbs.
		/// </summary>
		public void sendFarmNameToLanFarmAgents(string farmName, int farmId) {
			if (this.dispatcher == null) {
				this.createSender();
			}
			IFarmAgentMulticast inv = (IFarmAgentMulticast) dispatcher.TransparentProxy;
			inv.setFarmName(farmName, farmId);
		}
		/// <summary>
		/// Only local PDBs whose FarmId matches are renamed. Each one's callback runs on its own
		/// thread so that one slow PDB does not delay the others. Any exception is swallowed.
		/// </summary>
		public void setFarmNameToLocalPdbs(string farmName, int farmId) {
			try {
				ArrayList pdbsToEdit = new ArrayList();
				lock (this.nodeList) {
					foreach (PDBServer p in nodeList.Values) {
						if (localPdbs[p.Key] != null && p.FarmId == farmId) { // We only want to set our farm's stuff.
							pdbsToEdit.Add(p);
						}
					}
				}
				foreach (PDBServer p in pdbsToEdit) {
					if (localCallbacks[p.Key] != null) {
					PdbCallerThread item = new PdbCallerThread(farmName, (IFarmAgentPdbListCallback) localCallbacks[p.Key], CALLBACK_TYPE.SET_FARM_NAME);
					new Thread(new ThreadStart(item.send)).Start();
					}
					p.FarmName = farmName;
				}

				if (pdbsToEdit.Count > 0) {
					callConnectedPDBsChanged();
				}
			} catch (Exception) {
			}
		}

	 
		/* 
		 * Updated on local network connect/disconnects.
		 */
		private void GenuineGlobalEventProvider_GenuineChannelsGlobalEvent(object sender, GenuineEventArgs e) {
			// Maps channel events to PDB state. A connection is tied to a PDB through the
			// "PDBobject" entry of the session kept for its URI.
			Console.WriteLine(e.EventType + " - " + e.HostInformation);
			if (e.EventType == GenuineEventType.ConnectionEstablished) {
				IDictionary session = FetchClientSession(e.HostInformation.Uri);
				if (session["PDBobject"] != null) {
					this.connectedPdb((PDBServer) session["PDBobject"]);
				}
			} else if (e.EventType == GenuineEventType.ConnectionDropped) {
				lock (clientSessions) {
					IDictionary session = FetchClientSession(e.HostInformation.Uri);
					if (session["PDBobject"] != null) {
						this.disconnectedFromPdb((PDBServer) session["PDBobject"]);
					}
				}
			} else if (e.EventType == GenuineEventType.InconsistencyDetected) {
				// On a TCP inconsistency, persistent connections to that host are released before
				// its PDB is marked disconnected.
				if (e.HostInformation != null && e.HostInformation.Url != null) {
					if (e.HostInformation.Url.IndexOf("tcp") >= 0) {
						if (e.HostInformation.ITransportContext != null && e.HostInformation.ITransportContext.ConnectionManager != null) {
							e.HostInformation.ITransportContext.ConnectionManager.ReleaseConnections(e.HostInformation, Belikov.GenuineChannels.Connection.GenuineConnectionType.Persistent, new Exception());
						}
					}
				}
				if (e.HostInformation != null) {
					IDictionary session = FetchClientSession(e.HostInformation.Uri);
					if (session["PDBobject"] != null) {
						this.disconnectedFromPdb((PDBServer) session["PDBobject"]);
					}
				}
			} else if (e.EventType == GenuineEventType.ReceiversSetChanged || e.EventType == GenuineEventType.HostUnreacheable) {
				// The session is discarded here, so a later event for the same URI starts with a
				// fresh map that has no PDB attached. For HostUnreacheable, TCP connections are
				// also released.
				lock (clientSessions) {
					if (e.HostInformation != null && e.HostInformation.Uri != null) {
						lock (clientSessions) {
							IDictionary session = FetchClientSession(e.HostInformation.Uri);
							if (session["PDBobject"] != null && !((PDBServer) session["PDBobject"]).Disconnected) {
								this.disconnectedFromPdb((PDBServer) session["PDBobject"]);
							}
						}
						clientSessions.Remove(e.HostInformation.Uri);
					}
					if (e.EventType == GenuineEventType.HostUnreacheable && e.HostInformation != null && e.HostInformation.Url != null) {
						if (e.HostInformation.Url.IndexOf("tcp") >= 0) {
							if (e.HostInformation.ITransportContext != null && e.HostInformation.ITransportContext.ConnectionManager != null) {
								e.HostInformation.ITransportContext.ConnectionManager.ReleaseConnections(e.HostInformation, Belikov.GenuineChannels.Connection.GenuineConnectionType.Persistent, new Exception());
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Carries one callback call to run on a thread of its own.
		/// </summary>
		private class PdbCallerThread {
			private object val;
			private IFarmAgentPdbListCallback callback;
			private CALLBACK_TYPE callback_type;
	
			public PdbCallerThread(object val, IFarmAgentPdbListCallback callback, CALLBACK_TYPE callback_type) {
				this.val = val;
				this.callback = callback;
				this.callback_type = callback_type;
			}
	
			public void send() { // on seperate thread
				if (callback_type == CALLBACK_TYPE.SET_TO_GHOST) {
					this.callback.setToGhost();
				} if (callback_type == CALLBACK_TYPE.SET_FARM_NAME) {
					// The value is concatenated with "", which turns a null farm name into an
					// empty string.
					this.callback.setFarmName(this.val + "");
				}
			}
		}
	}

	/* 
	 * RemoteFarmAgent: Handles all PDB -> FarmAgent callbacks, mapping the GenuineSessions
	 *  to the callback itself so that the callback can be leveraged arbitrarily.
	 */
	public class RemoteFarmAgent : MarshalByRefObject, IRemoteFarmAgent {
		/// <summary>
		/// Exposed over TCP as the well-known singleton "RemoteFarmAgentTCP" and called by PDB
		/// servers.
		/// </summary>
		public RemoteFarmAgent() {
		}

		/// <summary>
		/// Keeps the caller's callback in its channel session for detach, and adds it to the
		/// handler's dispatcher. Failure to store it in the session is ignored, and the dispatcher
		/// add still happens.
		/// </summary>
		public void attach(IRemoteFarmAgent callback) {
			try {
				GenuineUtility.CurrentSession["Callback"] = callback;
			} catch (Exception e) {
				String message = e.Message;
			}
			RemoteFarmAgentHandler.Instance.addToDispatcher(callback);
		}

		/// <summary>
		/// Looks up the callback stored by attach and removes it from the dispatcher. Any failure,
		/// including a session with no callback, is ignored.
		/// </summary>
		public void detach() { // called on destruction of PDBServer
			try {
				IRemoteFarmAgent callback = (IRemoteFarmAgent) GenuineUtility.CurrentSession["Callback"];
				RemoteFarmAgentHandler.Instance.removeFromDispatcher(callback);
			} catch (Exception e) {
				String message = e.Message;
			}
		}

		/// <summary>
		/// Entries are flagged as not local before they are merged, so that received copies never
		/// pass as this agent's own PDBs.
		/// </summary>
		public void updatedPdbList(Hashtable nodeList) {
			foreach (PDBServer pdb in nodeList.Values) {
				pdb.LocalPdb = false; // just to be sure.
			}
			FarmAgentObjectHolder.Instance.setUpdatedRemoteNodes(nodeList);
		}
		
		/// <summary>
		/// A null lease keeps the remoted object alive for as long as the process runs.
		/// </summary>
		public override Object InitializeLifetimeService() {
			return null;
		}
		
	}

	public class RemoteFarmAgentInfo {
		string ip;

		public RemoteFarmAgentInfo() {
			this.ip = "0.0.0.0";
		}

		public RemoteFarmAgentInfo(string ip) {
			this.ip = ip;
		}

		public String Ip {
			get { return this.ip; }
			set { this.ip = value; }
		}

	   public override String ToString() {
		 return this.ip;
	   }
	}

	/// <summary>
	/// Marshalled as "FarmAgent.rem" and attached to the multicast court, so it receives every
	/// agent's broadcasts, its own included, and forwards them to the singleton.
	/// </summary>
	public class FarmAgentMulticast: MarshalByRefObject, IFarmAgentMulticast {
		public FarmAgentMulticast() {
		}

		public void synchronizeNodeList(Hashtable nodeList) {
			// Logs the sender's address, the same value the singleton compares against localIPs to
			// skip its own messages.
			Console.WriteLine(GenuineUtility.CurrentRemoteHost.PhysicalAddress.ToString());
			FarmAgentObjectHolder.Instance.synchronizeNodeList(nodeList);
		}

		public void setFarmName(string farmName, int farmId) {
			FarmAgentObjectHolder.Instance.setFarmNameToLocalPdbs(farmName, farmId);
		}
	}
}
