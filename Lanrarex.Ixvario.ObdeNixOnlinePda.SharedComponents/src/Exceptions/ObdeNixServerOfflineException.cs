/*
 * Serializable ApplicationException subtype. Its message and message-plus-inner constructors also
 * take a sender string.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Exceptions
{
	/// <summary>
	/// Summary description for ObdeNixServerOfflineException.
	/// </summary>
	[Serializable]
	public class ObdeNixServerOfflineException : ApplicationException
	{
		public ObdeNixServerOfflineException(string message, string sender) : base(message)
		{
		}

		/// <summary>
		/// Lets the runtime rebuild the exception when a serialized instance is deserialized.
		/// </summary>
		protected ObdeNixServerOfflineException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public ObdeNixServerOfflineException(string message, Exception innerException, string sender) : base(message, innerException)
		{
		}
	}
}
