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
    /// In the normalize we have a distribution and delivery of a raw material, we
    /// want now to register a loss / gain on the scale that we fetched the raw material from send back
    /// from the JBox.
    /// </summary>
    [Serializable]
    public class RemoteRegisterLossOrGainOnBatch : PCParam, ISerializable
    {
        /// <summary>
        /// The scale id
        /// </summary>
        private int scaleId;
        /// <summary>
        /// The processcontroller id
        /// </summary>
        private int processControllerId;
        /// <summary>
        /// How much is fetched
        /// </summary>
        private double howMuchWasIntaken;
        /// <summary>
        /// The remote pre actual content
        /// </summary>
        private double remotePreActualContentKg;
        /// <summary>
        /// Post actual content
        /// </summary>
        private double remotePostActualContentKg;

        /// <summary>
        /// Scale id as a readable and writable property.
        /// <returns>Returns ScaleId</returns>
        /// </summary>
        public int ScaleId
        {
            get { return scaleId; }
            set { scaleId = value; }
        }

        /// <summary>
        /// The processcontroller id.
        /// <returns>Returns process controller id</returns>
        /// </summary>
        public int ProcessControllerId
        {
            get { return processControllerId; }
            set { processControllerId = value; }
        }

        /// <summary>
        /// How much was taken as a readable and writable property. 
        /// <returns>Returns how much was intaken</returns>
        /// </summary>
        public double HowMuchWasIntaken
        {
            get { return howMuchWasIntaken; }
            set { howMuchWasIntaken = value; }
        }

        /// <summary>
        /// The Pre actual content that the remote controller sends back as a readable and writable property.
        /// <returns>Returns remote pre actual content in Kg</returns>
        /// </summary>
        public double RemotePreActualContentKg
        {
            get { return remotePreActualContentKg; }
            set { remotePreActualContentKg = value; }
        }

        /// <summary>
        /// The POST actual content that the remote controller sends back as a readable and writable property.
        /// <returns>Returns remote post content in Kg</returns>
        /// </summary>
        public double RemotePostActualContentKg
        {
            get { return remotePostActualContentKg; }
            set { remotePostActualContentKg = value; }
        }

        /// <summary>
        /// Constructor for the registration of the loss / gain.
        /// </summary>
        /// <param name="scaleId">The scaleid that the remote shall register difference on</param>
        /// <param name="processControllerId">The processcontroller id</param>
        /// <param name="howMuchWasIntaken">How much was intaken from the silo that delivered to mini intake</param>
        /// <param name="remotePreActualContentKg">How much was registered when we start the remote regloss</param>
        /// <param name="remotePostActualContentKg">How much was registered when we stopped the remote regloss</param>
        public RemoteRegisterLossOrGainOnBatch(int scaleId, int processControllerId,
            double howMuchWasIntaken, double remotePreActualContentKg, double remotePostActualContentKg)
        {
            // Type is set first, so the receiver can tell which parameter kind the package
            // carries. The constructors that take arguments all set it themselves.
            Type = REMOTE_PARAM.REMOTE_REGISTER_LOSS_OR_GAIN_ON_BATCH;
            // None of these values are range-checked, so negative or NaN amounts are passed on as
            // given.
            ScaleId = scaleId;
            ProcessControllerId = processControllerId;
            HowMuchWasIntaken = howMuchWasIntaken;
            RemotePreActualContentKg = remotePreActualContentKg;
            RemotePostActualContentKg = remotePostActualContentKg;
        }

        #region Serialization Code
        /// <summary>
        /// Constructor that allows a <see cref="RemoteRegisterLossOrGainOnBatch"/> object to be deserialized
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public RemoteRegisterLossOrGainOnBatch(SerializationInfo info, StreamingContext context)
        {
            // Type is not set in this constructor. Its value comes only from what the helper
            // restores.
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Method called when serializing a <see cref="RemoteRegisterLossOrGainOnBatch"/> object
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
