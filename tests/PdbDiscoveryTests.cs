/*
 * Exercises how the PDA server follows the PDB servers of its farm. A PDB server with id 3 on farm
 * 1 is started in its own application domain. It must then appear in PDBHandler and in the pen and
 * sow caches, and it must disappear from them once it is stopped. Join waits for a clean start,
 * starts the host and waits until its data is cached; if that wait fails, it stops the host before
 * rethrowing. The second test calls the hosted GuiService and polls each holder until the pushed
 * change arrives. The tests work on shared singletons, and their shared collection keeps them from
 * running alongside the other server tests.
 */
using System;
using System.Collections;
using System.Linq;
using PdaPen = Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities.PdaPen;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using PDA_Server;
using PdbServer;
using Xunit;
using AlarmType = Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc.AlarmType;
using PdaManualOperationChanged = Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc.PdaManualOperationChanged;
using PdaOperationMode = Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc.OperationMode;

namespace Tests
{
    /// <summary>A PDB server that comes to the farm is loaded, one that leaves is dropped, and what it pushes reaches the caches.</summary>
    [Collection("PdaServer")]
    public class PdbDiscoveryTests
    {
        /// <summary>
        /// Id of the PDB server these tests start; its port is 9100 + 3 = 9103.
        /// </summary>
        const int Id = 3;

        /// <summary>
        /// Loaded means the handler lists the id and holds its node, and the caches hold pen 4 of
        /// PC 3 and sow "3002".
        /// </summary>
        static bool Loaded()
        {
            return PDBHandler.Instance.PdbIds.Contains(Id) && PDBHandler.Instance.getPdbNode(Id) != null
                && PenHolder.Instance.GetPen(4, Id) != null && PenHolder.Instance.GetSow("3002") != null;
        }

        /// <summary>
        /// Dropped negates every check of Loaded, so a partial unload does not count as dropped.
        /// </summary>
        static bool Dropped()
        {
            return !PDBHandler.Instance.PdbIds.Contains(Id) && PDBHandler.Instance.getPdbNode(Id) == null
                && PenHolder.Instance.GetPen(4, Id) == null && PenHolder.Instance.GetSow("3002") == null;
        }

        static PdbServerHost Join()
        {
            // Waiting for Dropped first ensures that a PDB 3 left over from another test is gone
            // before this one starts.
            FarmAgentTests.Until(Dropped);
            PdbServerHost pdb = PdbServerHost.StartInOwnDomain(Id, 1, "Farm", 9100 + Id);
            try
            {
                FarmAgentTests.Until(Loaded);
            }
            catch (Exception)
            {
                pdb.Stop();
                // Rethrows the original exception once the host is stopped, so a failed load
                // leaves no server running.
                throw;
            }
            return pdb;
        }

        [Fact]
        public void APdbOfTheFarmThatRegistersIsLoadedAndDroppedWhenItLeaves()
        {
            // A PDB of farm 2 runs at the same time, and it must never be loaded by this farm's
            // server.
            PdbServerHost otherFarm = PdbServerHost.StartInOwnDomain(4, 2, "Other", 9104);
            PdbServerHost pdb = Join();
            long since, none;
            ArrayList pens, sows;
            try
            {
                Assert.Equal("Pen 4", PenHolder.Instance.GetPen(4, Id).Name);
                // The returned since value is kept and handed back in the call made after the PDB
                // leaves.
                PenHolder.Instance.GetUpdatedPdaPenAndSowList(Id, 0, out since, out pens, out sows);
                Assert.Equal(2, PenHolder.Instance.GetSow("3002").PenId);
                // Attached: the alarm it pushes to attached clients is held.
                FarmAgentTests.Until(() => AlarmHolder.Instance.getAlarm(Id) != null);
                Assert.False(PDBHandler.Instance.PdbIds.Contains(4));
            }
            finally
            {
                pdb.Stop();
                otherFarm.Stop();
            }
            // After Stop, the handler entry, the node and the cached pen and sow must all be
            // cleared.
            FarmAgentTests.Until(Dropped);
            // Its pens reach the online PDAs as inactive.
            PenHolder.Instance.GetUpdatedPdaPenAndSowList(Id, since, out none, out pens, out sows);
            Assert.Contains(pens.Cast<PdaPen>(), p => p.Id == 4 && !p.IsActive);
            // PDB 1 and its pen 4 stay loaded, so dropping one PDB leaves the others untouched.
            Assert.True(PDBHandler.Instance.PdbIds.Contains(1));
            Assert.NotNull(PenHolder.Instance.GetPen(4, 1));
        }

