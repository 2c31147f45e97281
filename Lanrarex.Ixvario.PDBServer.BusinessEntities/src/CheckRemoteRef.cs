using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Serialized in SocketData to the remote programhandling to check weither the serieId is valid,
    /// and weither the remotePC is connected 
    /// </summary>
    [Serializable]
    public class CheckRemoteRef : PCParam, ISerializable
    {

        private int refId;
        /// <summary>
        /// The refId to be checked by the remote programhandling
        /// </summary>
        public int RefId
        {
            get
            {
                return refId;
            }
            set
            {
                refId = value;
            }
        }

        /// <summary>
        /// Generates a checkRemoteRef object.
        /// </summary>
        /// <param name="refId">The refId to be checked by the remote programhandling</param>
        public CheckRemoteRef(int refId)
        {
            // REMOTE_REF is the Type tag the receiver uses to recognise this request. Both
            // constructors set it.
            this.Type = REMOTE_PARAM.REMOTE_REF;
            this.RefId = refId;
        }


        /// <summary>
        /// The parameterless form leaves RefId at 0 until it is set.
        /// </summary>
        public CheckRemoteRef()
        {
            this.Type = REMOTE_PARAM.REMOTE_REF;
        }

        /// <summary>
		/// Deserialization constructor
		/// </summary>
		public CheckRemoteRef(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }


		/// <summary>
		/// Serialization method
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }

    }
}
