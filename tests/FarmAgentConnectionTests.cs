/*
 * xUnit tests that run FarmAgent engines and FarmAgentConnector users as singletons, each in an
 * AppDomain of its own, and drive them through Side proxies. A test creates sides with New(); an
 * agent side is one whose domain has touched FarmAgentObjectHolder.Instance. Each side records its
 * connector's events in a static log, which the test reads back with Log() and queries with Ask().
 * The list of domains is indexed in creation order, so Unload(i) names the i-th side a test
 * created. Dispose unloads whatever is left, last created first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Belikov.GenuineChannels.BroadcastEngine;
using Belikov.GenuineChannels.GenuineTcp;
using Belikov.GenuineChannels.GenuineUdp;
using FarmAgent;
using FarmAgentConnection;
using FarmAgentEngine;
using FarmAgentInterface;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("Tests.ConnectorTestsFirst", "Tests")]

namespace Tests
{
	/// <summary>Runs the FarmAgentConnection collection first: its agents come and go on port 10000, which the in-process agent of the other collections keeps to the end of the run.</summary>
	public class ConnectorTestsFirst : ITestCollectionOrderer
	{
		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
		{
			// OrderBy on a bool puts false before true, so only the collection named
			// "FarmAgentConnection" moves to the front; OrderBy is stable, so the others keep the
			// default order.
			return new DefaultTestCollectionOrderer().OrderTestCollections(collections).OrderBy(c => c.DisplayName != "FarmAgentConnection");
		}
	}

	/// <summary>A FarmAgent engine, or a program using FarmAgentConnector, in an AppDomain of its own (both are singletons).</summary>
	public class Side : MarshalByRefObject
	{
		/// <summary>
		/// Static, and so one log per AppDomain; since every Side lives in its own domain, this
		/// holds only that side's connector events.
		/// </summary>
		static readonly List<string> log = new List<string>();
		/// <summary>
		/// Kept so Unpublish can disconnect the object this side marshalled in Connect.
		/// </summary>
		MarshalByRefObject published;

		/// <summary>
		/// NewAgent calls this to make the side an agent domain; the assert fails if Instance comes
		/// back null.
		/// </summary>
		public void Agent() { Assert.NotNull(FarmAgentObjectHolder.Instance); }
		/// <summary>
		/// Locks the agent's own Hashtable while copying it, and sorts by port so tests can compare
		/// nodes in a fixed order.
		/// </summary>
		public PDBServer[] Nodes() { Hashtable nodes = FarmAgentObjectHolder.Instance.NodeList; lock (nodes) return nodes.Values.Cast<PDBServer>().OrderBy(p => p.Port).ToArray(); }
		public void SetFarmName(string name, int farmId) { FarmAgentObjectHolder.Instance.sendFarmNameToLanFarmAgents(name, farmId); }

		/// <summary>Another agent on the LAN (127.0.0.2) multicasts its table.</summary>
		public void LanAgentSends(PDBServer pdb)
		{
			Dispatcher other = new Dispatcher(typeof(IFarmAgentMulticast));
			other.Add(new GenuineUdpChannel(new Hashtable { ["name"] = "Lan", ["Address"] = "gudp://127.0.0.2:0", ["MulticastTo"] = "gbudp://227.37.37.37:11000" }, null, null).GetBroadcastSender("FarmAgentCourt250b-pcName"));
			((IFarmAgentMulticast) other.TransparentProxy).synchronizeNodeList(new Hashtable { [pdb.Key] = pdb });
		}

		/// <summary>NOT_SERVER connects as a client, PDB as a PDB server (which then registers its id itself); the other servers first publish their object on their own port.</summary>
		public bool Connect(SERVER_TYPE type, int port, int farmId, bool reconnect = false, bool restart = false)
		{
			// The handlers are attached before connecting so events raised during the connect
			// itself are logged; the first test expects "list", "connected", "list" right after
			// connecting.
			FarmAgentConnector c = FarmAgentConnector.Instance;
			c.connected += () => Add("connected");
			c.pdbListChanged += () => Add("list");
			c.connectionBroken += () => Add("broken");
			c.farmNameChanged += name => Add("farmName " + name);
			c.setToGhost += () => Add("ghost");
			c.importExportServerOnlineEvent += online => Add("ie " + online);
			c.farmDatabaseOnlineEvent += online => Add("db " + online);
			if (type == SERVER_TYPE.NOT_SERVER)
				return c.connectToFarmAgent("localhost", reconnect, restart, reconnect, farmId);
			if (type == SERVER_TYPE.PDB)
				return c.connectServerToFarmAgent("localhost", false, false, false, port, type, farmId) && c.FarmAgent.connect("PDB", port, 71, "Farm", false, farmId, "pc");
			// These URI names come back from Published.ToString, which lets a test see which
			// object a connector's proxy reached.
			string uri = type == SERVER_TYPE.IMPORT_EXPORT_SERVER ? "ImportExportServerTCP" : type == SERVER_TYPE.FARM_DATABASE ? "FarmDbTCP" : "FarmOverviewTCP";
			// Listens on the server's port; the channel name "Server" is registered once per
			// domain, so each side can connect as a server only once.
			ChannelServices.RegisterChannel(new GenuineTcpChannel(new Hashtable { ["name"] = "Server", ["port"] = port.ToString() }, null, null));
			RemotingServices.Marshal(published = new Published(uri), uri);
			if (type == SERVER_TYPE.FARM_DATABASE)
				return c.connectFarmDatabaseToFarmAgent("localhost", false, false, false, port, type, new ArrayList { farmId });
			return c.connectServerToFarmAgent("localhost", false, false, false, port, type, farmId);
		}

		/// <summary>
		/// The lambda runs inside the side's domain against that domain's connector singleton, and
		/// its result is carried back to the test.
		/// </summary>
		public T Ask<T>(Func<FarmAgentConnector, T> question) { return question(FarmAgentConnector.Instance); }
		/// <summary>
		/// After this, calls to the published URI fail; the test then expects each instance getter
		/// of the client's connector to give null.
		/// </summary>
		public void Unpublish() { RemotingServices.Disconnect(published); }
		public string[] Log() { lock (log) return log.ToArray(); }
		static void Add(string e) { lock (log) log.Add(e); }
		/// <summary>
		/// A null lease keeps the proxy alive for as long as the domain is, across the tests' long
		/// sleeps.
		/// </summary>
		public override object InitializeLifetimeService() { return null; }
	}

	/// <summary>
	/// Object published under a server's URI; ToString gives that URI name.
	/// </summary>
	public class Published : MarshalByRefObject
	{
		readonly string name;
		public Published(string name) { this.name = name; }
		public override string ToString() { return name; }
		public override object InitializeLifetimeService() { return null; }
	}

	/// <summary>
	/// This name is the one ConnectorTestsFirst moves to the front.
	/// </summary>
	[Collection("FarmAgentConnection")]
	public class FarmAgentConnectionTests : IDisposable
	{
		/// <summary>
		/// Unload sets an entry to null instead of removing it, so the index of each later side
		/// stays the same.
		/// </summary>
		readonly List<AppDomain> domains = new List<AppDomain>();

		Side New()
		{
			// Copies this domain's setup so the new domain resolves the same assemblies.
			AppDomain domain = AppDomain.CreateDomain("side" + domains.Count, null, AppDomain.CurrentDomain.SetupInformation);
			domains.Add(domain);
			return (Side) domain.CreateInstanceAndUnwrap(typeof(Side).Assembly.FullName, typeof(Side).FullName);
		}

		Side NewAgent() { Side agent = New(); agent.Agent(); return agent; }

		void Unload(int index)
		{
			AppDomain.Unload(domains[index]);
			domains[index] = null;
		}

		public void Dispose()
		{
			for (int i = domains.Count - 1; i >= 0; i--)
				if (domains[i] != null)
					Unload(i);
		}

		/// <summary>
		/// Sorts the ids before joining; a table holding 81 and 71 gives "71,81".
		/// </summary>
		static string Ids(Hashtable pdbs) { return string.Join(",", pdbs.Values.Cast<PDBServer>().Select(p => p.Id).OrderBy(id => id)); }

		[Fact]
		public void ClientGetsTheTableAndItsChanges()
		{
			Side agent = NewAgent();
			Assert.True(New().Connect(SERVER_TYPE.PDB, 9401, 7));
			Side client = New();
			Assert.True(client.Connect(SERVER_TYPE.NOT_SERVER, 0, 7));
			// The client's events right after connecting: two table updates around the connected
			// event.
			Assert.Equal(new[] { "list", "connected", "list" }, client.Log());
			Assert.Equal("71", client.Ask(f => Ids(f.PDBsWithoutRemote)));

			// A LAN agent passes on a PDB of another farm that it has from a remote farm agent.
			agent.LanAgentSends(new PDBServer("127.0.0.2", 9481, "PDB", "remote", "South", 81, 0, SERVER_TYPE.PDB) { FarmId = 8, LocalPdb = false });
			FarmAgentTests.Until(() => client.Ask(f => Ids(f.PDBsWithRemote)) == "71,81");
			Assert.Equal("71", client.Ask(f => Ids(f.PDBsWithoutRemote)));
			Assert.Equal("81", client.Ask(f => Ids(f.getPDBsWithFarmId(8))));
			// Farm 8 joins the farm id list through that one remote PDB.
			Assert.Equal(new[] { 7, 8 }, client.Ask(f => f.FarmIdList.Cast<int>().OrderBy(id => id).ToArray()));
		}

		[Fact]
		public void ServersAreListedFoundAndReached()
		{
			Side agent = NewAgent();
			Assert.True(New().Connect(SERVER_TYPE.PDB, 9401, 7));
			Side client = New();
			Assert.True(client.Connect(SERVER_TYPE.NOT_SERVER, 0, 7));
			Assert.False(client.Ask(f => f.ImportExportServerOnline || f.LocalFarmDatabaseOnline));
			// These are the fourth to sixth sides created, so they sit at indexes 3 to 5; the loop
			// below unloads exactly these.
			Side[] servers = { New(), New(), New() };
			Assert.True(servers[0].Connect(SERVER_TYPE.IMPORT_EXPORT_SERVER, 9402, 7));
			Assert.True(servers[1].Connect(SERVER_TYPE.FARM_DATABASE, 9403, 7));
			Assert.True(servers[2].Connect(SERVER_TYPE.OVERVIEW_DATABASE, 9404, 7));
			PDBServer[] nodes = agent.Nodes();
			Assert.Equal(new[] { "PDB 9401", "IMPORT_EXPORT_SERVER 9402", "FARM_DATABASE 9403", "OVERVIEW_DATABASE 9404" }, nodes.Select(p => p.ServerType + " " + p.Port));
			FarmAgentTests.Until(() => client.Ask(f => f.ImportExportServerOnline && f.LocalFarmDatabaseOnline && f.AllImportExportServers.Count == 1));
			Assert.Contains("ie True", client.Log());
			Assert.Contains("db True", client.Log());
			Assert.True(client.Ask(f => f.hasImportExportServer(7) && !f.hasImportExportServer(8)));
			// An address is the node's IP, a colon and the port; farm 8 has no import/export
			// server, so it gives null.
			Assert.Equal(new[] { nodes[1].Ip + ":9402", nodes[1].Ip + ":9402", null }, client.Ask(f => new[] { f.getImportExportServerAdress(7), f.LocalImportExportServerAddress, f.getImportExportServerAdress(8) }));
			Assert.Equal(9402, client.Ask(f => f.getImportExportServerForPdb(71).Port));
			// No PDB has id 99, so there is no import/export server to give.
			Assert.Null(client.Ask(f => f.getImportExportServerForPdb(99)));
			Assert.Equal(9403, client.Ask(f => f.AllFarmDatabasesWithRemote.Values.Cast<PDBServer>().Single().Port));

			Func<FarmAgentConnector, string[]> proxies = f => new[] { f.getImportExportServerInstance(7), f.farmDatabaseInstance(7), f.LocalFarmDatabaseInstance, f.getOverviewDatabaseInstance() }.Select(o => o?.ToString()).ToArray();
			Assert.Equal(new[] { "ImportExportServerTCP", "FarmDbTCP", "FarmDbTCP", "FarmOverviewTCP" }, client.Ask(proxies));
			Assert.Null(client.Ask(f => f.getImportExportServerInstance(8)));
			foreach (Side server in servers)
				server.Unpublish();
			// new string[4] is four nulls: once unpublished, none of the four objects can be
			// reached.
			Assert.Equal(new string[4], client.Ask(proxies));

			// The servers' links close (the client pings each it reached, every 3 s); the agent link stays.
			for (int i = 3; i < 6; i++)
				Unload(i);
			// Five seconds lets at least one 3 s ping round pass before HasConnection is checked.
			System.Threading.Thread.Sleep(5000);
			Assert.True(client.Ask(f => f.HasConnection));
		}

		[Fact]
		public void FarmNameAndGhostReachThePdbServer()
		{
			Side agent = NewAgent();
			Side pdb = New();
			Assert.True(pdb.Connect(SERVER_TYPE.PDB, 9401, 7));
			// The agent sends farm 7's name, and the PDB's connector should report it through
			// farmNameChanged.
			agent.SetFarmName("North", 7);
			FarmAgentTests.Until(() => pdb.Log().Contains("farmName North"));

			// A LAN agent reports PDB 71 as running there for long: the one that came later here is the ghost.
			PDBServer older = new PDBServer("127.0.0.2", 9471, "PDB", "other", "North", 71, 0, SERVER_TYPE.PDB) { FarmId = 7, TimeConnected = 100000000 };
			agent.LanAgentSends(older);
			// The same table is sent again only once the node at 9471 is listed; the ghost event
			// is awaited after that second send.
			FarmAgentTests.Until(() => agent.Nodes().Any(p => p.Port == 9471));
			agent.LanAgentSends(older);
			FarmAgentTests.Until(() => pdb.Log().Contains("ghost"));
		}

		[Fact]
		public void ConnectorReconnectsWhenTheAgentComesBackAndStartsFarmAgentWhenNone()
		{
			// The agent is side 0 and the client is side 1; the second agent becomes side 2, so
			// the client and that agent are sides 1 and 2.
			NewAgent();
			Side client = New();
			Assert.True(client.Connect(SERVER_TYPE.NOT_SERVER, 0, 7, reconnect: true));
			Unload(0);
			FarmAgentTests.Until(() => client.Log().Contains("broken"));
			NewAgent();
			// Reconnecting can take longer than the 20 s default, so this waits up to 30 s for a
			// second "connected".
			FarmAgentTests.Until(() => client.Log().Count(e => e == "connected") == 2, 30000);
			Unload(1);
			Unload(2);

			// Only processes started from one second before this moment are killed below.
			DateTime start = DateTime.Now;
			Side starter = New();
			try
			{
				// With restart set and no agent running, the connect returns false; a "connected"
				// event up to 60 s later shows that the agent the connector started was reached.
				Assert.False(starter.Connect(SERVER_TYPE.NOT_SERVER, 0, 7, reconnect: true, restart: true));
				FarmAgentTests.Until(() => starter.Log().Contains("connected"), 60000);
			}
			finally
			{
				// Reads each process's command line from /proc and kills only FarmAgent.exe
				// processes this test started, so none is left holding port 10000 for the
				// collections that run after this one.
				foreach (Process p in Process.GetProcesses())
					if (File.Exists("/proc/" + p.Id + "/cmdline") && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("FarmAgent.exe") && p.StartTime >= start.AddSeconds(-1))
					{
						p.Kill();
						p.WaitForExit(10000);
					}
			}
		}
	}
}
