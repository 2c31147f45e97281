using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Windows.Forms;
using Belikov.GenuineChannels.BroadcastEngine;
using Belikov.GenuineChannels.GenuineTcp;
using Belikov.GenuineChannels.GenuineUdp;
using FarmAgent;
using FarmAgentEngine;
using FarmAgentInterface;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Tests
{
	/// <summary>Plays a PDB, a server, a subscriber or another farm's agent from an AppDomain of its own, over gtcp on loopback.</summary>
	public class AgentPeer : MarshalByRefObject, IFarmAgentPdbListCallback, IRemoteFarmAgent
	{
		/// <summary>
		/// Static, so it is shared by every AgentPeer in the domain, including the one Init
		/// publishes; Log() then also sees the calls the agent makes on that published object.
		/// </summary>
		static readonly List<string> log = new List<string>();
		/// <summary>
		/// The table from the most recent updatedPdbList; a call without a table leaves it as it
		/// was.
		/// </summary>
		static Hashtable last;
		IFarmAgent agent;

		public static AgentPeer Start(out AppDomain domain, int port = 0)
		{
			// The Guid keeps domain names distinct when several peers are started.
			domain = AppDomain.CreateDomain("peer" + Guid.NewGuid(), null, AppDomain.CurrentDomain.SetupInformation);
			AgentPeer peer = (AgentPeer) domain.CreateInstanceAndUnwrap(typeof(AgentPeer).Assembly.FullName, typeof(AgentPeer).FullName);
			peer.Init(port);
			return peer;
		}

		public void Init(int port)
		{
			// With a port, the channel listens on it and a fresh AgentPeer is published as
			// RemoteFarmAgentTCP, so the agent can reach this domain as a remote farm agent, as T7
			// does on 10071; with port 0 the peer only calls out.
			Hashtable props = new Hashtable { ["name"] = "GTCPFarmAgentClient" };
			if (port > 0) props["port"] = port.ToString();
			ChannelServices.RegisterChannel(new GenuineTcpChannel(props, null, null));
			if (port > 0) RemotingServices.Marshal(new AgentPeer(), "RemoteFarmAgentTCP");
			agent = (IFarmAgent) Activator.GetObject(typeof(IFarmAgent), "gtcp://localhost:10000/FarmAgentTCP");
		}

		/// <summary>
		/// Subscribes before connecting so the table updates caused by the connect are recorded.
		/// </summary>
		public bool ConnectPdb(int id, int port, int farmId) { agent.subscribeOnPdbChanges(this); return agent.connect("PDB", port, id, "Farm", false, farmId, "pc"); }
		/// <summary>
		/// Gives farm ids 7 and 8, which T2 expects to read as "7, 8" in the list view.
		/// </summary>
		public bool ConnectServer(int port, int farmId) { return agent.connectOtherServerType("FARM_DATABASE", port, "", SERVER_TYPE.FARM_DATABASE, farmId, new ArrayList { farmId, 8 }); }
		/// <summary>
		/// Returns the number of entries in the table that subscribing hands back.
		/// </summary>
		public int Subscribe() { return agent.subscribeOnPdbChanges(this).Count; }
		public void SetAlarm(PDB_ALARM_STATUS status) { agent.setAlarmStatus(status); }
		public bool TestConnection() { return agent.testConnection(); }
		public void Disconnect() { agent.disconnect(); }
		public string[] Log() { lock (log) return log.ToArray(); }
		/// <summary>
		/// Returns null both when no table has arrived yet and when the last table has no node on
		/// that port.
		/// </summary>
		public PDBServer Last(int port) { lock (log) return last == null ? null : last.Values.Cast<PDBServer>().FirstOrDefault(p => p.Port == port); }
		void Add(string call, Hashtable table = null) { lock (log) { log.Add(call); last = table ?? last; } }

		public void updatedPdbList(Hashtable nodeList) { Add("updatedPdbList", nodeList); }
		public void setFarmName(string farmName) { Add("setFarmName " + farmName); }
		public void setToGhost() { Add("setToGhost"); }
		public void attach(IRemoteFarmAgent callback) { Add("attach"); }
		public void detach() { Add("detach"); }
		public override object InitializeLifetimeService() { return null; }
	}

	public class ByName : ITestCaseOrderer
	{
		/// <summary>
		/// Orders by method name, so the T1 to T7 prefixes fix the run order the shared fixture
		/// depends on.
		/// </summary>
		public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase { return testCases.OrderBy(t => t.TestMethod.Method.Name); }
	}

	/// <summary>FarmAgent's Overview on a UI thread of its own, beside the other programs the tests host.</summary>
	public sealed class FarmAgentFixture
	{
		public Overview Form;
		public AgentPeer A, G, O;

		public FarmAgentFixture()
		{
			// The form is created on the UI thread itself; the thread is a background thread so it
			// does not keep the test process running.
			Thread ui = new Thread(() => Application.Run(Form = new Overview())) { IsBackground = true };
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			// Invoke needs a window handle, so Ui cannot be used before this wait succeeds.
			FarmAgentTests.Until(() => Form != null && Form.IsHandleCreated, 60000);
		}
	}

	[TestCaseOrderer("Tests.ByName", "Tests")]
	public class FarmAgentTests : IClassFixture<FarmAgentFixture>
	{
		const string Court = "FarmAgentCourt250b-pcName";
		readonly FarmAgentFixture f;

		public FarmAgentTests(FarmAgentFixture fixture) { f = fixture; }

		/// <summary>
		/// Polls every 50 ms and fails the test once ms milliseconds have passed; with the default,
		/// a condition still false after 20 s fails.
		/// </summary>
		public static void Until(Func<bool> condition, int ms = 20000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!Try(condition))
			{
				Assert.True(watch.ElapsedMilliseconds < ms, "timed out waiting");
				Thread.Sleep(50);
			}
		}

		/// <summary>
		/// An InvalidOperationException, for example from Single or First on nothing yet, counts as
		/// "not yet" rather than as a failure.
		/// </summary>
		static bool Try(Func<bool> condition) { try { return condition(); } catch (InvalidOperationException) { return false; } }
		/// <summary>
		/// Reads a private instance field by name, so renaming that field in the form breaks these
		/// tests.
		/// </summary>
		static object F(object o, string field) { return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
		/// <summary>
		/// Runs a private event handler with a null sender and EventArgs.Empty, as a click would.
		/// </summary>
		static void Call(object o, string handler) { o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty }); }
		/// <summary>
		/// Invoke blocks until the action has run on the form's thread.
		/// </summary>
		void Ui(Action action) { f.Form.Invoke((MethodInvoker) (() => action())); }

		static PDBServer Node(int port)
		{
			Hashtable nodes = FarmAgentObjectHolder.Instance.NodeList;
			lock (nodes) return nodes.Values.Cast<PDBServer>().FirstOrDefault(p => p.Port == port);
		}

		object[] Row(int port)
		{
			object[] row = null;
			Ui(() =>
			{
				// Finds the row whose second column holds the port; if there is none, item is null
				// and reading it throws.
				ListViewItem item = ((ListView) F(f.Form, "lvNodes")).Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[1].Text == port.ToString());
				// The row is the sub-item texts followed by the item's image index, so in T2 index
				// 6 is the farm ids, index 7 the id and index 8 the image.
				row = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => (object) s.Text).Concat(new object[] { item.ImageIndex }).ToArray();
			});
			return row;
		}

		// Runs FarmAgent.exe's Main in a process and network namespace of its own (Exit ends every
		// form of a process), plays the tray user and a PDB there, and prints what it saw.
		const string Driver = @"
