using System;
using System.Collections;

using ComInterfaces;
using FarmAgent;
using FarmAgentConnection;
using FarmAgentInterface;
using Model;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;

namespace Server_Communicator
{
	/// <summary>
	/// What happened to a PDB server of the farm.
	/// </summary>
	public enum PDB_CHANGED
	{
		SERVER_STARTED,
		SERVER_STOPPED
	}

	/// <summary>
	/// The PDA server's link to the FarmAgent on its PC, and through the agent's node table to the PDB servers of its farm.
	/// </summary>
	public class PDAServerCommunicator
	{
		public delegate void PdbChanged(int pdbId, PDB_CHANGED changeType);
		public event PdbChanged pdbChanged;

		/// <summary>
		/// The uri a PDB server publishes its IGuiServiceInterface under.
		/// </summary>
		private const string GUI_SERVICE_URI = "GuiServiceTCP";

		private int farmId;

		/// <summary>
		/// The PDB servers announced through pdbChanged: key pdbId, value its node entry (a restarted PDB gets a new entry).
		/// </summary>
		private Hashtable announcedPdbs = new Hashtable();
		private object syncAnnounce = new object();

		public PDAServerCommunicator(int farmId)
		{
			this.farmId = farmId;
		}

		/// <summary>
		/// Registers this server with the local FarmAgent as the import/export server of its farm, listening on port,
		/// and announces the PDB servers already registered and every later change.
		/// </summary>
		public bool connectToFarmAgent(int port)
		{
			FarmAgentConnector.Instance.pdbListChanged += new FarmAgentConnector.PdbListChangedDelegate(this.FarmAgentConnector_pdbListChanged);
			return FarmAgentConnector.Instance.connectServerToFarmAgent("localhost", true, false, true, port, SERVER_TYPE.IMPORT_EXPORT_SERVER, this.farmId);
		}

		/// <summary>
		/// Gets the ids of the PDB servers announced.
		/// </summary>
		public ArrayList getAllPdbIds()
		{
			lock (this.announcedPdbs.SyncRoot)
			{
				return new ArrayList(this.announcedPdbs.Keys);
			}
		}

		/// <summary>
		/// Gets a new PdbNode for each PDB server announced.
		/// </summary>
		public ArrayList getAllPdbs()
		{
			ArrayList pdbNodes = new ArrayList();
			ArrayList pdbs;
			lock (this.announcedPdbs.SyncRoot)
			{
				pdbs = new ArrayList(this.announcedPdbs.Values);
			}
			foreach (PDBServer pdb in pdbs)
			{
				pdbNodes.Add(new PdbNode(this.getPdb(pdb), pdb.Id, pdb.FarmName, pdb.FarmId, getPlantType(pdb.Type), pdb.PcName));
			}
			return pdbNodes;
		}

		/// <summary>
		/// Gets the service of an announced PDB server, or null when it is gone.
		/// </summary>
		public IGuiServiceInterface getPdb(int pdbId)
		{
			lock (this.announcedPdbs.SyncRoot)
			{
				return this.getPdb((PDBServer) this.announcedPdbs[pdbId]);
			}
		}

		private IGuiServiceInterface getPdb(PDBServer pdb)
		{
			if (pdb == null)
			{
				return null;
			}
			return (IGuiServiceInterface) Activator.GetObject(typeof(IGuiServiceInterface),
				"gtcp://" + pdb.Ip + ":" + pdb.Port + "/" + GUI_SERVICE_URI);
		}

		/// <summary>
		/// The connected, not ghost PDB servers of this farm in the agent's table, key pdbId.
		/// </summary>
		private Hashtable getPdbServers()
		{
			Hashtable pdbs = new Hashtable();
			foreach (PDBServer pdb in FarmAgentConnector.Instance.getPDBsWithFarmId(this.farmId).Values)
			{
				if (pdb.ServerType == SERVER_TYPE.PDB && !pdb.Ghost)
				{
					pdbs[pdb.Id] = pdb;
				}
			}
			return pdbs;
		}

		/// <summary>
		/// The plant type a PDB server registered with (its name or number), Default when it names none.
		/// </summary>
		private static ProcessControllerType getPlantType(object type)
		{
			try
			{
				return (ProcessControllerType) Enum.Parse(typeof(ProcessControllerType), type.ToString(), true);
			}
			catch (Exception)
			{
				return ProcessControllerType.Default;
			}
		}

		/// <summary>
		/// Compares the agent's table with the PDB servers announced so far and raises pdbChanged for each one that left or came.
		/// </summary>
		private void FarmAgentConnector_pdbListChanged()
		{
			lock (this.syncAnnounce)
			{
				Hashtable pdbs = this.getPdbServers();
				foreach (int pdbId in this.getAllPdbIds())
				{
					PDBServer pdb = (PDBServer) pdbs[pdbId];
					if (pdb == null || pdb.Key != ((PDBServer) this.announcedPdbs[pdbId]).Key)
					{
						lock (this.announcedPdbs.SyncRoot)
						{
							this.announcedPdbs.Remove(pdbId);
						}
						this.raisePdbChanged(pdbId, PDB_CHANGED.SERVER_STOPPED);
					}
				}
				foreach (PDBServer pdb in pdbs.Values)
				{
					if (!this.announcedPdbs.ContainsKey(pdb.Id))
					{
						lock (this.announcedPdbs.SyncRoot)
						{
							this.announcedPdbs[pdb.Id] = pdb;
						}
						this.raisePdbChanged(pdb.Id, PDB_CHANGED.SERVER_STARTED);
					}
				}
			}
		}

		private void raisePdbChanged(int pdbId, PDB_CHANGED changeType)
		{
			if (this.pdbChanged != null)
			{
				this.pdbChanged(pdbId, changeType);
			}
		}
	}
}
