/*
 * Tests the PDA server's IPdaServiceInterface the way an online PDA reaches it. The constructor
 * polls FarmAgentConnector until farm 1's import/export server instance can be had. The
 * PdaServerFixture shared by the PdaServer collection gives access to the PDBs of process
 * controllers 1 and 2 through server.Pdb. Each test calls the PDA interface and then checks the
 * effect either on the PDB itself, in later PDA results or in this process's PenHolder,
 * AlarmHolder and PDBHandler. Tests that change a PDB's mode or connection restore it in a finally
 * block.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using ComInterfaces;
using FarmAgentConnection;
using FarmAgent;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;
using PDA_Server;
using Xunit;
using Pen = Lanrarex.Ixvario.PDBServer.BusinessEntities.Pen;
using PenLog = Lanrarex.Ixvario.PDBServer.BusinessEntities.PenLog;
using PdbManualOperation = Lanrarex.Ixvario.PDBServer.BusinessEntities.ManualOperation;
using PdbOperationMode = Lanrarex.Ixvario.PDBServer.BusinessEntities.OperationMode;
using SOFT_ALARM_CODE = Lanrarex.Ixvario.PDBServer.BusinessEntities.SOFT_ALARM_CODE;

namespace Tests
{
    /// <summary>An online PDA: finds the PDA server's ImportExportServerTCP through the FarmAgent and calls it.</summary>
    [Collection("PdaServer")]
    public class OnlinePdaTests
    {
        readonly PdaServerFixture server;
        IPdaServiceInterface pda;

        public OnlinePdaTests(PdaServerFixture server)
        {
            this.server = server;
            // pda is reassigned on each poll and stays null until the connector knows farm 1's
            // import/export server.
            FarmAgentTests.Until(() => (pda = (IPdaServiceInterface)FarmAgentConnector.Instance.getImportExportServerInstance(1)) != null);
        }

        PdaEventObject Events(int pcId)
        {
            long updated;
            // Asks as a PDA that knows nothing yet: stamp 0, alarm 0, MinValue clocks and mode
            // Stop.
            return pda.receivePdbEvents("en", pcId, 0, out updated, 0, DateTime.MinValue, DateTime.MinValue, OperationMode.Stop);
        }

        /// <summary>
        /// Reads the pen straight from the PDB; Single throws unless exactly one active pen has
        /// that id.
        /// </summary>
        Pen PdbPen(int pcId, int penId) { return ((ArrayList)server.Pdb(pcId).getAllActivePens().EntityObject).Cast<Pen>().Single(p => p.Id == penId); }

        [Fact]
        public void LogOnChecksTheUsersOfTheListedProcessControllersAndTestConnectionReachesThem()
        {
            var controllers = pda.ReturnAllProcessControllers().Cast<ProcessController>().ToArray();
            var node = FarmAgentConnector.Instance.getPDBsWithFarmId(1).Values.Cast<PDBServer>().Single(p => p.Id == 1);
            var pc = controllers.Single(c => c.ProcessControllerId == 1);
            Assert.Contains(controllers, c => c.ProcessControllerId == 2);
            // Controller 1's name is the PcName its FarmAgent node carries, and it reports farm 1
            // with two scales.
            Assert.Equal(new object[] { node.PcName, 1, 2, ProcessControllerType.FUJARASONIC }, new object[] { pc.ProcessControllerName, pc.FarmId, pc.NoOfScales, pc.ProcessControllerType });
            var users = pc.UserDataAL.Cast<UserData>().ToArray();
            Assert.Equal(new[] { "admin", "anna", "bo" }, users.Select(u => u.UserName).OrderBy(n => n));

            // The encrypted password taken from the controller's own user list logs anna on.
            Assert.Equal(ValidateLogOnResult.Succeeded, pda.LogOn("anna", users.Single(u => u.UserName == "anna").EncryptedPassword, 1, 1));
            // Another password for the same user gives UserNameAlreadyExists.
            Assert.Equal(ValidateLogOnResult.UserNameAlreadyExists, pda.LogOn("anna", EncrypterFacade.Instance.encryptString("2222"), 1, 1));
            // The same user on plant 9 gives PlantIdNotValid.
            Assert.Equal(ValidateLogOnResult.PlantIdNotValid, pda.LogOn("anna", EncrypterFacade.Instance.encryptString("1111"), 1, 9));

            Assert.Equal(Result.Succeeded, pda.TestConnection(1));
            // Process controller 9 is unknown, so nothing is done.
            Assert.Equal(Result.NotDone, pda.TestConnection(9));
        }

        [Fact]
        public void ReceivePdbEventsTranslatesTheOperationMessageAndGivesClocksModeAndSetPointThenNothingNew()
        {
            PdaEventObject events = null;
            long updated = 0;
            // Polls until both an operation message and a set point other than -1 have arrived.
            FarmAgentTests.Until(() => (events = pda.receivePdbEvents("en", 1, 0, out updated, 0, DateTime.MinValue, DateTime.MinValue, OperationMode.Stop)).OperationMessage != null
                && events.SetPoint != -1);
            Assert.Equal("New program line", events.OperationMessage);
            Assert.NotEqual(0, updated);
            Assert.Equal(OperationMode.Online, events.OperationMode);
            Assert.Equal(server.Pdb(1).getSetpoint(), events.SetPoint);
            Assert.InRange((DateTime.Now - events.Clock).TotalMinutes, 0, 2);
            // The program clock runs about half an hour behind the PDB clock: between 29.9 and
            // 31.1 minutes.
            Assert.InRange((events.Clock - events.ProgramClock).TotalMinutes, 29.9, 31.1);

            long newer;
            // Handing back the stamp, alarm id, clocks and mode from the first answer makes this a
            // poll with nothing new: no message, a stamp of 0 and the same clock.
            var again = pda.receivePdbEvents("en", 1, updated, out newer, events.Alarm == null ? 0 : events.Alarm.Id, events.ProgramClock, events.Clock, events.OperationMode);
            Assert.Null(again.OperationMessage);
            Assert.Equal(0, newer);
            Assert.Equal(events.Clock, again.Clock);
        }

        [Fact]
        public void AlarmsComeWithTheirTextHardBeforeSoftAndResetAlarmResetsThemOnThePdb()
        {
            Alarm alarm = null;
            FarmAgentTests.Until(() => (alarm = Events(1).Alarm) != null);
            Assert.Equal(AlarmType.HardAlarm, alarm.AlarmType);
            Assert.Contains(" Hard alarm: Alarm", alarm.AlarmText);
            Assert.Null(AlarmHolder.Instance.getPdbHardAlarm(-1, 1));
            // Resets each alarm shown and waits until none or a different one shows, so all hard
            // alarms are cleared before a soft one is made.
            while (alarm != null)
            {
                Assert.Equal(Result.Succeeded, pda.resetAlarm(alarm.Id, 1));
                int reset = alarm.Id;
                FarmAgentTests.Until(() => (alarm = Events(1).Alarm) == null || alarm.Id != reset);
            }

            // Created directly on PDB 1; it should come back to the PDA as a soft alarm with its
            // text.
            server.Pdb(1).createSoftAlarm(SOFT_ALARM_CODE.SOW_ADDED_LOCALLY, "1001", 0, 1, 0);
            FarmAgentTests.Until(() => (alarm = Events(1).Alarm) != null);
            Assert.Equal(AlarmType.SoftAlarm, alarm.AlarmType);
            Assert.EndsWith(" Soft alarm: Sow added", alarm.AlarmText);
            Assert.Null(AlarmHolder.Instance.getPdbSoftAlarm(-1, 1));
            Assert.Equal(Result.Succeeded, pda.resetAlarm(alarm.Id, 1));
            FarmAgentTests.Until(() => Events(1).Alarm == null);
        }

        [Fact]
        public void ChangeSetPointAndChangeOperationModeReachThePdbAndComeBackThroughItsPush()
        {
            Assert.Equal(Result.Succeeded, pda.changeSetPoint(35, 2));
            Assert.Equal(35, server.Pdb(2).getSetpoint());
            // The set point written to PDB 2 comes back to the PDA through the PDB's push.
            FarmAgentTests.Until(() => Events(2).SetPoint == 35);

            server.Pdb(2).setOperationMode(PdbOperationMode.Paused);
            FarmAgentTests.Until(() => Events(2).OperationMode == OperationMode.Paused);
            var light = new ManualEquipmentStatus(1, PdaManualOperationChanged.LightIsOn, 1);
            try
            {
                Assert.Equal(Result.Succeeded, pda.changeOperationMode(OperationMode.Auto, 2));
                // Asking for Auto shows up in the events as Online.
                FarmAgentTests.Until(() => Events(2).OperationMode == OperationMode.Online);
                // The PDB runs automatic now, so it refuses manual operations.
                Assert.Equal(Result.OperationModeNotManual, pda.changeManualOperation(2, light, "anna", "1111"));
                // AddEquipment lets the same manual operation succeed.
                Assert.Equal(Result.Succeeded, pda.changeOperationMode(OperationMode.AddEquipment, 2));
                Assert.Equal(Result.Succeeded, pda.changeManualOperation(2, light, "anna", "1111"));
            }
            finally { server.Pdb(2).setOperationMode(PdbOperationMode.Online); }
        }

        ManualEquipmentStatus[] Equipment(long lastUpdated, out long updated, Result expected = Result.Succeeded)
        {
            ArrayList list;
            // Asserts the result code here, so callers state which code they expect.
            Assert.Equal(expected, pda.receiveEquipmentStatusChange(1, lastUpdated, out updated, out list, 1));
            return list.Cast<ManualEquipmentStatus>().ToArray();
        }

        [Fact]
        public void ManualOperationListsActiveEquipmentSetsOneOnThePdbAndRollsBackWhatThePdbRefuses()
        {
            long updated, none;
            Assert.Contains(Equipment(0, out updated), s => s.PdaManualOperationChanged == PdaManualOperationChanged.LightIsOn && s.Status == 1 && s.ScaleId == 1);
            // With the stamp from the call above, nothing new is reported and the list is empty.
            Assert.Empty(Equipment(updated, out none, Result.NoNewEvents));

            Assert.Equal(Result.Succeeded, pda.changeManualOperation(1, new ManualEquipmentStatus(1, PdaManualOperationChanged.PumpDirectionForward, 1), "anna", "1111"));
            Assert.True(((PdbManualOperation)server.Pdb(1).getManualOperation(1).EntityObject).PumpDirectionForward);
            // The change made on the PDB comes back in the list of changes since that stamp.
            FarmAgentTests.Until(() => Equipment(updated, out none).Any(s => s.PdaManualOperationChanged == PdaManualOperationChanged.PumpDirectionForward));

            // The wrong password is refused, and neither the PDB nor the listed equipment shows
            // the mill running.
            Assert.Equal(Result.ACCESS_RIGHTS_ERROR, pda.changeManualOperation(1, new ManualEquipmentStatus(1, PdaManualOperationChanged.MillIsRunning, 1), "anna", "2222"));
            Assert.False(((PdbManualOperation)server.Pdb(1).getManualOperation(1).EntityObject).MillIsRunning);
            Assert.DoesNotContain(Equipment(0, out none), s => s.PdaManualOperationChanged == PdaManualOperationChanged.MillIsRunning);
            // A PDB that cannot be reached: the edit is rolled back as well.
            var pdbField = typeof(Model.PdbNode).GetField("pdbServer", BindingFlags.NonPublic | BindingFlags.Instance);
            var node = PDBHandler.Instance.getPdbNode(1);
            var pdb = pdbField.GetValue(node);
            // Points the node at a gtcp address on port 9199 for this one call; the finally puts
            // the real PDB back for later tests.
            pdbField.SetValue(node, Activator.GetObject(typeof(IGuiServiceInterface), "gtcp://localhost:9199/GuiServiceTCP"));
            try { Assert.Equal(Result.OperationFailed, pda.changeManualOperation(1, new ManualEquipmentStatus(1, PdaManualOperationChanged.MillIsRunning, 1), "anna", "1111")); }
            finally { pdbField.SetValue(node, pdb); }
            Assert.DoesNotContain(Equipment(0, out none), s => s.PdaManualOperationChanged == PdaManualOperationChanged.MillIsRunning);

            Assert.Equal(Result.Succeeded, pda.manualOperationKeepAlive(1, "anna", "1111"));
            // Process controller 9 is unknown, so the keep-alive gives NotDone.
            Assert.Equal(Result.NotDone, pda.manualOperationKeepAlive(9, "anna", "1111"));
        }

        [Fact]
        public void ReceiveUpdatedPdaPensGivesWhatChangedSinceATimeAndPensAndPenLogsAreWrittenToThePdb()
        {
            long since, none;
            ArrayList pens, sows;
            Assert.Equal(Result.Succeeded, pda.receiveUpdatedPdaPens(1, 0, out since, out pens, out sows));
            Assert.Equal(((ArrayList)server.Pdb(1).getAllActivePens().EntityObject).Cast<Pen>().Select(p => p.Id).OrderBy(i => i), pens.Cast<PdaPen>().Select(p => p.Id).OrderBy(i => i));
            Assert.NotEmpty(sows);
            Assert.All(sows.Cast<PdaSow>(), s => Assert.Equal(1, s.Pcid));
            // Asking again with the returned stamp gives no pens and no sows.
            pda.receiveUpdatedPdaPens(1, since, out none, out pens, out sows);
            Assert.Empty(pens);
            Assert.Empty(sows);

            // Edits a clone, so the holder's pen changes only once the PDB reports back.
            var pen3 = PenHolder.Instance.GetPdaPen(3, 1).clone();
            pen3.PdaWeight = 13.5;
            Assert.Equal(Result.Succeeded, pda.updatePen(pen3));
            Assert.Equal(13.5, PdbPen(1, 3).Weight);
            FarmAgentTests.Until(() => pda.receiveUpdatedPdaPens(1, since, out none, out pens, out sows) == Result.Succeeded
                && pens.Count == 1 && ((PdaPen)pens[0]).Id == 3 && ((PdaPen)pens[0]).Weight == 13.5);

            var pen4 = PenHolder.Instance.GetPdaPen(4, 1).clone();
            var stray = pen4.clone();
            // The stray is a clone of pen 4 set to process controller 7, so it shares pen 4's id.
            stray.PcId = 7;
            Assert.Equal(Result.OperationFailed, pda.updatePen(stray));
            pen4.PdaDays = 50;
            ArrayList failed;
            Assert.Equal(Result.OperationFailed, pda.updatePens(new ArrayList { pen4, stray }, out failed));
            // Only the stray fails, but it carries id 4, so the list holds 4 once, while pen4's
            // own change still reaches PDB 1.
            Assert.Equal(new object[] { 4 }, failed.ToArray());
            Assert.Equal(50, PdbPen(1, 4).Days);

            // Waits until the holder has pen 4's new days before the pen log is written.
            FarmAgentTests.Until(() => PenHolder.Instance.GetPen(4, 1).Days == 50);
            int pigs = PdbPen(1, 4).NoOfPigs;
            var time = DateTime.Now;
            // A pen log of 2 dead pigs at an average of 10.0 lowers pen 4's pig count by 2 and
            // appears among PDB 1's logs within a second either side of the call.
            Assert.Equal(Result.Succeeded, pda.updateWithPenlog(new PdaPenlog(4, "", 2, 10.0, 0, 0, 0, 0, 1)));
            Assert.Equal(pigs - 2, PdbPen(1, 4).NoOfPigs);
            var logs = ((Hashtable)server.Pdb(1).FDB_getPenLogs(time.AddSeconds(-1), DateTime.Now.AddSeconds(1)).EntityObject).Values.Cast<PenLog>();
            Assert.Contains(logs, l => l.PenId == 4 && l.NoOfDead == 2 && l.AvgWeightOfDead == 10.0);
        }
    }
}
