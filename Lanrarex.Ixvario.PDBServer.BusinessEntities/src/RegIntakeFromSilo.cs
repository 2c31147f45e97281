using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Lanrarex.Ixvario.PDBServer;
namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    #region RemotePackages
    /// <summary>
    /// Reg the intake of a silo to batchdettails.
    /// </summary>
    [Serializable]
    public class RegIntakeFromSilo : PCParam, ISerializable
    {
        /// <summary>
        /// The referenced objects are held by reference. Whether they are written with this package
        /// depends on the serialization helper.
        /// </summary>
        private BatchConsistOf newComponent;
        private int logOrderId;
        private LogEvent logEvent;
        private PersistentProgramLineState persistentProgramLineState;
        private long transferId;
        private int mixSiloId;

        /// <summary>
        /// New component 
        /// </summary>
        public BatchConsistOf NewComponent
        {
            get { return newComponent; }
            set { newComponent = value; }
        }

        public int LogOrderId
        {
            get { return logOrderId; }
            set { logOrderId = value; }
        }

        /// <summary>
        /// The log event
        /// </summary>
        public LogEvent TheLogEvent
        {
            get { return logEvent; }
            set { logEvent = value; }
        }

        /// <summary>
        /// The perpertualprogramline state 
        /// </summary>
        public PersistentProgramLineState PersistentState
        {
            get { return persistentProgramLineState; }
            set { persistentProgramLineState = value; }
        }
        /// <summary>
        /// SiloTransfer ID
        /// </summary>
        public long TransferId
        {
            get { return transferId; }
            set { transferId = value; }
        }

        public int MixSiloId
        {
            get { return mixSiloId; }
            set { mixSiloId = value; }
        }
        /// <summary>
        /// Constructor initializing the properties
        /// </summary>
        /// <param name="newComponent">NewComponent to reg on batchdetails.</param>
        /// <param name="logOrderId">LogOrderId value</param>
        /// <param name="theLogEvent">LogEvent value</param>
         /// <param name="persistentState">PersistentProgramLine value</param>
        /// <param name="transferId">SiloTransferId value, the unique transfer</param>
        /// <param name="mixSiloId">Id of the mix silo</param>
        public RegIntakeFromSilo(BatchConsistOf newComponent, int logOrderId, LogEvent theLogEvent, PersistentProgramLineState persistentState, long transferId, int mixSiloId)
        {
            // Type is set before the other values and is also set in the parameterless
            // constructor, so every instance built in code carries REG_INTAKE_FROM_SILO.
            Type = REMOTE_PARAM.REG_INTAKE_FROM_SILO;
            NewComponent = newComponent;
            LogOrderId = logOrderId;
            TheLogEvent = theLogEvent;
            PersistentState = persistentState;
            // TransferId is a long, unlike the other ids, and identifies one transfer.
            this.TransferId = transferId;
            MixSiloId = mixSiloId;
        }
        /// <summary>
        /// Leaves every reference null and every number 0. Callers fill in the properties
        /// afterwards.
        /// </summary>
        public RegIntakeFromSilo()
        {
            Type = REMOTE_PARAM.REG_INTAKE_FROM_SILO;
        }
        #region Serialization Code
        /// <summary>
        /// Constructor that allows a <see cref="RegIntakeFromSilo"/> object to be deserialized
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public RegIntakeFromSilo(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Method called when serializing a <see cref="RegIntakeFromSilo"/> object
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion


    }
    #endregion
}
