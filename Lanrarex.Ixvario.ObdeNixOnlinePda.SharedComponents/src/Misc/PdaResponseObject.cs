/*
 * Serializable base response that pairs a ResponseStatus with an untyped EntityObj payload.
 * Subclasses add typed access or extra fields, as PdaLogOnResponse does with a
 * ValidateLogOnResult.
 */
using System;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc
{
	/// <summary>
	/// Summary description for PdaResponseObject.
	/// </summary>
	[Serializable]
	public class PdaResponseObject
	{
		private ResponseStatus			responseStatus;
		private object					entityObj						= null;

		/// <summary>
		/// Leaves the status at its type's default and EntityObj null, so both must be set
		/// afterwards.
		/// </summary>
		public PdaResponseObject()
		{
		}

		public PdaResponseObject(ResponseStatus responseStatus)
		{
			ResponseStatus					= responseStatus;
		}

		public PdaResponseObject(ResponseStatus responseStatus, object entityObj)
		{
			this.responseStatus				= responseStatus;
			this.entityObj					= entityObj;
		}

		#region ResponseStatus
		public ResponseStatus ResponseStatus
		{
			get
			{
				return responseStatus;
			}
			set
			{
				responseStatus				= value;
			}
		}
		#endregion

		#region EntityObj
		public object EntityObj
		{
			get
			{
				return entityObj;
			}
			set
			{
				entityObj					= value;
			}
		}
		#endregion
	}

	public class PdaLogOnResponse : PdaResponseObject 
	{
		private ValidateLogOnResult logOnResult;

		/// <summary>
		/// This is the only constructor, so the status, payload and LogOnResult are all set
		/// afterwards through properties.
		/// </summary>
		public PdaLogOnResponse() : base()
		{}

		#region LogOnResult
		public ValidateLogOnResult LogOnResult
		{
			get
			{
				return logOnResult;
			}
			set
			{
				logOnResult				= value;
			}
		}
		#endregion
	}
}
