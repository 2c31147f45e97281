using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// This class contains a specific instruction which belongs to a kind of
	/// <see cref="ProgramLine"/> object. A <see cref="Pause"/> object has all the properties
	/// of a <see cref="ProgramLine"/> object but also includes the ability to set a time for the
	/// pause.
	/// </summary>
	/// <remarks>
	/// In the setters of the class variables it is checked if the values are in some range. This is to both be sure
	/// that only valid values is inserted into the objects and also that only valid values are inserted into the database.
	/// </remarks>
	/// <exception cref="DataValidatingException">If one of the values in the <see cref="Pause"/> object is outside the designed range.</exception>
	[Serializable]
	public class Pause : ProgramLine,  ISerializable
	{
		private Int32 pauseTimeInMinutes;
		/// <summary>
		/// Constructor for the <see cref="Pause"/> class.
		/// This does not surt a transaction towards the database.
		/// </summary>
		public Pause()
		{
		}
		/// <summary>
		/// The type arrives as a raw Int32 and is cast to ProgramLineType with no check that it
		/// names a defined member. The agitator is always set to STOP, because this overload has no
		/// agitator parameter.
		/// </summary>
		public Pause(Int32 id, Int32 type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 pauseTimeInMinutes)
		{
			Id = id;
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			Type = (ProgramLineType)type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			PauseTimeInMinutes = pauseTimeInMinutes;
		}
/// <summary>
/// PauseTimeInMinutes
/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 99.
		/// </exception>
		public Int32 PauseTimeInMinutes
		{
			get
			{
				// The getter checks the range again, so a field that got a value without passing
				// the setter throws on read instead of handing back an out-of-range pause. A
				// default-constructed Pause reads 0, which passes.
				if(0 > this.pauseTimeInMinutes || this.pauseTimeInMinutes > 99)
				{
					throw new DataValidatingException("\nPauseTimeInMinutes property not between 0 and 99.", "Pause_PauseTimeInMinutes");
				}
				return this.pauseTimeInMinutes;
			}
			set
			{
				// Both ends are inclusive: 0 and 99 are accepted, and -1 and 100 throw before the
				// field changes.
				if(0 > value || value > 99)
				{
					throw new DataValidatingException("\nPauseTimeInMinutes set value not between 0 and 99. Value was " + value + ".", "Pause_PauseTimeInMinutes");
				}
				this.pauseTimeInMinutes = value;
			}
		}
		/// <summary>
		/// This overload leaves Id and DigitalAgitatorSpeed at whatever the base class gives them.
		/// Use it for a line that has no database id yet.
		/// </summary>
		public Pause(ProgramLineType type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 pauseTimeInMinutes)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.PauseTimeInMinutes = pauseTimeInMinutes;
		}
		/// <summary>
		/// This is the overload that clone uses. DigitalAgitatorSpeed is set to STOP here as well,
		/// so a copy always carries STOP whatever the source held.
		/// </summary>
		public Pause(Int32 id, ProgramLineType type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 pauseTimeInMinutes)
		{
			Id = id;
			DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			PauseTimeInMinutes = pauseTimeInMinutes;
		}
		#region Clone
		/// <summary>
		/// Clone of the <see cref="Pause"/> class.
		/// </summary>
		public override ProgramLine clone()
		{
			// Each value is read through its property getter, so cloning throws
			// DataValidatingException if any stored value is out of range.
			return new Pause(Id, Type, StepNumber, ScaleId, FK_ProgramProcess_Number, IsActive, PauseTimeInMinutes);
		}
		#endregion
		#region Serialization Code
		/// <summary>
		/// Constructor that allows a <see cref="Pause"/> object to be deserialized
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public Pause(SerializationInfo info, StreamingContext context)
		{
			// Field values are restored by the helper rather than through the setters in this
			// class, so the setters' range checks are not run here. The getters still check on the
			// first read.
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Method called when serializing a <see cref="Pause"/> object
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The helper is given the whole object. A field added later is written only if the
			// helper picks it up.
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
