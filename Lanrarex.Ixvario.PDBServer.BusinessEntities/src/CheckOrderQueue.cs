/*
 * A program line that adds five integer settings to the ProgramLine base fields: an intake target,
 * a pause target, a from/to id pair and a PC id. Instances are built from database column values
 * through the long constructor and copied by clone. They cross a serialization boundary through
 * SerializationHelper, which is handed the whole object in both directions.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities{
	[Serializable]
	public class CheckOrderQueue: ProgramLine, ISerializable  {
		//Inner variables


		private int goToIntake;
		private int goToPause;
		private int checkFromId;

		private int checkToId;
		private int pcid;

		public CheckOrderQueue()
		{}
		/// <summary>
		/// Constructor
		/// </summary>
		public CheckOrderQueue(int dbId, int dbType, 
			int dbStepNumber, int dbScaleId, 
			int dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, 
			int dbFK_ProgramProcess_Number, int dbIsActive,
			int dbGoToIntake, int dbGoToPause, 
			int dbCheckFromId, int dbCheckToId ,int dbPcid )
		{
			this.Id = dbId;
			// dbType is cast straight to ProgramLineType with no check here, so the number is
			// stored as given whether or not it names a member.
			this.Type = (ProgramLineType)dbType;
			this.StepNumber = dbStepNumber;
			this.ScaleId = dbScaleId;
			this.FK_ProgramProcess_Number = dbFK_ProgramProcess_Number;
			this.IsActive = dbIsActive;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.AnalogAgitatorSpeed = 0;
			this.GoToIntake = dbGoToIntake;
			this.GoToPause = dbGoToPause;
			this.CheckFromId = dbCheckFromId;
			this.CheckToId = dbCheckToId;
			this.Pcid = dbPcid;
			
		}


		public int GoToIntake		{get{return goToIntake;}		set{goToIntake = value;}}
		public int GoToPause		{get{return goToPause;}			set{goToPause = value;}	}
		public int CheckFromId		{get{return checkFromId;}		set{checkFromId = value;}}
		public int CheckToId		{get{return checkToId;}			set{checkToId = value;}	}
		public int Pcid				{get{return pcid;}	set{pcid = value;}	}

		/// <summary>
		/// Returns a Clone of this CheckOrderQueue.
		/// </summary>
		/// <returns>A copy of the same type.</returns>
		public override ProgramLine clone(){
			// clone goes back through the database constructor, casting the enums to int so that
			// one signature serves both callers. Any field added to this class must be added to
			// that constructor and to this call, or copies will not carry it.
			return new CheckOrderQueue(Id ,(int)Type ,StepNumber, ScaleId, 
				(int)DigitalAgitatorSpeed, AnalogAgitatorSpeed, FK_ProgramProcess_Number, 
				IsActive, GoToIntake, GoToPause, CheckFromId, CheckToId ,Pcid);
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		public CheckOrderQueue(SerializationInfo info, StreamingContext context) {
			// Nothing is set in this body, so every field keeps its default until
			// SerializationHelper assigns it from info.
			SerializationHelper.deserializeObject(info, this);
		}


		/// <summary>
		/// Serialization method
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			SerializationHelper.serializeObject(info, this);
		}

	}
}
