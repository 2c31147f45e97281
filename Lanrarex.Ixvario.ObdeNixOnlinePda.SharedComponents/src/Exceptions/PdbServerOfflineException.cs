/*
 * Serializable exception type that callers can catch separately from other exceptions. It has the
 * usual empty, message and message-plus-inner constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Exceptions
{
	/// <summary>
	/// Summary description for PdbServerOfflineException.
	/// </summary>
	[Serializable]
	public class PdbServerOfflineException : Exception
	{
		public PdbServerOfflineException() : base()
		{
		}

		public PdbServerOfflineException(String message) : base(message)
		{
		}

		public PdbServerOfflineException(String message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Lets the runtime rebuild the exception when a serialized instance is deserialized.
		/// </summary>
		protected PdbServerOfflineException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ 
		}
	}
}
