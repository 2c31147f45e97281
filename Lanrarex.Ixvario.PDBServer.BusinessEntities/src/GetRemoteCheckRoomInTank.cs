using System;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A request asking a remote PC whether a tank has room for an amount.
    /// </summary>
    [Serializable]
    public class GetRemoteCheckRoomInTank : PCParam, ISerializable
    {
        private int tankId;
        /// <summary>
        /// The tank that is aimed to have space
        /// </summary>
        public int TankId
        {
            get
            {
                return tankId;
            }
            set
            {
                tankId = value;
            }
        }
        private int tankPcid;
        /// <summary>
        /// The tankPcid where the tank carry.
        /// </summary>
        public int TankPcid
        {
            get
            {
                return tankPcid;
            }
            set
            {
                tankPcid = value;
            }
        }

        private double amountToBeTransfered;
        /// <summary>
        /// The amount that is aimed to enter the tank: tankId. 
        /// Note the tank must be controll by tankPcid.
        /// </summary>
        public double AmountToBeTransfered
        {
            get
            {
                return amountToBeTransfered;
            }
            set
            {
                amountToBeTransfered = value;
            }
        }


        /// <summary>
        /// Even the empty constructor sets the Type tag, so an object filled in later through its
        /// properties is still recognised as this request.
        /// </summary>
        public GetRemoteCheckRoomInTank()
        {
            this.Type = REMOTE_PARAM.GET_REMOTE_CHECK_ROOM_IN_TANK;
        }

        /// <summary>
        /// Create a GetRemoteCheckRoomInTank
        /// </summary>
        /// <param name="tankId">The tank that is aimed to have space</param>
        /// <param name="tankPcid">The tankPcid where the tank carry.</param>
        /// <param name="amountToBeTransfered">The amount that is aimed to enter the tank: tankId. Note the tank must be controll by tankPcid.</param>
        public GetRemoteCheckRoomInTank(int tankId,int tankPcid ,double amountToBeTransfered)
        {
            // The amount is stored as given, with no check on sign or range.
            this.Type = REMOTE_PARAM.GET_REMOTE_CHECK_ROOM_IN_TANK;
            this.TankId = tankId;
            this.TankPcid = tankPcid;
            this.AmountToBeTransfered = amountToBeTransfered;
        }

        /// <summary>
		/// Deserialization constructor
		/// </summary>
        public GetRemoteCheckRoomInTank(SerializationInfo info, StreamingContext context)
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
