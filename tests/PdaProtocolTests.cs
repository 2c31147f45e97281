/*
 * Drives the PDA server's TCP protocol the way a PDA or the web front end would, one Wire per
 * request, and checks the answers against the PDBs reached through the shared fixture and against
 * PenHolder's in-memory pens and sows. Each test sends a request name, expects it echoed back with
 * "_OK", and then exchanges strings in the order the server's handler reads them. Tests that
 * change PDB data poll with FarmAgentTests.Until until the held data and alarms catch up. Settings
 * changed on the shared XmlHandler are restored in finally blocks, because every test in the
 * collection shares one server.
 */
using System;
using System.Collections;
using Color = System.Drawing.Color;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ComInterfaces;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using PDA_Server;
using PdbServer;
using Xunit;

namespace Tests
{
    /// <summary>A PDA or the web front end on port 8888: one request per connection, BinaryWriter strings.</summary>
    sealed class Wire : IDisposable
    {
        /// <summary>
        /// The connection is made in the constructor, so each Wire carries exactly one request from
        /// handshake to close.
        /// </summary>
        readonly TcpClient client = new TcpClient();
        readonly BinaryReader reader;
        readonly BinaryWriter writer;

        public Wire(string request)
        {
            client.Connect("127.0.0.1", 8888);
            // A 20-second receive timeout makes a server that never answers fail the test with an
            // IOException instead of hanging it.
            client.ReceiveTimeout = 20000;
            reader = new BinaryReader(client.GetStream());
            writer = new BinaryWriter(client.GetStream());
            // The handshake: the server must answer the request name with that name plus "_OK", so
            // "StartPDA" must give "StartPDA_OK". Any other answer fails the constructor before
            // the test body runs.
            Assert.Equal(request + "_OK", Ask(request));
        }

        /// <summary>
        /// BinaryWriter.Write(string) prefixes the string with its length, and ReadString reads one
        /// such string, so each Ask is exactly one message out and one message in.
        /// </summary>
        public string Ask(string text) { writer.Write(text); return reader.ReadString(); }
        public void Send(string text) { writer.Write(text); }
        public string Read() { return reader.ReadString(); }
        /// <summary>
        /// Expects the next read to fail with an IOException, as it does once the server has closed
        /// its end or the 20-second timeout has passed.
        /// </summary>
        public void Closed() { Assert.ThrowsAny<IOException>(() => reader.ReadString()); }
        public void Dispose() { client.Close(); }
    }

    [Collection("PdaServer")]
    public class PdaProtocolTests
    {
        readonly PdaServerFixture server;
        public PdaProtocolTests(PdaServerFixture server) { this.server = server; }

        /// <summary>
        /// Picks the pen of PDB pdbId with the lowest id from PenHolder's combined list; First
        /// throws if that PDB holds no pens.
        /// </summary>
        static Pen FirstPen(int pdbId) { return PenHolder.Instance.PenNodeList.Values.Cast<Pen>().Where(p => p.PcId == pdbId).OrderBy(p => p.Id).First(); }
        /// <summary>
        /// Sows and PdbPen read from the PDB itself rather than from PenHolder, so they see a write
        /// before any held copy is refreshed.
        /// </summary>
        ArrayList Sows(int pdbId) { return (ArrayList)server.Pdb(pdbId).getAllSows().EntityObject; }
        /// <summary>
        /// Single throws unless exactly one active pen on that PDB has the id.
        /// </summary>
        Pen PdbPen(int pdbId, int penId) { return ((ArrayList)server.Pdb(pdbId).getAllActivePens().EntityObject).Cast<Pen>().Single(p => p.Id == penId); }

