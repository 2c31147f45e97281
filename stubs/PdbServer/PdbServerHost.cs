// Stand-in for a PDB server (the farm's process-controller database server): registers with the local FarmAgent and serves its GuiService over gtcp.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Belikov.GenuineChannels;
using Belikov.GenuineChannels.GenuineTcp;
using FarmAgentInterface;

namespace PdbServer
{
	/// <summary>
	/// One PDB server: its gtcp channel on its port, its service published as "GuiServiceTCP", and
	/// its registration with the FarmAgent on this PC. A well-known uri is published once per
	/// AppDomain, so a process that hosts several starts each with StartInOwnDomain.
	/// </summary>
	public class PdbServerHost : MarshalByRefObject
	{
		public const string FarmAgentUrl = "gtcp://localhost:10000/FarmAgentTCP";
		public const string ServiceUri = "GuiServiceTCP";

		private int pdbId;
		private int farmId;
		private string farmName;
		private int port;
		private GenuineTcpChannel channel;
		private GuiService service;
		private IFarmAgent farmAgent;

		public PdbServerHost(int pdbId, int farmId, string farmName, int port)
		{
			this.pdbId = pdbId;
			this.farmId = farmId;
			this.farmName = farmName;
			this.port = port;
		}

		public GuiService Service
		{
			get { return service; }
		}

		/// <summary>
		/// Serves its data file beside this assembly, subscribes to the FarmAgent and then
		/// registers with it as a PDB.
		/// </summary>
		public void Start()
		{
			service = new GuiService(pdbId, Path.Combine(Path.GetDirectoryName(new Uri(typeof(PdbServerHost).Assembly.CodeBase).LocalPath), "PdbServerData.xml"));
			Hashtable props = new Hashtable();
			props["name"] = "PdbServer" + port;
			props["port"] = port.ToString();
			channel = new GenuineTcpChannel(props, null, GenuineUtility.GetDefaultServerSinkChain());
			ChannelServices.RegisterChannel(channel);
			RemotingServices.Marshal(service, ServiceUri);

			farmAgent = (IFarmAgent) Activator.GetObject(typeof(IFarmAgent), FarmAgentUrl);
			farmAgent.subscribeOnPdbChanges(new FarmAgentCallback(pdbId));
			if (!farmAgent.connect(service.PlantType, port, pdbId, farmName, false, farmId, Environment.MachineName))
				Console.WriteLine("PDB server " + pdbId + ": the FarmAgent holds another PDB server with this id; this one is a ghost.");
		}

		/// <summary>
		/// Leaves the farm: unregisters from the FarmAgent and closes its channel.
		/// </summary>
		public void Stop()
		{
			try
			{
				farmAgent.disconnect();
			}
			finally
			{
				RemotingServices.Disconnect(service);
				ChannelServices.UnregisterChannel(channel);
				service.Stop();
			}
		}

		/// <summary>
		/// Starts a PDB server in an AppDomain of its own and returns it.
		/// </summary>
		public static PdbServerHost StartInOwnDomain(int pdbId, int farmId, string farmName, int port)
		{
			AppDomain domain = AppDomain.CreateDomain("PdbServer" + pdbId, null, AppDomain.CurrentDomain.SetupInformation);
			PdbServerHost host = (PdbServerHost) domain.CreateInstanceAndUnwrap(typeof(PdbServerHost).Assembly.FullName, typeof(PdbServerHost).FullName,
				false, 0, null, new object[] { pdbId, farmId, farmName, port }, null, null);
			host.Start();
			return host;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	/// <summary>
	/// What the FarmAgent tells a PDB server it registered.
	/// </summary>
	public class FarmAgentCallback : MarshalByRefObject, IFarmAgentPdbListCallback
	{
		private int pdbId;

		public FarmAgentCallback(int pdbId)
		{
			this.pdbId = pdbId;
		}

		public void updatedPdbList(Hashtable nodeList)
		{
		}

		public void setFarmName(string farmName)
		{
			Console.WriteLine("PDB server " + pdbId + ": the farm is now named " + farmName + ".");
		}

		public void setToGhost()
		{
			Console.WriteLine("PDB server " + pdbId + ": another PDB server with this id runs on the farm; this one is a ghost.");
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
