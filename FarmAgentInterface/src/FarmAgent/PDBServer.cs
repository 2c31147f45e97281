/*
 * Holds one server's registration record: its endpoint, hostname, farm identity, server role,
 * alarm state and connection timestamps. The constructor fills in the endpoint, identity, role and
 * connect time, and gives each instance a new GUID key that can only be read afterwards. Every
 * other member is a plain get/set property with no checks, except IsFarmDatabase, which is
 * computed from the role. Because the class is serializable, the whole record can be copied by
 * serialization, including the untyped Type value and the FarmIds list.
 */
using System;
using System.Collections;

namespace FarmAgent
{
	/// <summary>
	/// Serialization includes every field, so whatever is stored in type and farmIds must be
	/// serializable too.
	/// </summary>
	[Serializable]
	public class PDBServer
    {
        private string ip;
		private int port;
		private string hostname;
		private object type;	
		private string farmName = "";
		private int id;
		private bool ghost;
		private PDB_ALARM_STATUS alarmStatus;
		private bool disconnected;	
		
		private long connectedAtTime;
		private long disconnectedAtTime;
		private long recievedAtTime;
		private long timeConnected;
		
		/// <summary>
		/// Set once from a new GUID, so two records built from the same arguments still differ.
		/// </summary>
		private string key;

		private bool hasSmsGateway;
		private FarmAgentInterface.SERVER_TYPE serverType;
		private int farmId;
		/// <summary>
		/// Stays null until FarmIds is assigned, because the constructor leaves it unset.
		/// </summary>
		private ArrayList farmIds;
		
		private bool localPdb = true;
		
		private string pcName = "";

		/// <summary>
		/// Fields not passed here keep their defaults; for example, alarmStatus is NONE and
		/// localPdb is true.
		/// </summary>
		public PDBServer(string ip, int port, object type, string hostname, string farmName, int id, long connectedAtTime, FarmAgentInterface.SERVER_TYPE serverType)
		{
			this.ip = ip;
			this.port = port;
			this.hostname = hostname;
			this.type = type;
			this.id = id;
			this.farmName = farmName;
			this.key = Guid.NewGuid().ToString();
			this.connectedAtTime = connectedAtTime;
			this.serverType = serverType;
		}

		#region get/set methods 
		public string Ip
		{
			get
			{
				return ip;
			}
			set
			{
				ip = value;
			}
		}

		public int Port
		{
			get
			{
				return port;
			}
			set
			{
				port = value;
			}
		}
        
        public int FarmId
        {
            get { return farmId; }
            set { farmId = value; }
        }

        /// <summary>
        /// Hands out the stored list itself, so changes a caller makes show up in this record.
        /// </summary>
        public ArrayList FarmIds
        {
            get { return farmIds; }
            set { farmIds = value; }
        }
		public object Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
		
		public string Hostname
		{
			get
			{
				return hostname;
			}
			set
			{
				hostname = value;
			}
		}
		
		public string FarmName
		{
			get
			{
				return farmName;
			}
			set
			{
				farmName = value;
			}
		}
		
		public int Id
		{
			get
			{
					return id;
			}
			set
			{
					id = value;
			}
		}
		
		public bool LocalPdb
		{
			get
			{
				return localPdb;
			}
			set
			{
				localPdb = value;
			}
		}
		
		public bool Ghost
		{
			get
			{
				return ghost;
			}
			set
			{
				ghost = value;
			}
		}
		
		public PDB_ALARM_STATUS AlarmStatus
		{
			get
			{
				return alarmStatus;
			}
			set
			{
				alarmStatus = value;
			}
		}

		public bool Disconnected
		{
			get
			{
				return disconnected;
			}
			set
			{
				disconnected = value;
			}
		}
		
		public long ConnectedAtTime
		{
			get
			{
				return connectedAtTime;
			}
			set
			{
				connectedAtTime = value;
			}
		}
		
		public long DisconnectedAtTime
		{
			get
			{
				return disconnectedAtTime;
			}
			set
			{
				disconnectedAtTime = value;
			}
		}
		
		public long RecievedAtTime
		{
			get
			{
				return recievedAtTime;
			}
			set
			{
				recievedAtTime = value;
			}
		}
		
		public long TimeConnected
		{
			get
			{
				return timeConnected;
			}
			set
			{
				timeConnected = value;
			}
		}
		
		public string Key
		{
			get
			{
				return key;
			}
		}

		public bool HasSmsGateway
		{
			get
			{
				return hasSmsGateway;
			}
			set
			{
				hasSmsGateway = value;
			}
		}

		/// <summary>
		/// Compares the stored role on each read; for example, SERVER_TYPE.PDB gives false and
		/// FARM_DATABASE gives true.
		/// </summary>
		public bool IsFarmDatabase
		{
			get
			{
				return serverType == FarmAgentInterface.SERVER_TYPE.FARM_DATABASE;
			}
		}

		public FarmAgentInterface.SERVER_TYPE ServerType
		{
			get
			{
				return serverType;
			}
			set
			{
				serverType = value;
			}
		}

		public string PcName
		{
			get
			{
				return pcName;
			}
			set
			{
				pcName = value;
			}
		}
		#endregion
	}



    public enum PDB_ALARM_STATUS
    {
        NONE = 0,
        SOFT_ALARM = 1,
        HARD_ALARM = 2
    } ;
}
