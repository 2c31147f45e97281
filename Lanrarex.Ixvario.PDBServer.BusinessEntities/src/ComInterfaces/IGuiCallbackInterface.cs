/*
 * Declares the calls a client implements to receive changes pushed by the server. Pen and sow
 * changes name their source by pdbId; alarms, clocks, modes and manual operations name it by pcId.
 */
using System;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace ComInterfaces
{
    /// <summary>
    /// What a PDB server calls to push its changes to an attached client.
    /// </summary>
    public interface IGuiCallbackInterface
    {
        /// <summary>
        /// The pdbId comes first and the changed object second.
        /// </summary>
        void penChanged(int pdbId, Pen pen);
        void sowUpdated(int pdbId, Sow sow);
        void sowInserted(int pdbId, Sow sow);
        void sowDeleted(int pdbId, Sow sow);
        /// <summary>
        /// From here on, the changed object comes first and the pcId last.
        /// </summary>
        void programlineStatusChanged(OperationMessage message, int pcId);
        void hardAlarmAdded(HardAlarm alarm, int pcId);
        void softAlarmAdded(SoftAlarm alarm, int pcId);
        void clockChanged(DateTime clock, int pcId);
        void programClockChanged(DateTime clock, int pcId);
        void operationModeChanged(OperationMode mode, int pcId);
        void manualOperationChanged(ManualOperation operation, int pcId);
    }
}