        [Fact]
        public void StartPdaSendsEncryptedUsersThenPensAndSowsAndRefusesWithoutItsSource()
        {
            // Users are read from PDB 1, the user-data source that the fixture's setup file names.
            var users = ((UserList)server.Pdb(1).getAllUserData().EntityObject).List.Cast<UserData>();
            // The key is ClientHandler's private static cryptKey, read by reflection so the test
            // can decrypt what the server sends.
            var key = (string)typeof(ClientHandler).GetField("cryptKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            using (var pda = new Wire("StartPDA"))
            {
                // The first reply is the encrypted user list: "name;password" pairs joined by "#",
                // in the order PDB 1 returns them.
                Assert.Equal(string.Join("#", users.Select(u => u.UserName + ";" + u.UserPassword)), new Encrypter().Decrypt(pda.Ask("Ready"), key));
                // The second reply holds one "#"-separated record per pen held. Each record starts
                // with the pen's id and name and ends with its PDB id, so a pen of PDB 2 ends in
                // ";2;".
                var pens = pda.Ask("Ready").Split('#');
                Assert.Equal(PenHolder.Instance.PenNodeList.Count, pens.Length);
                var pen = FirstPen(2);
                Assert.Contains(pens, r => r.StartsWith(pen.Id + ";" + pen.Name + ";") && r.EndsWith(";2;"));
                // Sow records arrive in answer to the "ReceivedOK" that acknowledges the pens,
                // each as "sowId;penId;pdbId;". The final ReceivedOK closes the exchange.
                var sows = pda.Ask("ReceivedOK").Split('#');
                var sow = (Sow)Sows(2)[0];
                Assert.Contains(sow.SowId + ";" + sow.PenId + ";2;", sows);
                pda.Send("ReceivedOK");
            }
            // Pointing the user-data source at PDB 9, which the fixture never starts, makes the
            // server answer "Ready" with the not-online error instead of users. The finally block
            // puts back 1 so later tests still get users.
            XmlHandler.Instance.UserDataPDBServerId = 9;
            try
            {
                using (var pda = new Wire("StartPDA"))
                    Assert.Equal("ObdeNix_NotOnLine_Error", pda.Ask("Ready"));
            }
            finally { XmlHandler.Instance.UserDataPDBServerId = 1; }
        }

        [Fact]
        public void UpdatePensWritesEachPenToItsPdbAndFailsAMalformedOne()
        {
            var pen = FirstPen(2);
            using (var pda = new Wire("UpdatePens"))
            {
                // A pen record has 14 ';'-separated fields ending in the PDB id. The weight is
                // sent as "31,5" and read back as 31.5, and "1.5" comes back as FixedQuantity 1.5,
                // so both the comma and the point are accepted.
                Assert.Equal("ReceivedOK", pda.Ask(string.Join(";", pen.Id, "Renamed", pen.Days + 3, "31,5", pen.NoOfSows, pen.NoOfPigs, "+", 2, 10, "1.5", 0, pen.Curve_ID, pen.Group_ID, 2)));
                // A record with only two fields, and a record naming PDB 7 (which does not run),
                // each get ObdeNixServerFailure. The connection stays open for further records.
                Assert.Equal("ObdeNixServerFailure", pda.Ask(pen.Id + ";broken"));
                Assert.Equal("ObdeNixServerFailure", pda.Ask(string.Join(";", pen.Id, "x", 1, 1, 0, 0, "+", 0, 0, 0, 0, 0, 0, 7)));
                Assert.Equal("ReceivedOK", pda.Ask("EndOfPens"));
            }
            // The values are read back from PDB 2; the two failed records after the good one must
            // not have changed it.
            var written = PdbPen(2, pen.Id);
            Assert.Equal(new object[] { "Renamed", pen.Days + 3, 31.5, '+', 1.5 }, new object[] { written.Name, written.Days, written.Weight, written.Deviation, written.FixedQuantity });
            using (var pda = new Wire("UpdatePens"))
            {
                // Sending NoPens instead of records gets no reply, and the server closes the
                // connection.
                pda.Send("NoPens");
                pda.Closed();
            }
        }

        [Fact]
        public void UpdateSowsMovesAddsAndDeletesOnTheOwningPdbs()
        {
            // The first sow of PDB 1 is moved to a pen of PDB 2 other than the pen it is in now.
            var sow = (Sow)Sows(1)[0];
            var target = PenHolder.Instance.PenNodeList.Values.Cast<Pen>().First(p => p.PcId == 2 && p.Id != sow.PenId);
            using (var pda = new Wire("UpdateSows"))
            {
                // Sow records are "sowId;penId;pdbId;action". Here 1 moves the sow to the given
                // pen and PDB, 2 adds a new sow, 3 (further down) deletes one, and an unknown
                // action such as 7 fails.
                Assert.Equal("ReceivedOK", pda.Ask(sow.SowId + ";" + target.Id + ";2;1"));
                Assert.Equal("ReceivedOK", pda.Ask("NEW1;" + target.Id + ";2;2"));
                Assert.Equal("ObdeNixServerFailure", pda.Ask("NEW1;" + target.Id + ";2;7"));
                Assert.Equal("ReceivedOK", pda.Ask("EndOfSows"));
            }
            // The move takes the sow off PDB 1 and puts it into the target pen on PDB 2.
            Assert.DoesNotContain(Sows(1).Cast<Sow>(), s => s.SowId == sow.SowId);
            Assert.Contains(Sows(2).Cast<Sow>(), s => s.SowId == sow.SowId && s.PenId == target.Id);
            Assert.Contains(Sows(2).Cast<Sow>(), s => s.SowId == "NEW1");
            // Both PDBs must get a SOW_MOVED_TO soft alarm. The alarms show up only later, so the
            // test polls for them.
            foreach (int pdb in new[] { 1, 2 })
                FarmAgentTests.Until(() => SoftAlarms(pdb).Any(a => a.AlarmCode == SOFT_ALARM_CODE.SOW_MOVED_TO));
            FarmAgentTests.Until(() => PenHolder.Instance.GetSow("NEW1") != null);
            // The web sow data catches up only after a refresh, so it is polled until each of the
            // two sows appears in the target pen and nowhere else.
            FarmAgentTests.Until(() => WebPensOfSow(sow.SowId).SequenceEqual(new[] { target.Id.ToString() }) && WebPensOfSow("NEW1").SequenceEqual(new[] { target.Id.ToString() }));
            using (var pda = new Wire("UpdateSows"))
            {
                // Deletes NEW1 from PDB 2 and moves the original sow back to PDB 1, into the pen
                // with the target's id.
                Assert.Equal("ReceivedOK", pda.Ask("NEW1;" + target.Id + ";2;3"));
                Assert.Equal("ReceivedOK", pda.Ask(sow.SowId + ";" + target.Id + ";1;1"));
                Assert.Equal("ReceivedOK", pda.Ask("EndOfSows"));
            }
            Assert.DoesNotContain(Sows(2).Cast<Sow>(), s => s.SowId == "NEW1");
            Assert.Contains(Sows(1).Cast<Sow>(), s => s.SowId == sow.SowId && s.PenId == target.Id);
            // The deleted sow must vanish from the web data, which again takes a refresh.
            FarmAgentTests.Until(() => WebPensOfSow("NEW1").Length == 0);
            using (var pda = new Wire("UpdateSows"))
            {
                // NoSows ends the exchange without records, the same way NoPens does.
                pda.Send("NoSows");
                pda.Closed();
            }
        }

        /// <summary>
        /// Reads AlarmHolder's private table of alarms, keyed by PDB id, and copies that PDB's soft
        /// alarms while holding the table's SyncRoot lock. A PDB with no entry yields an empty
        /// array.
        /// </summary>
        static SoftAlarm[] SoftAlarms(int pdbId)
        {
            var all = (Hashtable)typeof(AlarmHolder).GetField("allAlarmsHT", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AlarmHolder.Instance);
            lock (all.SyncRoot) return all.ContainsKey(pdbId) ? ((ArrayList)all[pdbId]).OfType<SoftAlarm>().ToArray() : new SoftAlarm[0];
        }

        [Fact]
        public void UpdatePenLogsInsertsEachLogInItsPdbAndFailsAMalformedOne()
        {
            var pen = FirstPen(1);
            // Logs are queried from one second before this exchange to one second after it, which
            // keeps the search to recent entries.
            var begin = DateTime.Now.AddSeconds(-1);
            using (var pda = new Wire("UpdatePenLogs"))
            {
                // A pen-log record for the chosen pen with an empty sow id. Its "2" and "40,5"
                // must reappear on PDB 1 as NoOfDead 2 and AvgWeightOfDead 40.5.
                Assert.Equal("ReceivedOK", pda.Ask(string.Join(";", pen.Id, "", 2, "40,5", 0, 0, 0, 0, 1, GeneralFunctions.CreateTimeStamp(DateTime.Now))));
                // A dead count of "two" is not a number, so this record fails while the connection
                // goes on.
                Assert.Equal("ObdeNixServerFailure", pda.Ask(pen.Id + ";;two"));
                Assert.Equal("ReceivedOK", pda.Ask("EndOfPenLogs"));
            }
            var logs = ((Hashtable)server.Pdb(1).FDB_getPenLogs(begin, DateTime.Now.AddSeconds(1)).EntityObject).Values.Cast<PenLog>();
            Assert.Contains(logs, l => l.PenId == pen.Id && l.NoOfDead == 2 && l.AvgWeightOfDead == 40.5);
            using (var pda = new Wire("UpdatePenLogs"))
            {
                pda.Send("NoPenLogs");
                pda.Closed();
            }
        }

        [Fact]
        public void LanguagesListTheSourcePdbsCodesAndSendTheTextsOfAKnownOne()
        {
            // Language codes come from PDB 1, and the server sends them joined by ';'.
            var codes = server.Pdb(1).getAllPDALanguages().Cast<string>().ToArray();
            using (var pda = new Wire("GetAllLanguages"))
            {
                Assert.Equal(string.Join(";", codes), pda.Ask("Ready"));
                pda.Send("ReceivedOK");
            }
            using (var pda = new Wire("GetLanguage"))
            {
                // A known code is answered with "Code_OK", and its texts follow after "Ready". The
                // check only looks for the PDA_PenGrid headline somewhere inside them.
                Assert.Equal("Code_OK", pda.Ask(codes[0]));
                Assert.Contains((string)((Hashtable)server.Pdb(1).getSpecificPDALanguage(codes[0])["PDA_PenGrid"])["HeadLine"], pda.Ask("Ready"));
                pda.Send("ReceivedOK");
            }
            using (var pda = new Wire("GetLanguage"))
                Assert.Equal("Code_Not_Found", pda.Ask("zz"));
        }

        static XmlDocument Xml(string text) { var doc = new XmlDocument(); doc.LoadXml(text); return doc; }

        /// <summary>
        /// With no argument, the server sends the data right after the handshake; otherwise it
        /// answers the argument. The ReceivedOK then closes the exchange.
        /// </summary>
        static string WebGet(string request, string argument)
        {
            using (var web = new Wire(request))
            {
                var text = argument == null ? web.Read() : web.Ask(argument);
                web.Send("ReceivedOK");
                return text;
            }
        }

        /// <summary>
        /// Returns the id attribute of each element that has a SowRegNum child equal to sowId. The
        /// result is empty when the web data shows the sow in no pen.
        /// </summary>
        static string[] WebPensOfSow(string sowId)
        {
            return Xml(WebGet("WebGetSowData", null)).GetElementsByTagName("SowRegNum").Cast<XmlNode>().Where(n => n.InnerText == sowId).Select(n => n.ParentNode.Attributes["id"].Value).ToArray();
        }

        /// <summary>
        /// Runs a full StartPDA exchange and keeps only the sow records; the replies with users and
        /// pens are read and dropped.
        /// </summary>
        static string[] StartPdaSows()
        {
            using (var pda = new Wire("StartPDA"))
            {
                pda.Ask("Ready");
                pda.Ask("Ready");
                var sows = pda.Ask("ReceivedOK").Split('#');
                pda.Send("ReceivedOK");
                return sows;
            }
        }

        /// <summary>
        /// A web update sends a whole XML document after the handshake and returns the server's
        /// one-line verdict.
        /// </summary>
        static string WebUpdate(string request, string document)
        {
            using (var web = new Wire(request))
                return web.Ask(document);
        }

        [Fact]
        public void WebGetsPensSowsPenLogsAndSections()
        {
            var pen = FirstPen(1);
            var pens = Xml(WebGet("WebGetPenData", null)).GetElementsByTagName("Pen").Cast<XmlElement>().ToArray();
            Assert.Equal(PenHolder.Instance.PenNodeList.Count, pens.Length);
            // The chosen pen must appear as a Pen element whose NodeId is its PDB and whose Name
            // matches.
            Assert.Contains(pens, e => e.GetAttribute("id") == pen.Id.ToString() && e["NodeId"].InnerText == "1" && e["Name"].InnerText == pen.Name);
            // In this setup, every pen reports Section_SummationUnit "0".
            Assert.All(pens, e => Assert.Equal("0", e["Section_SummationUnit"].InnerText));

            var sow = PenHolder.Instance.GetSow(((Sow)Sows(1)[0]).SowId);
            Assert.Contains(sow.PenId.ToString(), WebPensOfSow(sow.SowId));

            // The query window is sent as "begin;end", with both times made by
            // GeneralFunctions.CreateTimeStamp.
            var begin = GeneralFunctions.CreateTimeStamp(DateTime.Now.AddSeconds(-1));
            Assert.True(server.Pdb(1).insertPenLog(new PenLog { PenId = pen.Id, SowId = "", NoOfDead = 1, AvgWeightOfDead = 12.5, MovedFromNodeId = 1, TimeStamp = GeneralFunctions.CreateTimeStamp(DateTime.Now) }));
            var logs = XmlHandler.Instance.CreatePenLogObjects(WebGet("WebGetPenLogData", begin + ";" + GeneralFunctions.CreateTimeStamp(DateTime.Now.AddSeconds(1)))).Cast<PenLog>();
            Assert.Contains(logs, l => l.PenId == pen.Id && l.AvgWeightOfDead == 12.5);

            var section = Xml(WebGet("WebGetSectionData", pen.Section_Id.ToString())).GetElementsByTagName("Section").Cast<XmlElement>();
            Assert.Equal(pen.Section_Id.ToString(), Assert.Single(section).GetAttribute("id"));
            // An unknown section id gets a plain-text message instead of XML.
            Assert.Equal("Section is not active", WebGet("WebGetSectionData", "999"));
        }

        [Fact]
        public void WebUpdatesPensAndPenLogsInTheirPdbsAndRefusesMalformedDocuments()
        {
            var pen = FirstPen(2);
            var doc = Xml(WebGet("WebGetPenData", null));
            // Removes every Pen element except the chosen pen of PDB 2, so the update writes only
            // that pen. ToArray is needed because GetElementsByTagName returns a live list, and
            // removing nodes while iterating it would skip elements.
            foreach (var other in doc.GetElementsByTagName("Pen").Cast<XmlElement>().Where(e => e.GetAttribute("id") != pen.Id.ToString() || e["NodeId"].InnerText != "2").ToArray())
                other.ParentNode.RemoveChild(other);
            doc.GetElementsByTagName("Days")[0].InnerText = (pen.Days + 7).ToString();
            Assert.Equal("UpdatedOK", WebUpdate("WebUpdateWithPens", doc.OuterXml));
            Assert.Equal(pen.Days + 7, PdbPen(2, pen.Id).Days);
            // A pen element that lacks the fields the server parses makes the whole document be
            // refused.
            Assert.Equal("Pens had wrong format or was not present", WebUpdate("WebUpdateWithPens", "<Data><Pen id=\"1\"><Name>x</Name></Pen></Data>"));

            var logged = FirstPen(1);
            var log = new PenLog { PenId = logged.Id, SowId = "", NoOfDead = 1, AvgWeightOfDead = logged.Weight, MovedFromNodeId = 1, TimeStamp = GeneralFunctions.CreateTimeStamp(DateTime.Now) };
            Assert.Equal("UpdatedOK", WebUpdate("WebUpdateWithPenLogs", XmlHandler.Instance.MakePenLogsXmlString(new ArrayList { log })));
            // One dead in a pen log lowers that pen's pig count on its PDB by one, so 20 pigs
            // become 19.
            Assert.Equal(logged.NoOfPigs - 1, PdbPen(1, logged.Id).NoOfPigs);
            // A pen log with a sow id and one dead removes that sow from PDB 2. PDA clients stop
            // seeing it only after a refresh, so StartPDA is polled.
            var dead = Sows(2).Cast<Sow>().First(s => s.SowId.StartsWith("2"));
            var deadLog = new PenLog { PenId = dead.PenId, SowId = dead.SowId, NoOfDead = 1, MovedFromNodeId = 2, TimeStamp = GeneralFunctions.CreateTimeStamp(DateTime.Now) };
            Assert.Equal("UpdatedOK", WebUpdate("WebUpdateWithPenLogs", XmlHandler.Instance.MakePenLogsXmlString(new ArrayList { deadLog })));
            Assert.DoesNotContain(Sows(2).Cast<Sow>(), s => s.SowId == dead.SowId);
            FarmAgentTests.Until(() => !StartPdaSows().Any(r => r.StartsWith(dead.SowId + ";")));
            // MovedToNodeId 1 and MovedToId 5 bring the new sow NEW2 into pen 5 of PDB 1.
            var arrival = new PenLog { PenId = 1, SowId = "NEW2", MovedToId = 5, MovedToNodeId = 1, MovedFromNodeId = 2, TimeStamp = GeneralFunctions.CreateTimeStamp(DateTime.Now) };
            Assert.Equal("UpdatedOK", WebUpdate("WebUpdateWithPenLogs", XmlHandler.Instance.MakePenLogsXmlString(new ArrayList { arrival })));
            Assert.Contains(Sows(1).Cast<Sow>(), s => s.SowId == "NEW2" && s.PenId == 5);
            Pen primary, secondary;
            // CreatePens called for pen 99 must give a null primary pen.
            PenHolder.Instance.CreatePens(new PenLog { PenId = 99, MovedFromNodeId = 1, NoOfDead = 1 }, out primary, out secondary);
            Assert.Null(primary);
            // A PenLog element that holds only a pen id is refused.
            Assert.Equal("PenLogs had wrong format or was not present", WebUpdate("WebUpdateWithPenLogs", "<Data><PenLog><PenId>1</PenId></PenLog></Data>"));
        }

        [Fact]
        public void PdaSourceComboSavesTheChosenPdbAndTheLabelBlinksWhileItIsAbsent()
        {
            var form = server.Form;
            var combo = (ComboBox)form.Controls.Find("comboBoxServerIds", true)[0];
            var label = (Label)form.Controls.Find("labelComboHeader", true)[0];
            // The source watcher runs on its own thread and must reach the controls through the form's thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                form.Invoke((MethodInvoker)(() =>
                {
                    // Control.OnClick is protected, so it is invoked by reflection on the form's
                    // thread. The click must fill the combo with the running PDB ids, 1 and 2.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
                    Assert.Equal(new[] { 1, 2 }, combo.Items.Cast<int>().OrderBy(i => i));
                    combo.SelectedItem = 2;
                }));
                // Choosing 2 writes it to the setup file at once.
                Assert.Contains("<UserDataPDBServer>2</UserDataPDBServer>", File.ReadAllText(server.SetupFile));
                // Once PDB 2 stops, the label must turn red within 30 seconds. A new host for PDB
                // 2 must turn it black again, with the combo still showing 2.
                server.Hosts[2].Stop();
                FarmAgentTests.Until(() => label.ForeColor == Color.Red, 30000);
                server.Hosts[2] = PdbServerHost.StartInOwnDomain(2, 1, "Farm", 9112);
                FarmAgentTests.Until(() => label.ForeColor == Color.Black && combo.Text == "2");
            }
            finally
            {
                // The finally block sets the user-data source back to 1 and saves it, because the
                // whole collection shares the setup file.
                Control.CheckForIllegalCrossThreadCalls = false;
                XmlHandler.Instance.UserDataPDBServerId = 1;
                XmlHandler.Instance.SaveSettings();
            }
        }

        /// <summary>
        /// Each view window lists its content in a ListBox named listBox.
        /// </summary>
        static string[] Lines(Form window) { return ((ListBox)window.Controls["listBox"]).Items.Cast<string>().ToArray(); }

        [Fact]
        public void ViewMenuWindowsShowTheHeldPenPensSowsAndPenLogs()
        {
            // A pen with sows is chosen so the single-pen window has lines to compare. The
            // inserted log of 3 dead gives the pen-log window a line to find.
            var pen = PenHolder.Instance.PenNodeList.Values.Cast<Pen>().First(p => p.SowHT.Count > 0);
            Assert.True(server.Pdb(pen.PcId).insertPenLog(new PenLog { PenId = pen.Id, SowId = "", NoOfDead = 3, MovedFromNodeId = pen.PcId, TimeStamp = GeneralFunctions.CreateTimeStamp(DateTime.Now) }));
            server.Form.Invoke((MethodInvoker)(() =>
            {
                var before = Application.OpenForms.Cast<Form>().ToArray();
                // Clicks the first four items of the first menu. Subtracting the windows that were
                // open before the clicks leaves exactly the windows they opened.
                foreach (var item in server.Form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Take(4))
                    item.PerformClick();
                var shown = Application.OpenForms.Cast<Form>().Except(before).ToArray();
                try
                {
                    var single = shown.OfType<ShowASinglePenForm>().Single();
                    // The single-pen window looks a pen up by the key from
                    // getHashKeyForImportExportServer.
                    single.Controls["textBox"].Text = pen.getHashKeyForImportExportServer().ToString();
                    ((Button)single.Controls["showPenButton"]).PerformClick();
                    Assert.EndsWith(": " + pen.Name, single.Controls["labelName"].Text);
                    Assert.Equal(pen.SowHT.Keys.Cast<string>().OrderBy(k => k), Lines(single).OrderBy(k => k));
                    var lists = shown.OfType<ShowPensOrSowsForm>().ToDictionary(f => f.Text, Lines);
                    // The pens and sows windows show exactly the records of the PDA transfer data,
                    // one per line.
                    Assert.Equal(PenHolder.Instance.GetPenTransferData().Split('#'), lists["Pens"]);
                    Assert.Equal(PenHolder.Instance.GetSowTransferData().Split('#'), lists["Sows"]);
                    Assert.Contains(Lines(shown.OfType<ShowPenLogsForm>().Single()), l => l.StartsWith("PDB " + pen.PcId + ": ") && l.Contains(" pen " + pen.Id + " sow  dead 3 "));
                }
                finally
                {
                    // Closes only the windows this test opened, even when an assertion fails.
                    foreach (var window in shown) window.Close();
                }
            }));
        }
    }
}
