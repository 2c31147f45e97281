using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Base of the requests sent to a remote PC's programhandling. Type tells the receiver which
    /// request it holds.
    /// </summary>
    [Serializable]
    public class PCParam : ISerializable
    {
        private REMOTE_PARAM type;

        public PCParam()
        {
        }

        public REMOTE_PARAM Type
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
