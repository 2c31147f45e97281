/*
 * Keeps a list of peer farm agents, loaded from and saved to remoteIps.ini, and reaches each
 * through a Genuine Channels broadcast Dispatcher. The lazily created singleton starts two timers
 * on first use. Every 40 seconds useChangedList first detaches peers queued for removal, then
 * attaches any listed peer not yet in the dispatcher. Every 15 seconds the local entries of the
 * node table are broadcast to all peers. persistRemoteFarmAgentList only rewrites the file, queues
 * dropped IPs and swaps the list, leaving the connect and detach work to the next timer tick.
 */
using System;
using System.Collections;
using System.IO;
using System.Timers;
using FarmAgentInterface;
using FarmAgent;
using Belikov.GenuineChannels.GenuineTcp;
using Belikov.GenuineChannels;
using Belikov.GenuineChannels.BroadcastEngine;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

namespace FarmAgentEngine
{

	public class RemoteFarmAgentHandler
	{
		static RemoteFarmAgentHandler instance;
		Dispatcher			dispatcher=new Dispatcher(typeof(IRemoteFarmAgent));
		RemoteFarmAgent		remoteFarmAgentCallback=new RemoteFarmAgent();
		ArrayList			remoteFarmAgents=new ArrayList();
		/// <summary>
		/// Intervals are in milliseconds: 40 seconds between connection checks and 15 seconds
		/// between node-list broadcasts.
		/// </summary>
		Timer				checkConnectionsTimer=new Timer(40000);
		Timer				sendNodesListTimer=new Timer(15000);
		ArrayList			toBeRemoved=new ArrayList();
		char				fileSpacer='#';
		/// <summary>
		/// Set once a client channel is registered; a failed registration leaves it false so the
		/// next tick retries.
		/// </summary>
		bool				clientChannelCreated=false;

		private RemoteFarmAgentHandler()
		{	
		}

		public void initialize()
		{
			loadRemoteIps();

			dispatcher.BroadcastCallFinishedHandler = new BroadcastCallFinishedHandler( dispatcher.AsyncEventStub );
			dispatcher.BroadcastReceiverHasBeenExcluded += new BroadcastReceiverHasBeenExcludedEventHandler(dispatcher_BroadcastReceiverHasBeenExcluded);

			// Broadcasts return without waiting, and a peer that fails two calls in a row is
			// dropped from the dispatcher, raising the excluded event.
			dispatcher.CallIsAsync = true;
			dispatcher.MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically = 2;

			checkConnectionsTimer.Enabled=true;
			checkConnectionsTimer.Elapsed+=new ElapsedEventHandler(checkConnectionsTimer_Elapsed);

			sendNodesListTimer.Enabled=true;
			sendNodesListTimer.Elapsed+=new ElapsedEventHandler(sendNodesListTimer_Elapsed);
		}

		/// <summary>
		/// The first read creates the instance and runs initialize, so the IP file is loaded and
		/// the timers start on first use.
		/// </summary>
		public static RemoteFarmAgentHandler Instance
		{
			get
			{
				if (instance==null)
				{
					instance=new RemoteFarmAgentHandler();
					instance.initialize();
				}

				return instance;
			}
		}

		public ArrayList RemoteFarmAgents
		{
			get{ return remoteFarmAgents; }
		}

		public void addToDispatcher(IRemoteFarmAgent iRemoteFarmAgent)
		{
			dispatcher.Add((MarshalByRefObject)iRemoteFarmAgent);
		}

		public void removeFromDispatcher(IRemoteFarmAgent iRemoteFarmAgent)
		{
			dispatcher.Remove((MarshalByRefObject)iRemoteFarmAgent).ToString();
		}

		public void useChangedList()
		{	
			try
			{
				// Removals run before additions, so an IP removed and then re-listed before this
				// tick is detached and reattached in the same pass.
				lock(toBeRemoved)
				{
					foreach (string ip in toBeRemoved)
					{
						try
						{
							// Queued entries are raw IPs, so they are turned into the same URL
							// form used when adding them in order to find the receiver.
							ReceiverInfo rInfo=dispatcher.GetReceiverInfo( convertToValidUrl(ip) );
							if(rInfo!=null && rInfo.MbrObject!=null)
							{
								((IRemoteFarmAgent)rInfo.MbrObject).detach();
								dispatcher.Remove(rInfo.MbrObject);
							}
						}
						catch(Exception){}
					}
					// A peer that can't be reached or detached is skipped, and the queue is still
					// cleared, so it is not retried.
					toBeRemoved.Clear();
				}


				//check for changes to list of remote ips
				if(remoteFarmAgents.Count>0)
				{
					if(!clientChannelCreated)
						createFarmAgentClientChannel();

					ArrayList addList=new ArrayList();
					foreach (RemoteFarmAgentInfo info in remoteFarmAgents)
					{
						// A peer counts as connected when the dispatcher already holds a receiver
						// for its URL; only the rest are contacted.
						if(dispatcher.GetReceiverInfo( convertToValidUrl(info.Ip) )==null)
							addList.Add(convertToValidUrl(info.Ip));
					}

					foreach (string ip in addList)
					{
						try
						{
							// Gets a proxy, registers this agent's callback object with the peer,
							// then adds it to the broadcast group; any failure skips that peer
							// until the next tick.
							IRemoteFarmAgent iRemoteFarmAgent=(IRemoteFarmAgent)Activator.GetObject(typeof(IRemoteFarmAgent) , ip);
							iRemoteFarmAgent.attach(remoteFarmAgentCallback);
							GenuineUtility.FetchDotNetUriFromMbr((MarshalByRefObject)iRemoteFarmAgent);

							dispatcher.Add((MarshalByRefObject)iRemoteFarmAgent);
						}
						catch (Exception e)
						{
							string ss=e.Message;
						}
					}
				}
				
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message+" - "+ex.StackTrace);
			}
		}

