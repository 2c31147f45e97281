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
	/// <see cref="ProgramLine"/> object. A <see cref="CheckDistribution"/> object has all the properties
	/// of a <see cref="ProgramLine"/> object but also includes the ability to check the distribution
	/// to a range of pens.
	/// </summary>
	/// <remarks>
	/// In the setters of the class variables it is checked if the values are in some range. This is to both be sure
	/// that only valid values is inserted into the objects and also that only valid values are inserted into the database.
	/// </remarks>
	/// <exception cref="DataValidatingException">If one of the values in the <see cref="CheckDistribution"/> object is outside the designed range.</exception>
	[Serializable]
	public class CheckDistribution : ProgramLine,  ISerializable
	{
		private Int32 minimumPercentOfDailyQuantity;
		private Int32 fromPen;
		private Int32 toPen;
		/// <summary>
		/// The error report type defaults to EVENT. The other fields default to 0, which is inside
		/// their ranges.
		/// </summary>
		private CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType = CHECK_DISTRIBUTION_ERROR_SHOWN_AT.EVENT;
		/// <summary>
		/// Constructor for the <see cref="CheckDistribution"/> class.
		/// This does not surt a transaction towards the database.
		/// </summary>
		public CheckDistribution()
		{
		}
		/// <summary>
		/// errorReportType is cast from Int32 and then validated by the ErrorReportType setter, so
		/// an undefined code throws here.
		/// </summary>
		public CheckDistribution(Int32 id, Int32 type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 minimumPercentOfDailyQuantity, Int32 fromPen, Int32 toPen, Int32 errorReportType)
		{
			Id = id;
			Type = (ProgramLineType)type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
			FromPen = fromPen;
			ToPen = toPen;
			ErrorReportType = (CHECK_DISTRIBUTION_ERROR_SHOWN_AT)errorReportType;
		}
		public CheckDistribution(Int32 id, ProgramLineType type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 minimumPercentOfDailyQuantity, Int32 fromPen, Int32 toPen, CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType)
		{
			Id = id;
			Type = type;
			StepNumber = stepNumber;
			ScaleId = scaleId;
			FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			IsActive = isActive;
			MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
			FromPen = fromPen;
			ToPen = toPen;
			ErrorReportType = errorReportType;
		}
		
		/// <summary>
		/// This overload sets no Id and is meant for a line not yet stored.
		/// </summary>
		public CheckDistribution(ProgramLineType type, Int32 stepNumber, Int32 scaleId, Int32 fK_ProgramProcess_Number, Int32 isActive, Int32 minimumPercentOfDailyQuantity, Int32 fromPen, Int32 toPen, CHECK_DISTRIBUTION_ERROR_SHOWN_AT errorReportType)
		{
			this.Type = type;
			this.StepNumber = stepNumber;
			this.ScaleId = scaleId;
			this.FK_ProgramProcess_Number = fK_ProgramProcess_Number;
			this.IsActive = isActive;
			this.MinimumPercentOfDailyQuantity = minimumPercentOfDailyQuantity;
			this.FromPen = fromPen;
			this.ToPen = toPen;
			this.ErrorReportType = errorReportType;
		}
		
		/// <summary>
		/// The minimum percent of the daily quantity used when checking the distribution.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 100.
		/// </exception>
		public Int32 MinimumPercentOfDailyQuantity 
		{
			get 
			{
				// A percentage from 0 to 100, both ends included. For example, 100 is accepted and
				// 101 throws.
				if(0 > this.minimumPercentOfDailyQuantity || this.minimumPercentOfDailyQuantity > 100)
				{
					throw new DataValidatingException("\nMinimumPercentOfDailyQuantity property not between 0 and 100.", "CheckDistribution_MinimumPercentOfDailyQuantity");
				}
				return this.minimumPercentOfDailyQuantity;
			}
			set
			{
				if(0 > value || value > 100)
				{
					throw new DataValidatingException("\nMinimumPercentOfDailyQuantity set value not between 0 and 100. Value was " + value + ".", "CheckDistribution_MinimumPercentOfDailyQuantity");
				}
				this.minimumPercentOfDailyQuantity = value;
			}
		}
		/// <summary>
		/// The first pen to check for distribution.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999.
		/// </exception>
		public Int32 FromPen 
		{
			get 
			{
				if(0 > this.fromPen || this.fromPen > 999)
				{
					throw new DataValidatingException("\nFromPen property not between 0 and 999.", "CheckDistribution_FromPen");
				}
				return this.fromPen;
			}
			set
			{
				// FromPen and ToPen are each checked on their own. FromPen greater than ToPen is
				// not rejected here.
				if(0 > value || value > 999)
				{
					throw new DataValidatingException("\nFromPen set value not between 0 and 999. Value was " + value + ".", "CheckDistribution_FromPen");
				}
				this.fromPen = value;
			}
		}
		/// <summary>
		/// The last pen to check for distribution. TIP! The pen numbering continues after the mixsilos i.e. if there is 3 mixsilos
		/// the numbering ofthe pens will be 4, 5, 6 etc.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If value is less than 0.<br/>If value is greater than 999.
		/// </exception>
		public Int32 ToPen 
		{
			get 
			{
				// Pen numbers continue after the mix silos. For example, with 3 mix silos the
				// first pen is 4, so a range covering the first three pens is FromPen 4, ToPen 6.
				if(0 > this.toPen || this.toPen > 999)
				{
					throw new DataValidatingException("\nToPen property not between 0 and 999.", "CheckDistribution_ToPen");
				}
				return this.toPen;
			}
			set
			{
				if(0 > value || value > 999)
				{
					throw new DataValidatingException("\nToPen set value not between 0 and 999. Value was " + value + ".", "CheckDistribution_ToPen");
				}
				this.toPen = value;
			}
		}
		/// <summary>
		/// Where the errors associated with the distribution shall be shown. <see cref="CHECK_DISTRIBUTION_ERROR_SHOWN_AT"/>.
		/// </summary>
		/// <exception cref="DataValidatingException">
		/// If the value is not a defined <see cref="CHECK_DISTRIBUTION_ERROR_SHOWN_AT"/>.
		/// </exception>
		public CHECK_DISTRIBUTION_ERROR_SHOWN_AT ErrorReportType 
		{
			get 
			{
				if(!Enum.IsDefined(typeof(CHECK_DISTRIBUTION_ERROR_SHOWN_AT), this.errorReportType))
				{
					throw new DataValidatingException("\nErrorReportType property not a valid enum.", "CheckDistribution_ErrorReportType");
				}
				return this.errorReportType;
			}
			set
			{
				// Enum.IsDefined is checked before assignment, so an invalid value leaves the old
				// report type unchanged.
				if(!Enum.IsDefined(typeof(CHECK_DISTRIBUTION_ERROR_SHOWN_AT), value))
				{
					throw new DataValidatingException("\nErrorReportType set value not a valid enum. Value was " + value + ".", "CheckDistribution_ErrorReportType");
				}
				this.errorReportType = value;
			}
		}
		#region Clone
		/// <summary>
		/// Clone of the <see cref="CheckDistribution"/> class.
		/// </summary>
		public override ProgramLine clone()
		{
			// This goes through the constructor overload that takes an Id, so the copy keeps the
			// same Id as the source.
			return new CheckDistribution(Id, Type, StepNumber, ScaleId, FK_ProgramProcess_Number, IsActive, MinimumPercentOfDailyQuantity, FromPen, ToPen, ErrorReportType);
		}
		#endregion
		#region Serialization Code
		/// <summary>
		/// Constructor that allows a <see cref="CheckDistribution"/> object to be deserialized
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public CheckDistribution(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		/// <summary>
		/// Method called when serializing a <see cref="CheckDistribution"/> object
		/// </summary>
		/// <param name="info">SerializationInfo argument</param>
		/// <param name="context">StreamingContext argument</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
