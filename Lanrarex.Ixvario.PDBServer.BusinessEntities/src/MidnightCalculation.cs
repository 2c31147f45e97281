/*
 * Defines a ProgramLine that fixes the digital agitator speed at STOP and otherwise carries only
 * id, type, step number, process number and active flag. One constructor takes the type as an int
 * and casts it, the other takes a ProgramLineType. In both cases the Type setter rejects any value
 * that is not a defined member. clone overrides the base version and returns a new instance built
 * from those five values. Activity, type string, scale and analog speed therefore return to their
 * base defaults in the copy.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class MidnightCalculation : ProgramLine, System.Runtime.Serialization.ISerializable
	{
		public MidnightCalculation() 
		{
		}

		/// <summary>
		/// Constructor. Datafields UpdateQue, ButtonReadAddress of class ProgramLine is not used
		/// in this constructor,
		/// </summary>
		public MidnightCalculation(int id, int type, int stepNumber,
			int fK_ProgramProcess_Number, int isActive)
		{
			this.Id = id;
			// Replaces the base default of MIDDLE.
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			// The int is cast without a check; a number with no matching member throws
			// DataValidatingException in the setter.
			this.Type = (ProgramLineType) type;
			this.StepNumber = stepNumber;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}

		/// <summary>
		/// Constructor. Datafields UpdateQue, ButtonReadAddress of class ProgramLine is not used
		/// in this constructor,
		/// </summary>
		public MidnightCalculation(int id, ProgramLineType type, int stepNumber,
			int fK_ProgramProcess_Number, int isActive)
		{
			this.Id = id;
			this.DigitalAgitatorSpeed = AgitatorSpeed.STOP;
			this.Type = type;
			this.StepNumber = stepNumber;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
		}
		
		public override ProgramLine clone()
		{
			// A real copy, unlike the base clone that returns the same instance.
			return new MidnightCalculation(Id, Type, StepNumber, 			
					FK_ProgramProcess_Number, IsActive);
		}	
		
		#region ISerializable Members

		public MidnightCalculation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion

	}
}
