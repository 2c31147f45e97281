using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Base of the answers returned from a remote PC's programhandling. Type tells the caller
    /// which answer it holds.
    /// </summary>
    [Serializable]
    public class PCComObj : ISerializable
    {
        private REMOTE_RETURN_TYPE type;

        public PCComObj()
        {
        }

        public REMOTE_RETURN_TYPE Type
        {
            get { return type; }
            set { type = value; }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
    }
}
