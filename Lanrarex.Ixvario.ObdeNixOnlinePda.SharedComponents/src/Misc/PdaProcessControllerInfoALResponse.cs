/*
 * Response that stores a list in the inherited EntityObj slot and reads it back as an ArrayList.
 */
using System.Collections;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc
{
	/// <summary>
	/// Summary description for PdaProcessControllerInfoALResponse.
	/// </summary>
	public class PdaProcessControllerInfoALResponse : PdaResponseObject 
	{
		public PdaProcessControllerInfoALResponse(ResponseStatus	responseStatus,
												  ArrayList			processControllerInfoAL)
		{
			ResponseStatus					= responseStatus;
			EntityObj						= processControllerInfoAL;
		}

		#region ProcessControllerAL
		public ArrayList ProcessControllerAL
		{
			get
			{
				// Casts on every read. A null EntityObj gives null, and any non-ArrayList assigned
				// to EntityObj later makes this getter throw InvalidCastException.
				return (ArrayList) EntityObj;
			}
		}
		#endregion
	}
}