		string convertToValidUrl(string s)
		{
			if(s.IndexOf(':')==-1)
				s+=":10000";

			return "gtcp://"+s+"/RemoteFarmAgentTCP";
		}

		void createFarmAgentClientChannel()
		{
			try
			{
				Hashtable htProps = new Hashtable();
				htProps["name"] = "GTCPFarmAgentToFarmAgent";	// we must name the channel to be able to make IP-switching
				htProps["priority"] = 100.ToString();
				htProps["Compression"] = "false";
				htProps["MaxQueuedItems"] = 150.ToString();
				htProps["NoSizeChecking"] = "true";

				GenuineTcpChannel gtcp = new GenuineTcpChannel(htProps, null, null);
				ChannelServices.RegisterChannel(gtcp);

				clientChannelCreated=true;
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message+"\r\n"+ex.StackTrace);
			}
		}

		/// <summary>
		/// Calling through the dispatcher's transparent proxy broadcasts updatedPdbList to every
		/// current receiver.
		/// </summary>
		public void sendUpdatedNodeList(Hashtable nodeList)
		{
			((IRemoteFarmAgent) dispatcher.TransparentProxy).updatedPdbList(nodeList);
		}

		public void loadRemoteIps()
		{
			try
			{
				string filename=Environment.CurrentDirectory+"\\remoteIps.ini";
				StreamReader sr=new FileInfo(filename).OpenText();
				string input=sr.ReadToEnd();
				// Entries are separated by '#' and empty pieces are skipped, so a file holding
				// "a#b#" yields two entries. A missing or unreadable file leaves the list empty.
				string[] arr=input.Split(fileSpacer);
				foreach ( string s in arr)
				{
					if(s.Length>0)
						remoteFarmAgents.Add(new RemoteFarmAgentInfo(s ));
				}
				sr.Close();
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// The file is overwritten first, then IPs in the old list but not the new one are queued
		/// for removal. For example, old {A,B} and new {B,C} queue A, and C is connected by the
		/// next useChangedList.
		/// </summary>
		public void persistRemoteFarmAgentList(ArrayList list)
		{
			try
			{
				string filename=Environment.CurrentDirectory+"\\remoteIps.ini";

				StreamWriter sw=new FileInfo(filename).CreateText();
				foreach (RemoteFarmAgentInfo info in list)
				{
					sw.Write(info.Ip+(fileSpacer));
				}
				sw.Close();

				
				Hashtable oldIpList=new Hashtable();
				//save baclup of current list
				foreach (RemoteFarmAgentInfo info in remoteFarmAgents)
				{
					oldIpList[info.Ip]=1;			
				}
				//setup extra list
				foreach (RemoteFarmAgentInfo info in list)
				{
					oldIpList.Remove(info.Ip);					
				}
				//keep extra in separate list
				lock(toBeRemoved)
				{
					foreach (string ip in oldIpList.Keys)
					{
						toBeRemoved.Add(ip);	
					}
				}
				//update list 
				remoteFarmAgents=(ArrayList)list.Clone();

			}
			catch(Exception ex)
			{string s=ex.Message;}
		}


		private void dispatcher_BroadcastReceiverHasBeenExcluded(MarshalByRefObject marshalByRefObject, ReceiverInfo receiverInfo)
		{
			Console.WriteLine("Uri excluded from dispatcher: "+GenuineUtility.FetchDotNetUriFromMbr(marshalByRefObject));
		}

		private void checkConnectionsTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			useChangedList();
		}

		private void sendNodesListTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				// The node table is copied and non-local nodes are dropped from the copy, so only
				// nodes local to this agent are broadcast and the shared table is left untouched.
				Hashtable listToSend=(Hashtable)FarmAgentObjectHolder.Instance.NodeList.Clone();
				ArrayList keysToBeRemoved=new ArrayList();
				foreach (DictionaryEntry de in listToSend)
				{
					if( ((PDBServer)de.Value).LocalPdb==false)
						keysToBeRemoved.Add(de.Key);
				}
				foreach (string key in keysToBeRemoved)
				{
					listToSend.Remove(key);
				}
			
				Instance.sendUpdatedNodeList(listToSend);
			}
			catch (Exception ex)
			{
				string ss=ex.Message;
			}	
		}
	}
}
