/*
 * Carries the name of the property that rejected a value alongside the exception message. It keeps
 * that name across binary serialization: GetObjectData stores it under the key "info", and the
 * serialization constructor reads the same key back.
 */
using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Thrown by the entities' setters and getters when a value is outside its designed range.
    /// ValidationSender names the property that refused it, as "Class_Property".
    /// </summary>
    [Serializable]
    public class DataValidatingException : ApplicationException, ISerializable
    {
        /// <summary>
        /// Empty until a constructor runs. Every constructor then overwrites it with the sender it
        /// is given, null included.
        /// </summary>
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


        public DataValidatingException(string message, string sender)
            : base(message)
        {
            this.ValidationSender = sender;
        }

        public DataValidatingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Must read the same key that GetObjectData writes. With any other key,
            // deserialization would throw SerializationException.
            this.ValidationSender = info.GetString("info");
        }

        public DataValidatingException(string message, Exception innerException, string sender)
            : base(message, innerException)
        {
            this.ValidationSender = sender;
        }


        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call stores the message, inner exception and stack trace, so they survive
            // together with the sender.
            base.GetObjectData(info, context);
            info.AddValue("info", this.ValidationSender);
        }
    }
}
