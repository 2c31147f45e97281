/*
 * Remote endpoint that database servers and GUI clients call through .NET Remoting to register
 * with the farm agent. Each connect call builds a PDBServer record, stores it in the client
 * session under "PDBobject" and passes it to FarmAgentObjectHolder.Instance. disconnect and
 * setAlarmStatus later read that same session entry, so they have nothing to act on before a
 * connect. GUI clients subscribe through a callback that is also kept in the session. Shared node
 * state lives in FarmAgentObjectHolder, and this class's own fields serve as lock targets.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using FarmAgentInterface;
using FarmAgent;
using System.Collections;
using Belikov.GenuineChannels;
using System.Net;

namespace FarmAgentEngine
{
	public class FarmAgent : MarshalByRefObject , IFarmAgent
	{
		ArrayList	nodeList=new ArrayList();
		object		syncObject=new object();


		public FarmAgent()
		{
		}

		#region IFarmAgent Members

		/// <summary>
		/// Reports the server registered by this client's earlier connect call as disconnected;
		/// without a prior connect the session entry is null and nothing happens.
		/// </summary>
		public void disconnect() 
		{
			object o=FarmAgentObjectHolder.FetchClientSession()["PDBobject"];

			if(o!=null)
			{
				FarmAgentObjectHolder.Instance.disconnectedFromPdb((PDBServer)o);
			}
		}

		/// <summary>
		/// Returns true when a fresh PDBServer with the given id is registered. Returns false when
		/// the host has no DNS addresses, or when another live local server already owns that id.
		/// </summary>
		public bool connect(object type, int port, int id, string farmName, bool hasSmsGateway, int farmId, string pcName)
		{
			//log
			LogToFile.Instance.logToFile("Connected: "+type.ToString()+", port: "+port+", id: "+id+", farmName: "+farmName+", SMS: "+hasSmsGateway + ", Pc name: "+pcName);


			// syncObject serialises whole connect calls, so two clients can't both scan the node
			// list and register the same id at once.
			lock(syncObject)
			{
				IPHostEntry	hostIPs=Dns.GetHostByName( Dns.GetHostName() );
				if(hostIPs.AddressList.Length>0)
				{
					string ip="";
					if(hostIPs.AddressList.Length>1)
						ip = ""+hostIPs.AddressList[1];
					else
						ip = ""+hostIPs.AddressList[0];

					string	hostName = "";
					// A failed reverse lookup is ignored and leaves the host name empty.
					try{
						hostName = Dns.GetHostByAddress(ip).HostName;
					}
					catch(Exception)
					{}

					//if DBserver local and gone down, check if already associated with pdb object
					//create new if not
					//existing prevvents multiple connections from active dbserver per db
					lock(nodeList)
					{
						foreach (PDBServer server in FarmAgentObjectHolder.Instance.NodeList.Values)
						{
							//same id, local and not set to disconnected
							//is old and .net dosen know it
							if(server.Id == id && 
								server.LocalPdb == true && 
								server.Disconnected == false)
							{
								//old node is reconnecting
								if(server.Ip==ip && server.Port==port)
								{							
									// Same id, address and port means the old connection is stale,
									// so it is marked disconnected with the current tick and the
									// loop continues on to register a fresh record below.
									server.Disconnected=true;
									server.DisconnectedAtTime=FarmAgentObjectHolder.Instance.TotalTickCountWithRollover;
								}
								//new node with id registred already
								else
								{
									// A different endpoint already holds this id, so the newcomer
									// is registered as a ghost with id -1, keeping the id unique,
									// and false tells the caller it did not get the id.
									PDBServer newServer = new PDBServer(ip, port , type, hostName, farmName, -1, FarmAgentObjectHolder.Instance.TotalTickCountWithRollover, SERVER_TYPE.PDB);
									newServer.Ghost=true;
									newServer.HasSmsGateway=hasSmsGateway;
									newServer.FarmId=farmId;
									newServer.PcName=pcName;
									FarmAgentObjectHolder.FetchClientSession()["PDBobject"] = newServer;
									FarmAgentObjectHolder.Instance.connectedPdb(newServer);
									return false;
								}
							}
						}
					}

					PDBServer pdbServer=new PDBServer(ip, port , type, hostName, farmName, id, FarmAgentObjectHolder.Instance.TotalTickCountWithRollover, SERVER_TYPE.PDB);
					pdbServer.HasSmsGateway=hasSmsGateway;
					pdbServer.FarmId=farmId;
					pdbServer.PcName=pcName;
					FarmAgentObjectHolder.FetchClientSession()["PDBobject"] = pdbServer;
					FarmAgentObjectHolder.Instance.connectedPdb(pdbServer);
					return true;
				}
			}

			// Reached only when the DNS entry lists no addresses.
			return false;
		}


		
		/// <summary>
		/// Unlike connect, this ignores ids, always registers with id -1 and the given server type,
		/// and stores the farm id list.
		/// </summary>
		public bool connectOtherServerType(object type, int port, string farmName, SERVER_TYPE serverType, int farmId, ArrayList farmIds)
		{
			//log
			LogToFile.Instance.logToFile("Connected: "+type.ToString()+", port: "+port+", farmName: "+farmName+", Server type: "+serverType);
			
			lock(syncObject)
			{
				IPHostEntry	hostIPs=Dns.GetHostByName( Dns.GetHostName() );
				if(hostIPs.AddressList.Length>0)
				{
					string ip="";
					if(hostIPs.AddressList.Length>1)
						ip = ""+hostIPs.AddressList[1];
					else
						ip = ""+hostIPs.AddressList[0];
					
					string	hostName = "";
					try{
						hostName = Dns.GetHostByAddress(ip).HostName;
					}
					catch(Exception)
					{}
					
					//if DBserver local and gone down, check if already associated with pdb object
					//create new if not
					//existing prevvents multiple connections from active dbserver per db
					lock(nodeList)
					{
						// Any live local node at the same address and port, whatever its id, is
						// treated as this server's stale earlier connection.
						foreach (PDBServer server in FarmAgentObjectHolder.Instance.NodeList.Values)
						{
							//local and not set to disconnected
							//is old and .net dosen know it
							if(server.LocalPdb == true && 
								server.Disconnected == false)
							{
								//old node is reconnecting
								if(server.Ip==ip && server.Port==port)
								{							
									server.Disconnected=true;
									server.DisconnectedAtTime=FarmAgentObjectHolder.Instance.TotalTickCountWithRollover;
								}
							}
						}
					}
					
					PDBServer newServer=new PDBServer(ip, port , type, hostName, farmName, -1, FarmAgentObjectHolder.Instance.TotalTickCountWithRollover, serverType);
					newServer.FarmId=farmId;
					newServer.FarmIds=farmIds;
					FarmAgentObjectHolder.FetchClientSession()["PDBobject"] = newServer;
					FarmAgentObjectHolder.Instance.connectedPdb(newServer);
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// A null callback only returns the current node table without subscribing; otherwise the
		/// callback is registered and also kept in the session.
		/// </summary>
		public Hashtable subscribeOnPdbChanges(IFarmAgentPdbListCallback iGuiCallback)
		{
			if(iGuiCallback == null)			
				return FarmAgentObjectHolder.Instance.NodeList;

			FarmAgentObjectHolder.Instance.addGuiCallback(iGuiCallback);

			FarmAgentObjectHolder.FetchClientSession()["Callback"] = iGuiCallback;

			return FarmAgentObjectHolder.Instance.NodeList;
		}

		public void setAlarmStatus(PDB_ALARM_STATUS alarmStatus)
		{
			try
			{
				//log
				LogToFile.Instance.logToFile(DateTime.Now.ToString()+" - Alarm status recieved: "+alarmStatus);

				// If this client never connected, the session entry is null and the exception from
				// the next line is caught and logged below instead of reaching the caller.
				PDBServer server=(PDBServer)FarmAgentObjectHolder.FetchClientSession()["PDBobject"];
				server.AlarmStatus=alarmStatus;

				//log
				LogToFile.Instance.logToFile(DateTime.Now.ToString()+" - Alarm status: "+alarmStatus+" set on: "+server.Hostname+" - "+server.Id);

				// Both holder notifications run only after the status is set, so listeners see the
				// new value.
				FarmAgentObjectHolder.Instance.sendCurrentRegistered();

				FarmAgentObjectHolder.Instance.callConnectedPDBsChanged();
			}
			catch(Exception ex)
			{
				//log
				LogToFile.Instance.logToFile(DateTime.Now.ToString()+" - !!Failed to set alarmstatus: "+alarmStatus+" - "+ex.Message+" - "+ex.StackTrace);
			}
		}

		/// <summary>
		/// Lets callers probe reachability; a completed remote call is the whole answer.
		/// </summary>
		public bool testConnection()
		{
			return true;
		}

		#endregion



		/// <summary>
		/// Returning null gives the remoting object an infinite lease, so lease expiry never
		/// releases it while clients hold proxies.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

}
