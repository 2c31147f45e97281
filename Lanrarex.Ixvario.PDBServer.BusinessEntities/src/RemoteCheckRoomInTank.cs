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
    /// Returns if there is enough roon in the tank to distribute. There has to be 2% room in the tank available opposite what is added.
    /// </summary>
    [Serializable]
    public class RemoteCheckRoomInTank : PCComObj, ISerializable
    {
        /// <summary>
        /// If there is enough room in the tank.
        /// </summary>
        private Boolean roomInTank;

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteCheckRoomInTank()
        {
            // Both constructors set the return type, so a reply built either way is tagged as a
            // room-in-tank answer. RoomInTank defaults to false.
            Type = REMOTE_RETURN_TYPE.REMOTE_CHECK_ROOM_IN_TANK;
        }

        /// <summary>
        /// Constructor initializing the properties
        /// </summary>
        /// <param name="roomInTank">value to set the roomInTank variable to</param>
        public RemoteCheckRoomInTank( Boolean roomInTank)
        {
            Type = REMOTE_RETURN_TYPE.REMOTE_CHECK_ROOM_IN_TANK;
            RoomInTank = roomInTank;
        }

        /// <summary>
        /// Readable and writeable property for roomInTank.
        /// </summary>
        public Boolean RoomInTank
        {
            get { return roomInTank; }
            set { roomInTank = value; }
        }

        #region Serialization Code
        /// <summary>
        /// Constructor that allows a <see cref="RemoteCheckRoomInTank"/> object to be deserialized
        /// </summary>
        /// <param name="info">SerializationInfo argument</param>
        /// <param name="context">StreamingContext argument</param>
        public RemoteCheckRoomInTank(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.deserializeObject(info, this);
        }

        /// <summary>
        /// Method called when serializing a <see cref="RemoteCheckRoomInTank"/> object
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
