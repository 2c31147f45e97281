using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region Fully Transactional with All BackEnd
	// Type ReturnNumberOfUnfinishedOrdersForMixsiloes
	[Serializable()]
	public class ReturnNumberOfUnfinishedOrdersForMixsiloes : PCComObj, ISerializable {
		private int count;

		public int Count {
			get {
				return this.count;
			}
			set {
				count = value;
			}
		}

        /// <summary>
        /// Constructor for ReturnNumberOfUnfinishedOrdersForMixsiloes
        /// </summary>
        /// <param name="count">Number of unfinished orders</param>
		public ReturnNumberOfUnfinishedOrdersForMixsiloes(int count) {
			Type = REMOTE_RETURN_TYPE.REMOTE_NUMBER_OF_UNFINISHED_ORDERS_FOR_MIXSILOES;
			Count = count;
		}

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
		public ReturnNumberOfUnfinishedOrdersForMixsiloes(SerializationInfo info, StreamingContext context) {
			// The type tag and Count come back only from the serialized data. This constructor
			// sets neither of them.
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
