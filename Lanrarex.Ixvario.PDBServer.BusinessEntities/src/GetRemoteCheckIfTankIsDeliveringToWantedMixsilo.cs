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
    /// This should return if the tank is delivering to the mixsilo we want.
    /// if not it shall stop its delivery so the wantedMixSilo can deliver to the tank
    /// </summary>
    [Serializable]
    public class GetRemoteCheckIfTankIsDeliveringToWantedMixsilo : PCParam, ISerializable
    {
        private Int32 tankId;
        private Int32 tankPcid;
        private Int32 mixsiloId;

        /// <summary>
        /// Only the type is set. TankId, TankPcid and MixsiloId stay 0 until they are assigned.
        /// </summary>
        public GetRemoteCheckIfTankIsDeliveringToWantedMixsilo()
        {
            Type = REMOTE_PARAM.GET_REMOTE_CHECK_IF_TANK_IS_DELIVERING_TO_WANTED_MIXSILO;
        }

        #region Properties

        public Int32 TankId
        {
            get { return tankId; }
            set { tankId = value; }
        }

        public Int32 TankPcid
        {
            get { return tankPcid; }
            set { tankPcid = value; }
        }

        public Int32 MixsiloId
        {
            get { return mixsiloId; }
            set { mixsiloId = value; }
        }
        #endregion

        /// <summary>
        /// The three ids are stored without range checks.
        /// </summary>
        public GetRemoteCheckIfTankIsDeliveringToWantedMixsilo(Int32 tankId, Int32 tankPcid, Int32 mixsiloId)
        {
            Type = REMOTE_PARAM.GET_REMOTE_CHECK_IF_TANK_IS_DELIVERING_TO_WANTED_MIXSILO;
            TankId = tankId;
            TankPcid = tankPcid;
            MixsiloId = mixsiloId;
        }

        #region Serialization Code
        /// <summary>
        /// Constructor that allows a <see cref="GetRemoteCheckIfTankIsDeliveringToWantedMixsilo"/> object to be deserialized
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public GetRemoteCheckIfTankIsDeliveringToWantedMixsilo(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// This is the ISerializable entry point, and it must stay paired with the deserializing
        /// constructor above.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
        #endregion

    }
    #endregion
}
