using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{

    /// <summary>
    /// Holds the result of a remote mix silo component check
    /// </summary>
    [Serializable]
    public class CheckRemoteMixSiloComponentBatchResult : PCComObj, ISerializable
    {
        /// <summary>
        /// Holds the result of the check
        /// </summary>
        private Result result;
        /// <summary>
        /// The result returned to the caller of a remote mix silo component check.
        /// </summary>
        public Result TheResult
        {
            get { return result; }
            set { result = value; }
        }

        

        /// <summary>
        /// Default constructor
        /// </summary>
        public CheckRemoteMixSiloComponentBatchResult()
        {
            // The Type tag is set in both constructors, so the receiver can tell this return
            // object apart from others.
            this.Type = REMOTE_RETURN_TYPE.CHECK_REMOTE_MIXSILO_COMPONENT_RESULT;
        }
        
        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="result">The result of the check</param>
        public CheckRemoteMixSiloComponentBatchResult(Result result)
        {
            this.Type = REMOTE_RETURN_TYPE.CHECK_REMOTE_MIXSILO_COMPONENT_RESULT;
            this.TheResult = result;
           
        }

        public override string ToString()
        {
            // If TheResult was never set, this throws NullReferenceException.
            return ("CheckRemoteMixSiloComponentResult: " + this.TheResult.ToString());
        }

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        public CheckRemoteMixSiloComponentBatchResult(SerializationInfo info, StreamingContext context) 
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