using System; using System.Collections; using System.Linq; using System.Reflection; using System.Threading; using System.Windows.Forms;
using System.Runtime.Remoting.Channels; using Belikov.GenuineChannels.BroadcastEngine; using Belikov.GenuineChannels.GenuineTcp; using FarmAgent; using FarmAgentInterface;
public class Lan : MarshalByRefObject, IFarmAgentMulticast {
  public static volatile Hashtable Last;
  public void synchronizeNodeList(Hashtable nodeList) { Last = nodeList; }
  public void setFarmName(string farmName, int farmId) { }
}
static class Driver {
  static void Call(Form form, string handler) { form.Invoke((MethodInvoker) delegate { form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }); }); }
  [STAThread] static void Main(string[] args) {
    new Thread(() => {
      Form form = null;
      for (int i = 0; i < 300 && form == null; i++) { Thread.Sleep(100); try { form = Application.OpenForms.Cast<Form>().FirstOrDefault(); } catch (InvalidOperationException) {} }
      NotifyIcon icon = (NotifyIcon) form.GetType().GetField(""trayIcon"", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
      Console.WriteLine(""tray="" + (icon.Icon != null && icon.Visible));
      Call(form, ""trayIcon_DoubleClick"");
      Console.WriteLine(""shown="" + (form.Visible && form.WindowState == FormWindowState.Normal));
      Call(form, ""trayIcon_DoubleClick"");
      Console.WriteLine(""hidden="" + !form.Visible);
      Call(form, ""trayIcon_DoubleClick"");
      Console.WriteLine(""shownAgain="" + (form.Visible && form.WindowState == FormWindowState.Normal));
      ChannelServices.RegisterChannel(new GenuineTcpChannel(new Hashtable { { ""name"", ""pdb"" } }, null, null));
      IFarmAgent agent = (IFarmAgent) Activator.GetObject(typeof(IFarmAgent), ""gtcp://localhost:10000/FarmAgentTCP"");
      Console.WriteLine(""connected="" + agent.connect(""PDB"", 9001, 1, ""Farm"", false, 1, ""pc""));
      CourtCollection.Attach(""FarmAgentCourt250b-pcName"", new Lan(), null);
      form.BeginInvoke((MethodInvoker) delegate { form.GetType().GetMethod(""exitMenuItem_Click"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }); });
    }) { IsBackground = true }.Start();
    Assembly.LoadFrom(args[0]).EntryPoint.Invoke(null, null);
    for (int i = 0; i < 30 && !(Lan.Last != null && Lan.Last.Values.Cast<PDBServer>().All(p => p.Disconnected)); i++) Thread.Sleep(100);
    Console.WriteLine(""announced="" + (Lan.Last != null && Lan.Last.Values.Cast<PDBServer>().Any(p => p.Port == 9001 && p.Disconnected)));
    Console.WriteLine(""main returned"");
  }
}";

		/// <summary>
		/// The driver waits up to 30 s for the form and reads the tray icon; double-clicking the
		/// icon three times should show, hide and show the form again. It then connects PDB 9001
		/// and listens on the LAN court. Exit is clicked on the form's thread, after which the
		/// driver waits up to 3 s for a table whose nodes are all disconnected.
		/// </summary>
		[Fact]
		public void T1_StartShowsTheTrayIconAndExitMarksLocalPdbsDisconnectedAnnouncesAndEnds()
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory, dir = Path.Combine(Path.GetTempPath(), "farmagent-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Besides the framework, the driver compiles against FarmAgent.exe, its interface
			// assembly and GenuineChannels.
			string[] refs = { "System.dll", "System.Core.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Runtime.Remoting.dll", Path.Combine(bin, "FarmAgent.exe"), Path.Combine(bin, "FarmAgentInterface.dll"), Path.Combine(bin, "GenuineChannels.dll") };
			CompilerParameters options = new CompilerParameters(refs, Path.Combine(dir, "Driver.exe")) { GenerateExecutable = true };
			CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, Driver);
			// Lists every compiler error in the failure message.
			Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));
			// Copies FarmAgent.exe and its dependencies next to Driver.exe, so that
			// Assembly.LoadFrom in the driver and the references it needs both resolve.
			foreach (string file in new[] { "FarmAgent.exe", "FarmAgentEngine.dll", "FarmAgentInterface.dll", "GenuineChannels.dll", "System.Resources.Extensions.dll", "System.Memory.dll", "System.Buffers.dll", "System.Numerics.Vectors.dll", "System.Runtime.CompilerServices.Unsafe.dll" })
				File.Copy(Path.Combine(bin, file), Path.Combine(dir, file));
			// unshare -n gives the driver a new network namespace in which only loopback is
			// brought up, so its FarmAgent's port 10000 and multicast traffic cannot meet the
			// agent running in this test process.
			ProcessStartInfo start = new ProcessStartInfo("unshare", "-n sh -c \"ip link set lo up && exec mono Driver.exe FarmAgent.exe\"") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
			// Turns on Mono's path mapping for Windows-style paths and case.
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(start))
			{
				// Output is read asynchronously before waiting, so the child never blocks on a
				// full pipe.
				var read = process.StandardOutput.ReadToEndAsync();
				bool exited = process.WaitForExit(60000);
				if (!exited) process.Kill();
				string output = read.Wait(5000) ? read.Result : "";
				// A run that did not exit within 60 s fails, and whatever it printed is shown.
				Assert.True(exited, output);
				// "announced" shows that the exit marked PDB 9001 disconnected in a table sent to
				// the LAN; "main returned" shows that FarmAgent's Main returned.
				foreach (string seen in new[] { "tray=True", "shown=True", "hidden=True", "shownAgain=True", "connected=True", "announced=True", "main returned" })
					Assert.Contains(seen, output);
			}
			// Reached only when every assert passed, so the directory is kept after a failure.
			Directory.Delete(dir, true);
		}

		[Fact]
		public void T2_ServersRegisterAndTheListShowsThem()
		{
			f.A = AgentPeer.Start(out _);
			f.G = AgentPeer.Start(out _);
			f.O = AgentPeer.Start(out _);
			// G connects with the same PDB id 71 on another port; its connect returns false, and
			// its node becomes a ghost with id -1.
			Assert.True(f.A.ConnectPdb(71, 9171, 7));
			Assert.False(f.G.ConnectPdb(71, 9172, 7));
			Assert.True(f.O.ConnectServer(9173, 7));
			Assert.True(Node(9172).Ghost);
			Assert.Equal(-1, Node(9172).Id);
			f.A.SetAlarm(PDB_ALARM_STATUS.HARD_ALARM);
			Assert.True(f.A.TestConnection());
			f.G.Disconnect();
			// A disconnected node stays in the list, only marked.
			Assert.True(Node(9172).Disconnected);

			PDBServer a = Node(9171);
			// The columns are IP, port, type, host, alarm status, a "Yes" column, farm ids and id,
			// and the last value is the image index.
			Assert.Equal(new object[] { a.Ip, "9171", "PDB", a.Hostname, "HARD_ALARM", "Yes", "7", "71", 1 }, Row(9171));
			Assert.Equal(new object[] { a.Ip, "9173", "FARM_DATABASE", a.Hostname, "NONE", "Yes", "7, 8", "-1", 1 }, Row(9173));
			// The ghost's row, now also disconnected, shows image 2 where the rows checked above
			// show 1.
			Assert.Equal(2, Row(9172)[8]);
		}

		[Fact]
		public void T3_SubscriberGetsTheTableAndEachChange()
		{
			// At least the three nodes T2 registered, 9171 to 9173.
			Assert.True(f.O.Subscribe() >= 3);
			f.A.SetAlarm(PDB_ALARM_STATUS.SOFT_ALARM);
			// The alarm change reaches O through its subscription, in a new table.
			Until(() => f.O.Last(9171)?.AlarmStatus == PDB_ALARM_STATUS.SOFT_ALARM);
		}

		[Fact]
		public void T4_DroppedServerIsMarkedDisconnectedAndRemoved44sLater()
		{
			AppDomain domain;
			AgentPeer d = AgentPeer.Start(out domain);
			Assert.True(d.ConnectPdb(73, 9174, 7));
			// Unloading the domain drops the link without a disconnect call, so the agent has to
			// notice on its own.
			AppDomain.Unload(domain);
			Until(() => Node(9174).Disconnected);
			// 45 s is one second past the 44 s in the test's name, after which the node is
			// expected to be gone.
			Thread.Sleep(45000);
			FarmAgentObjectHolder.Instance.sendCurrentRegistered(); // as its 10 s sender thread does
			Assert.Null(Node(9174));
		}

		[Fact]
		public void T5_LanAgentsShareTablesAndTheLaterPdbBecomesGhost()
		{
			// Same PDB id 71 as A's node but in farm 8, with a far larger TimeConnected than A's.
			PDBServer remote = new PDBServer("127.0.0.2", 9175, "PDB", "other", "Farm", 71, 0, SERVER_TYPE.PDB) { FarmId = 8, TimeConnected = 100000000 };
			Hashtable props = new Hashtable { ["name"] = "OtherAgent", ["Address"] = "gudp://127.0.0.2:0", ["MulticastTo"] = "gbudp://227.37.37.37:11000" };
			Dispatcher other = new Dispatcher(typeof(IFarmAgentMulticast));
			other.Add(new GenuineUdpChannel(props, null, null).GetBroadcastSender(Court));
			IFarmAgentMulticast otherAgent = (IFarmAgentMulticast) other.TransparentProxy;
			otherAgent.synchronizeNodeList(new Hashtable { [remote.Key] = remote });
			Until(() => Node(9175) != null);
			// Column 6 of the row shows the remote node's farm id.
			Assert.Equal("8", Row(9175)[6]);
			// After one send the node is only listed; A is not yet a ghost.
			Assert.False(Node(9171).Ghost);
			otherAgent.synchronizeNodeList(new Hashtable { [remote.Key] = remote });
			// After the second send, A's node is marked ghost and A's peer receives setToGhost.
			Until(() => Node(9171).Ghost && f.A.Log().Contains("setToGhost"));
			// Disconnected follows the remote table both ways: set, then cleared.
			remote.Disconnected = true;
			otherAgent.synchronizeNodeList(new Hashtable { [remote.Key] = remote });
			Until(() => Node(9175).Disconnected);
			remote.Disconnected = false;
			otherAgent.synchronizeNodeList(new Hashtable { [remote.Key] = remote });
			Until(() => !Node(9175).Disconnected);

			// An agent at 127.0.0.10, an address that begins with this agent's 127.0.0.1, is another host.
			PDBServer tenth = new PDBServer("127.0.0.10", 9176, "PDB", "tenth", "Farm", 76, 0, SERVER_TYPE.PDB) { FarmId = 8 };
			Dispatcher ten = new Dispatcher(typeof(IFarmAgentMulticast));
			ten.Add(new GenuineUdpChannel(new Hashtable { ["name"] = "TenthAgent", ["Address"] = "gudp://127.0.0.10:0", ["MulticastTo"] = "gbudp://227.37.37.37:11000" }, null, null).GetBroadcastSender(Court));
			((IFarmAgentMulticast) ten.TransparentProxy).synchronizeNodeList(new Hashtable { [tenth.Key] = tenth });
			Until(() => Node(9176) != null);
		}

		[Fact]
		public void T6_FarmNameGoesToTheFarmsLocalPdbs()
		{
			// BeginInvoke returns without waiting for the handler, so the test goes on to look for
			// the dialog the handler opens.
			f.Form.BeginInvoke((MethodInvoker) (() => Call(f.Form, "btnFarmName_Click")));
			FarmNameDialog dialog = null;
			// OpenForms is read off the UI thread; an InvalidOperationException from it counts as
			// "not yet" in Until.
			Until(() => (dialog = Application.OpenForms.OfType<FarmNameDialog>().FirstOrDefault()) != null);
			List<object> offered = null;
			Ui(() =>
			{
				ComboBox farmIds = (ComboBox) F(dialog, "cmbFarmId");
				offered = farmIds.Items.Cast<object>().ToList();
				((TextBox) F(dialog, "txtFarmName")).Text = "North";
				farmIds.SelectedItem = 7;
				// Runs the dialog's OK handler on the UI thread, right after the name and farm 7
				// are set.
				Call(dialog, "btnOk_Click");
			});
			// The dialog offers both farm ids present in the table, 7 and 8.
			Assert.Contains(7, offered);
			Assert.Contains(8, offered);
			// The name must reach A's PDB callback and both farm-7 nodes, 9171 and 9173.
			Until(() => f.A.Log().Contains("setFarmName North") && Node(9171).FarmName == "North" && Node(9173).FarmName == "North");
		}

		[Fact]
		public void T7_RemoteFarmAgentsPanelPersistsAndUsesTheList()
		{
			// This peer publishes RemoteFarmAgentTCP on 10071, the address entered below.
			AgentPeer remote = AgentPeer.Start(out _, 10071);
			string file = Path.Combine(Environment.CurrentDirectory, "remoteIps.ini");
			ListBox ips = (ListBox) F(f.Form, "lbIps");
			Func<string> shown = () => string.Join(",", ips.Items.Cast<object>());
			// Sets the index, then runs the form's selection handler itself.
			Action<int> select = i => { ips.SelectedIndex = i; Call(f.Form, "lbIps_SelectedIndexChanged"); };
			Ui(() =>
			{
				// Adds an entry, gives it the address, adds a second and removes it, then saves; a
				// later add is undone, so the saved single entry is what remains.
				Call(f.Form, "btnAdd_Click");
				select(ips.Items.Count - 1);
				((TextBox) F(f.Form, "txtIpAddress")).Text = "127.0.0.1:10071";
				Call(f.Form, "btnSet_Click");
				Call(f.Form, "btnAdd_Click");
				select(ips.Items.Count - 1);
				Call(f.Form, "btnRemove_Click");
				Assert.Equal("127.0.0.1:10071", shown());
				Call(f.Form, "btnSave_Click");
				Call(f.Form, "btnAdd_Click");
				Call(f.Form, "btnUndoChanges_Click");
				Assert.Equal("127.0.0.1:10071", shown());
			});
			// The saved file holds the entry followed by "#".
			Assert.Equal("127.0.0.1:10071#", File.ReadAllText(file));
			// Save-and-use makes the agent attach to the remote agent, which then receives a table
			// holding A's PDB 9171.
			Ui(() => Call(f.Form, "btnSaveUse_Click"));
			// Removed so later runs start without a saved list.
			File.Delete(file);
			Assert.Contains("attach", remote.Log());
			Until(() => remote.Last(9171) != null);
		}
	}
}
