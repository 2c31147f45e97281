/*
 * Abstract base for requests that exposes a RequestType, which each subclass constructor fixes,
 * and an untyped EntityObj payload. PdaRequestProcessControllerInfoAL is the subclass that sets
 * ProcessControllerInfoAL and carries a farm id.
 */
using System;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc
{
	/// <summary>
	/// Summary description for PdaRequestObject.
	/// </summary>
	[Serializable]
	public abstract class PdaRequestObject
	{
		private RequestType requestType;
		private object entityObj = null;

		#region RequestType
		public RequestType RequestType
		{
			get
			{
				return requestType;
			}
			set
			{
				requestType						= value;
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
				entityObj			= value;
			}
		}
		#endregion

		/// <summary>
		/// Protected, so only subclasses can create instances.
		/// </summary>
		protected PdaRequestObject()
		{
		}
	}

	public class PdaRequestProcessControllerInfoAL : PdaRequestObject 
	{
		private	int farmId;

		public PdaRequestProcessControllerInfoAL(int farmId)
		{
			RequestType							= RequestType.ProcessControllerInfoAL;
			this.farmId							= farmId;
		}

		#region FarmId
		public int FarmId
		{
			get
			{
				return farmId;
			}
			set
			{
				farmId							= value;
			}
		}
		#endregion
	}
}
