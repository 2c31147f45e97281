/*
 * Checks that the PDA server started by the shared PdaServerFixture registers with FarmAgent and
 * answers PDAs. One test looks up the server's entry in FarmAgent's node list and calls the
 * remoting service at the port listed there. Another speaks the string protocol of port 8888
 * directly over TCP. The third runs a separate driver program that starts the listener with a
 * saved address and waits for the address dialog. Tests in the "PdaServer" collection do not run
 * in parallel, so they can share that one server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using FarmAgent;
using FarmAgentEngine;
using FarmAgentInterface;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;
using PDA_Server;
using Xunit;

namespace Tests
{
    [Collection("PdaServer")]
    public class PdaServerStartTests
    {
        readonly PdaServerFixture server;
        public PdaServerStartTests(PdaServerFixture server) { this.server = server; }

        /// <summary>
        /// Takes a snapshot of the connected FarmAgent nodes that pass the filter. It enumerates
        /// under the list's SyncRoot lock, and ToArray copies the result out before the lock is
        /// released.
        /// </summary>
        static PDBServer[] Entries(Func<PDBServer, bool> match)
        {
            var nodes = FarmAgentObjectHolder.Instance.NodeList;
            lock (nodes.SyncRoot) return nodes.Values.Cast<PDBServer>().Where(p => !p.Disconnected && match(p)).ToArray();
        }

        [Fact]
        public void RegistersWithFarmAgentOnItsRemotingPortAndShowsTheFarmId()
        {
            // Form.Text is read through Invoke so that it runs on the form's own thread; the title
            // must carry the farm id suffix.
            Assert.EndsWith(" - Farm 1", (string)server.Form.Invoke((Func<string>)(() => server.Form.Text)));
            // Registration can lag behind the server start, so this polls until exactly one
            // import/export entry is listed.
            FarmAgentTests.Until(() => Entries(p => p.ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER).Length == 1);
            PDBServer entry = Entries(p => p.ServerType == SERVER_TYPE.IMPORT_EXPORT_SERVER)[0];
            Assert.Equal(new[] { 1, StartPdaServiceInterface.Instance.ServerPort }, new[] { entry.FarmId, entry.Port });
            // The listed port must be the remoting port, not the PDA socket port.
            Assert.NotEqual(8888, entry.Port);
            // An online PDA reaches the service on the port FarmAgent lists, and finds the PDBs that were there before the PDA server.
            var service = (IPdaServiceInterface)Activator.GetObject(typeof(IPdaServiceInterface), "gtcp://127.0.0.1:" + entry.Port + "/ImportExportServerTCP");
            // Sorting the ids makes the check independent of the order in which the service
            // returns PDBs 1 and 2.
            Assert.Equal(new[] { 1, 2 }, service.ReturnAllProcessControllers().Cast<ProcessController>().Select(p => p.ProcessControllerId).OrderBy(id => id));
        }

        /// <summary>A PDA on port 8888: it sends the request and reads the answers, then the server closes.</summary>
        static void Request(string request, params string[] answers)
        {
            // The 20-second receive timeout makes a missing answer fail the read instead of
            // hanging the test.
            using (var client = new TcpClient("127.0.0.1", 8888) { ReceiveTimeout = 20000 })
            {
                // BinaryWriter.Write(string) sends a length-prefixed string, the form that
                // BinaryReader.ReadString expects on the other side.
                new BinaryWriter(client.GetStream()).Write(request);
                var reader = new BinaryReader(client.GetStream());
                foreach (string answer in answers)
                    Assert.Equal(answer, reader.ReadString());
                // After the expected answers the server must close the connection, so the next
                // read fails with an IOException (end of stream or timeout).
                Assert.ThrowsAny<IOException>(() => reader.ReadString());
            }
        }

        [Fact]
        public void AnswersCheckIPAddressAndClosesAnUnknownRequest()
        {
            Request("CheckIPAddress", "CheckIPAddress_OK");
            // An unknown request gets no answer at all, only the close.
            Request("Nonsense");
        }

        // Starts the PDA listener in a driver process with a saved address this host does not have; prints "asked" once the address dialog shows.
        const string Driver = @"
using System; using System.Linq; using System.Reflection; using System.Runtime.Serialization; using System.Threading; using System.Windows.Forms;
static class Driver {
  static void Main(string[] args) {
    Assembly pda = Assembly.LoadFrom(args[0]);
    AppDomain.CurrentDomain.AssemblyResolve += (s, e) => Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(args[0]), new AssemblyName(e.Name).Name + "".dll""));
    object xml = pda.GetType(""PDA_Server.XmlHandler"").GetProperty(""Instance"").GetValue(null, null);
    xml.GetType().GetProperty(""SelectedIpAddr"").SetValue(xml, ""203.0.113.7"", null);
    object form = FormatterServices.GetUninitializedObject(pda.GetType(""PDA_Server.MainForm""));
    GC.SuppressFinalize(form);
    Activator.CreateInstance(pda.GetType(""PDA_Server.Connector""), form);
    for (int i = 0; i < 300; i++, Thread.Sleep(100))
      try { if (Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == ""SelectIpAddrForm"")) { Console.WriteLine(""asked""); Environment.Exit(0); } } catch (InvalidOperationException) {}
  }
}";

        [Fact]
        public void AListeningAddressTheHostNoLongerHasIsAskedForAgain()
        {
            string dir = FenneRelLicenceTests.NewFolder();
            // Runs the driver against PDAServer.dll in a fresh folder; the test passes only if the
            // driver printed "asked".
            Assert.Contains("asked", FenneRelLicenceTests.RunDriver(Driver, dir, "PDAServer.dll", "", out _));
            Directory.Delete(dir, true);
        }
    }
}
