/*
 * A PCComObj reply whose parameterless constructor sets Type to
 * REMOTE_RETURN_TYPE.REMOTE_ALLOCATION_STATUS. It carries one flag saying whether a request was
 * performed, and serializes through SerializationHelper.
 */
using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
	[Serializable]
	public class RemoteAllocationStatus : PCComObj, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Defaults to false until it is set.
		/// </summary>
		bool requestPerformed;

		public RemoteAllocationStatus()
		{
			Type = REMOTE_RETURN_TYPE.REMOTE_ALLOCATION_STATUS;
		}
		public bool RequestPerformed
		{
			get { return this.requestPerformed; }
			set { this.requestPerformed = value; }
		}		

	    /// <summary>
	    /// Concatenating a bool yields "True" or "False", giving for example "requestPerformed:
	    /// True".
	    /// </summary>
	    public override String ToString()
        {
            return "requestPerformed: " + requestPerformed;
        }

		#region ISerializable Members

		/// <summary>
		/// Sets no Type itself; the state comes from SerializationHelper.
		/// </summary>
		public RemoteAllocationStatus(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.deserializeObject(info, this);
		}

		public new void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationHelper.serializeObject(info, this);
		}
		#endregion
	}
}