        [Fact]
        public void WhatAPdbPushesReachesTheCaches()
        {
            PdbServerHost pdb = Join();
            try
            {
                GuiService service = pdb.Service;
                // Pushed on attach and subscription: the hard alarm of its data, both clocks, the operation message.
                FarmAgentTests.Until(() => AlarmHolder.Instance.getAlarm(Id) != null && AlarmHolder.Instance.getAlarm(Id).AlarmType == AlarmType.HardAlarm);
                FarmAgentTests.Until(() => ProgramClockHolder.Instance.getProgramClock(Id).Ticks != 0);
                // The two clocks are expected to be about 30 minutes apart; the 29 to 31 range
                // allows for time passing between the reads.
                Assert.InRange((ClockHolder.Instance.getClock(Id) - ProgramClockHolder.Instance.getProgramClock(Id)).TotalMinutes, 29, 31);
                long ticks = 0;
                FarmAgentTests.Until(() => OperationMessageHolder.Instance.getOperationMessage(Id, out ticks) != null && ticks > 0);
                Assert.Equal(PROGRAMLINE_STATUS_MESSAGE.PROGRAMLINE_NEW, OperationMessageHolder.Instance.getOperationMessage(Id, out ticks).ProgramLineStatusMessage);

                // Works on a clone, so the cached pen changes only when the update comes back
                // through the push.
                Pen pen = PenHolder.Instance.GetPen(1, Id).clone();
                pen.NoOfPigs = 9;
                Assert.True(service.updatePenFromImportExportServer(pen, true).Succeed);
                FarmAgentTests.Until(() => PenHolder.Instance.GetPen(1, Id).NoOfPigs == 9);

                Sow sow = PenHolder.Instance.GetSow("3001").clone();
                sow.PenId = 3;
                Assert.True(service.updateSowFromImportExportServer(sow).Succeed);
                FarmAgentTests.Until(() => PenHolder.Instance.GetSow("3001").PenId == 3);

                HardAlarm hardAlarm = new HardAlarm();
                hardAlarm.AlarmDescription = HARD_ALARM_DESCRIPTION.UNKNOWN_HARD_ALARM;
                Assert.True(service.resetHardAlarm(hardAlarm).Succeed);
                // After the hard alarm is reset and a soft alarm is created, the held alarm for
                // this PDB must turn into a soft one.
                service.createSoftAlarm(SOFT_ALARM_CODE.SOW_MOVED_FROM, "3001", 0, 3, 1);
                FarmAgentTests.Until(() => AlarmHolder.Instance.getAlarm(Id) != null && AlarmHolder.Instance.getAlarm(Id).AlarmType == AlarmType.SoftAlarm);

                // The mode is set as the PDB's OperationMode and read back as the PDA-side
                // OperationMode, so Paused must be carried across both types.
                service.setOperationMode(OperationMode.Paused);
                FarmAgentTests.Until(() => OperationModeHolder.Instance.getOperationMode(Id) == PdaOperationMode.Paused);

                // The light starts out on for scale 1, which is what makes the later switch-off
                // observable.
                Assert.True(PDBHandler.Instance.getPdbNode(Id).ManualOperationScale1.ManualOperation.LightIsOn);
                ManualOperation operation = new ManualOperation();
                operation.ScaleNo = 1;
                // Sends a new operation for scale 1 with LightIsOn named as the changed field; the
                // light is then expected to go off in the cached node.
                Assert.True(service.updateManualOperation(new ClientLogin("anna", "1111"), operation, PdaManualOperationChanged.LightIsOn).Succeed);
                FarmAgentTests.Until(() => !PDBHandler.Instance.getPdbNode(Id).ManualOperationScale1.ManualOperation.LightIsOn);
            }
            finally
            {
                pdb.Stop();
            }
        }
    }
}
