/*
 * Builds one shared environment for the "PdaServer" test collection: the FarmAgent engine, PDB
 * hosts 1 and 2 of farm 1 (each in its own domain, on ports 9101 and 9102), and the PDA server's
 * MainForm on its own STA thread. The setup file is written, and XmlHandler pointed at it, before
 * MainForm is created, because the server reads its settings from that file. The constructor
 * returns only once the form exists and PDBHandler sees both PDBs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ComInterfaces;
using FarmAgentEngine;
using PDA_Server;
using PdbServer;
using Xunit;

namespace Tests
{
    /// <summary>FarmAgent's engine, stand-in PDBs 1 and 2 of farm 1 and the PDA server (behind the licence check) in one process.</summary>
    public sealed class PdaServerFixture : IDisposable
    {
        public MainForm Form { get; private set; }
        /// <summary>
        /// Indexed by PDB id, so slot 0 stays empty.
        /// </summary>
        public readonly PdbServerHost[] Hosts = new PdbServerHost[3];
        public readonly string SetupFile = Path.GetFullPath("PDAServerSetup.xml");

        public PdaServerFixture()
        {
            // Lists PC ids 1, 2 and 3 before anything starts.
            File.WriteAllText("LEGAL_PCIDS.txt", "1;2;3");
            Assert.NotNull(FarmAgentObjectHolder.Instance);
            for (int id = 1; id <= 2; id++)
                Hosts[id] = PdbServerHost.StartInOwnDomain(id, 1, "Farm", 9100 + id);
            // Resets the file's attributes left from an earlier run so the write below can
            // succeed.
            if (File.Exists(SetupFile)) File.SetAttributes(SetupFile, FileAttributes.Normal);
            File.WriteAllText(SetupFile, "<PDAServerSetup><UserDataPDBServer>1</UserDataPDBServer><UserDataFarmId>1</UserDataFarmId><IP>127.0.0.1</IP></PDAServerSetup>");
            // The test host's StartupPath is the SDK's; the setup file the server reads and saves is this one.
            typeof(XmlHandler).GetField("pDAServerSetupXmlFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(XmlHandler.Instance, SetupFile);
            var ready = new ManualResetEvent(false);
            // The thread is a background thread, so the test process can exit without closing the
            // form. ready is set before Application.Run, so the wait ends as soon as Form is
            // assigned.
            var ui = new Thread(() => { Form = new MainForm(); ready.Set(); Application.Run(Form); }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ready.WaitOne(60000), "MainForm did not start");
            FarmAgentTests.Until(() => PDBHandler.Instance.PdbIds.Contains(1) && PDBHandler.Instance.PdbIds.Contains(2));
        }

        /// <summary>
        /// Returns the service interface of the PDB that PDBHandler holds under that id.
        /// </summary>
        public IGuiServiceInterface Pdb(int id) { return PDBHandler.Instance.getPdbNode(id).PdbServer; }

        /// <summary>
        /// Only resets the setup file's attributes; the form and the hosts end with the process.
        /// </summary>
        public void Dispose() { File.SetAttributes(SetupFile, FileAttributes.Normal); }
    }

    [CollectionDefinition("PdaServer")]
    public class PdaServerCollection : ICollectionFixture<PdaServerFixture> { }
}
