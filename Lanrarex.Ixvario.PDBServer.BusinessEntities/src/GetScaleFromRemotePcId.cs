/*
 * A PCParam of type REMOTE_PARAM.GET_SCALE that names a scale id and the remote PC id it is tied
 * to. It is serialized through SerializationHelper.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    [Serializable]
    public class GetScaleFromRemotePcId : PCParam, ISerializable
    {
        /// <summary>
        /// -1 marks an id that was never assigned. Field initializers also run before the
        /// deserialization constructor body, so any id the helper does not restore stays -1.
        /// </summary>
        private int remotePcId = -1;
        private int scaleId = -1;


        public int ScaleId
        {
            get
            {
                return scaleId;
            }
            set
            {
                scaleId = value;
            }
        }

        public int RemotePcId
        {
            get
            {
                return remotePcId;
            }
            set
            {
                remotePcId = value;
            }
        }

        public GetScaleFromRemotePcId(int scaleId, int remotePcId)
        {
            // Type is set only in this constructor; the deserialization constructor leaves it to
            // SerializationHelper.
            this.Type = REMOTE_PARAM.GET_SCALE;
            this.ScaleId = scaleId;
            this.RemotePcId = remotePcId;
        }

        /// <summary>
		/// Deserialization constructor
		/// </summary>
		public GetScaleFromRemotePcId(SerializationInfo info, StreamingContext context)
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
