/*
 * An ApplicationException that carries a sender string alongside its message. It keeps that string
 * across serialization by writing it under the key "info" and reading it back from the same key.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Used to hold exceptions thrown when, in the programhandling,
    /// the execution has to wait for the intake to finish.
    /// </summary>
    [Serializable]
    public class WaitForIntakeToFinishException : ApplicationException, ISerializable
    {
        private string validationSender = "";
        public string ValidationSender
        {
            get
            {
                return validationSender;
            }
            set
            {
                validationSender = value;
            }
        }


        public WaitForIntakeToFinishException(string message, string sender)
            : base(message)
        {
            // sender is stored as given, including null, and replaces the empty default.
            this.ValidationSender = sender;
        }

        public WaitForIntakeToFinishException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This reads the key written in GetObjectData. If the key is renamed on only one side,
            // GetString throws SerializationException during deserialization.
            this.ValidationSender = info.GetString("info");
        }

        public WaitForIntakeToFinishException(string message, Exception innerException, string sender)
            : base(message, innerException)
        {
            this.ValidationSender = sender;
        }


        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, so the message, inner exception and stack trace
            // travel with the sender that is added after it.
            base.GetObjectData(info, context);
            info.AddValue("info", this.ValidationSender);
        }
    }
}
