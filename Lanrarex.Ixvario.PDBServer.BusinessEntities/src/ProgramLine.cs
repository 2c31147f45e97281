/*
 * Holds the settings shared by program lines. Each numeric or enum property checks its range or
 * enum membership in both the setter and the getter and throws DataValidatingException with a
 * message and a key naming the class and property. String setters remove apostrophes before
 * storing. Lines order by StepNumber through CompareTo. The base clone returns the same instance,
 * so a subclass needs its own override to get a separate copy.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	/// <summary>
	/// Abstract base class for program lines.
	/// </summary>
	[Serializable]
	public abstract class ProgramLine : IComparable
	{
		protected int    id = 0;                             
		protected string activity = "";
		protected ProgramLineType type;
		protected string typeStr = "";
		protected int    stepNumber = 0;                     
		protected int    scaleId = 0;                        
		/// <summary>
		/// Lines start at MIDDLE unless a subclass constructor changes it.
		/// </summary>
		protected AgitatorSpeed digitalAgitatorSpeed = AgitatorSpeed.MIDDLE;
		protected int    analogAgitatorSpeed = 0;            
		protected int    fK_ProgramProcess_Number = 0;       
		/// <summary>
		/// Lines start active (1); only 0 and 1 pass the IsActive checks.
		/// </summary>
		protected int    isActive = 1;

		public int Id
		{
			get 
			{
				if(id < 0)
				{		
					throw new DataValidatingException("\nId property less than 0.", "ProgramLine_Id");
				}
				return id; 
			}
			set 
			{
				if(value < 0)
				{
					throw new DataValidatingException("\nId set value less than 0. Value was "+value+".", "ProgramLine_Id");        
				}
				id = value; 
			}
		} //-0-

		public ProgramLineType Type
		{
			get 
			{
				// Enum.IsDefined accepts only named members, so a cast number such as
				// (ProgramLineType)999 with no member fails here and in the setter.
				if(!Enum.IsDefined(typeof(ProgramLineType), type))
				{		
					throw new DataValidatingException("\nType property not a valid enum.", "ProgramLine_Type");
				}
				return type;
			}
			set 
			{
				if(!Enum.IsDefined(typeof(ProgramLineType), value))
				{
					throw new DataValidatingException("\nType set value not a valid enum. Value was "+value+".", "ProgramLine_Type");
				}
				type = value; 
			}
		} //-1-        		

		public string TypeStr
		{
			get{ return typeStr; }
			set{  
				value = value.Replace("'","");
				typeStr = value; 
			}
		} //-2-

		public int StepNumber
		{
			get 
			{
				// Step numbers run from 0 to 25 inclusive; 26 or -1 throws.
				if((0 > stepNumber) || (stepNumber > 25))
				{		
					throw new DataValidatingException("\nStepNumber property not between 0 and 25.", "ProgramLine_StepNumber");
				}
				return stepNumber; 
			}
			set 
			{
				if((0 > value)  || (value > 25) )
				{
					throw new DataValidatingException("\nStepNumber set value not between 0 and 25. Value was "+value+".", "ProgramLine_StepNumber");
				}
				stepNumber = value; 
			}
		} //-3-

		public int ScaleId
		{
			get 
			{
				// Scale ids run from 0 to 5 inclusive.
				if((0 > scaleId) || (scaleId > 5))
				{		
					throw new DataValidatingException("\nScaleId property not between 0 and 5.", "ProgramLine_ScaleId");
				}
				return scaleId; 
			}
			set 
			{
				if((0 > value)  || (value > 5) )
				{
					throw new DataValidatingException("\nScaleId set value not between 0 and 5. Value was "+value+".", "ProgramLine_ScaleId");
				}
				scaleId = value; 
			}
		} //-4-

		public AgitatorSpeed DigitalAgitatorSpeed
		{
			get 
			{
				if(!Enum.IsDefined(typeof(AgitatorSpeed), digitalAgitatorSpeed))
				{		
					throw new DataValidatingException("\nDigitalAgitatorSpeed property not a valid enum. ", 
						"ProgramLine_DigitalAgitatorSpeed");
				}
				return digitalAgitatorSpeed; 
			}
			set 
			{
				if(!Enum.IsDefined(typeof(AgitatorSpeed), value))
				{
					throw new DataValidatingException("\nDigitalAgitatorSpeed set value not a valid enum. Value was "+value+".", 
						"ProgramLine_DigitalAgitatorSpeed");
				}
				digitalAgitatorSpeed = value; 
			}
		} //-5-

		public int AnalogAgitatorSpeed
		{
			get 
			{
				// Analog speed runs from 0 to 100 inclusive.
				if((0 > analogAgitatorSpeed) || (analogAgitatorSpeed > 100))
				{		
					throw new DataValidatingException("\nAnalogAgitatorSpeed property not between 0 and 100.", 
						"ProgramLine_AnalogAgitatorSpeed");
				}
				return analogAgitatorSpeed; 
			}
			set 
			{
				if((0 > value)  || (value > 100) )
				{
					throw new DataValidatingException("\nAnalogAgitatorSpeed set value not between 0 and 100. Value was "+value+".", 
						"ProgramLine_AnalogAgitatorSpeed");
				}
				analogAgitatorSpeed = value; 
			}
		} //-6-

		public int FK_ProgramProcess_Number
		{
			get 
			{
				// Process numbers run from 0 to 99 inclusive.
				if((0 > fK_ProgramProcess_Number) || (fK_ProgramProcess_Number > 99))
				{		
					throw new DataValidatingException("\nFK_ProgramProcess_Number property not between 0 and 99.", 
						"ProgramLine_FK_ProgramProcess_Number");
				}
				return fK_ProgramProcess_Number; 
			}
			set 
			{
				if((0 > value)  || (value > 99) )
				{
					throw new DataValidatingException("\nFK_ProgramProcess_Number set value not between 0 and 99. Value was "+value+".", 
						"ProgramLine_FK_ProgramProcess_Number");
				}
				fK_ProgramProcess_Number = value; 
			}
		} //-7-

		public string Activity
		{
			get{ return activity; }
			set{ 
				value = value.Replace("'","");
				activity = value; 
			}
		} //-8-		

		public int IsActive
		{
			get 
			{
				// Only 0 (inactive) or 1 (active) is accepted.
				if((0 > isActive) || (isActive > 1))
				{		
					throw new DataValidatingException("\nIsActive property not between 0 and 1.", 
						"ProgramLine_IsActive");
				}
				return isActive; 
			}
			set 
			{
				if((0 > value)  || (value > 1) )
				{
					throw new DataValidatingException("\nIsActive set value not between 0 and 1. Value was "+value+".", 
						"ProgramLine_IsActive");
				}
				isActive = value; 
			}
		}


		/// <summary>
		/// Orders by StepNumber: a line at step 3 compared with one at step 7 returns -1, and equal
		/// steps return 0, so the relative order of equal steps is left to the sort. obj is cast
		/// without a check, so another type throws InvalidCastException and null throws
		/// NullReferenceException. Both sides are read through the getter, so an out-of-range step
		/// throws as well.
		/// </summary>
		public int CompareTo(Object obj) 
		{
			if (this.StepNumber < ((ProgramLine) obj).StepNumber) 
			{
				return -1;
			}
			else if (this.StepNumber > ((ProgramLine) obj).StepNumber) 
			{
				return 1;
			}
			else 
			{
				return 0;
			}
		}		

		public virtual ProgramLine clone() 
		{
			// Returns this object itself, so changes made through the result also change the
			// original.
			return this;
		}				
	}
}
