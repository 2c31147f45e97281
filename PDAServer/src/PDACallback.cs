/*
 * Relays the changes that the PDB servers push over remoting to local subscribers. Each
 * IGuiCallbackInterface method raises one event with its arguments unchanged, on the thread that
 * made the call. When an event has no handler, its method drops the notification, so a subscriber
 * that attaches later misses every earlier change.
 */
using System;

using ComInterfaces;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace Server_Communicator
{
	/// <summary>
	/// The callback the PDA server attaches to each PDB server; one instance serves all of them.
	/// Each change a PDB server pushes is handed on as the event named beside its method.
	/// </summary>
	public class PDACallback : MarshalByRefObject, IGuiCallbackInterface
	{
		/// <summary>
		/// Pen and sow delegates carry the id of the PDB server that sent the change; the others
		/// carry the process controller's id instead.
		/// </summary>
		public delegate void PenReceived(int pdbId, Pen pen);
		public delegate void SowUpdateReceived(int pdbId, Sow sow);
		public delegate void SowInsertReceived(int pdbId, Sow sow);
		public delegate void SowDeleteReceived(int pdbId, Sow sow);
		public delegate void ProgramlineStatusReceived(OperationMessage message, int processControllerId);
		public delegate void AddNewHardAlarm(HardAlarm hardAlarm, int processControllerId);
		public delegate void AddNewSoftAlarm(SoftAlarm softAlarm, int processControllerId);
		public delegate void ClockChanged(DateTime time, int processControllerId);
		public delegate void ProgramClockChanged(DateTime time, int processControllerId);
		public delegate void OperationModeChanged(OperationMode operationMode, int processControllerId);
		public delegate void ManualOperationChanged(ManualOperation manualOperation, int processControllerId);

		/// <summary>
		/// Subscribers attach here; each event is raised only by the one method below whose
		/// arguments match its delegate.
		/// </summary>
		public event PenReceived penReceived;
		public event SowUpdateReceived sowUpdateReceived;
		public event SowInsertReceived sowInsertReceived;
		public event SowDeleteReceived sowDeleteReceived;
		public event ProgramlineStatusReceived programlineStatusReceived;
		public event AddNewHardAlarm addNewHardAlarm;
		public event AddNewSoftAlarm addNewSoftAlarm;
		public event ClockChanged pdbClockChanged;
		public event ProgramClockChanged pdbProgramClockChanged;
		public event OperationModeChanged pdbOperationModeChanged;
		public event ManualOperationChanged pdbManualOperationChanged;

		public void penChanged(int pdbId, Pen pen)
		{
			if (this.penReceived != null)
				this.penReceived(pdbId, pen);
		}

		/// <summary>
		/// Update, insert and delete of a sow go to three separate events, so a subscriber that
		/// tracks sows must attach to all three to stay in step.
		/// </summary>
		public void sowUpdated(int pdbId, Sow sow)
		{
			if (this.sowUpdateReceived != null)
				this.sowUpdateReceived(pdbId, sow);
		}

		public void sowInserted(int pdbId, Sow sow)
		{
			if (this.sowInsertReceived != null)
				this.sowInsertReceived(pdbId, sow);
		}

		public void sowDeleted(int pdbId, Sow sow)
		{
			if (this.sowDeleteReceived != null)
				this.sowDeleteReceived(pdbId, sow);
		}

		/// <summary>
		/// From here on, process-controller notifications pass the controller's id last, after the
		/// message or value.
		/// </summary>
		public void programlineStatusChanged(OperationMessage message, int pcId)
		{
			if (this.programlineStatusReceived != null)
				this.programlineStatusReceived(message, pcId);
		}

		public void hardAlarmAdded(HardAlarm alarm, int pcId)
		{
			if (this.addNewHardAlarm != null)
				this.addNewHardAlarm(alarm, pcId);
		}

		public void softAlarmAdded(SoftAlarm alarm, int pcId)
		{
			if (this.addNewSoftAlarm != null)
				this.addNewSoftAlarm(alarm, pcId);
		}

		/// <summary>
		/// The controller clock and the program clock are separate events; a handler for one does
		/// not see the other.
		/// </summary>
		public void clockChanged(DateTime clock, int pcId)
		{
			if (this.pdbClockChanged != null)
				this.pdbClockChanged(clock, pcId);
		}

		public void programClockChanged(DateTime clock, int pcId)
		{
			if (this.pdbProgramClockChanged != null)
				this.pdbProgramClockChanged(clock, pcId);
		}

		public void operationModeChanged(OperationMode mode, int pcId)
		{
			if (this.pdbOperationModeChanged != null)
				this.pdbOperationModeChanged(mode, pcId);
		}

		public void manualOperationChanged(ManualOperation operation, int pcId)
		{
			if (this.pdbManualOperationChanged != null)
				this.pdbManualOperationChanged(operation, pcId);
		}

		/// <summary>
		/// No lease: the PDB servers may call back for as long as the program runs.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// Null gives an infinite lease, so remoting never disconnects this object however long
			// the PDB servers stay silent.
			return null;
		}
	}
}
