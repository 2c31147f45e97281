using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region Fully Transactional with All BackEnd
	// Type RemoteGetNumberOfWaitingOrders
	[Serializable()]
	public class RemoteGetNumberOfWaitingOrders : PCParam, ISerializable {
		private int mixsiloId;

		public RemoteGetNumberOfWaitingOrders(int mixsiloId) {
			MixsiloId = mixsiloId;
			// The parameter type is fixed by every constructor that is not for deserialization.
			Type = REMOTE_PARAM.GET_NUMBERS_OF_WAITING_ORDERS_FOR_MIXSILO;
		}

		public int MixsiloId {
			get {
				return this.mixsiloId;
			}
			set {
				this.mixsiloId = value;
			}
		}

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
		public RemoteGetNumberOfWaitingOrders(SerializationInfo info, StreamingContext context) {
			SerializationHelper.deserializeObject(info, this);
		}

        /// <summary>
        /// Method for serializing object.  The object is only serialized if SerializationFormatter security is active.
        /// NB! If the serialized assembly is changed during reads and writes,
        ///     a read may fail because of a altered implementation.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.serializeObject(info, this);
        }
	}
	#endregion
}
