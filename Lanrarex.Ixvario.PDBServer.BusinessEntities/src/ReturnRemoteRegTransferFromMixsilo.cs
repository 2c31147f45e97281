using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region Fully Transactional with Business Entities
	// Type ReturnRemoteRegTransferFromMixsilo
	[Serializable()]
	public class ReturnRemoteRegTransferFromMixsilo : PCComObj, ISerializable {
		private bool regTransferSucceeded;
		/// <summary>
		/// The field starts as an empty line, so the property is never null unless null is assigned
		/// explicitly.
		/// </summary>
		private BatchConsistOf transferedBatchconsistOf = new BatchConsistOf();

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
		public ReturnRemoteRegTransferFromMixsilo() {
			// The message type is fixed here, so receivers can tell this result apart from other
			// PCComObj messages.
			this.Type = REMOTE_RETURN_TYPE.REMOTE_REG_TRANSFER_FROM_MIXISLO;
		}

		public ReturnRemoteRegTransferFromMixsilo(bool regTransferSucceeded, BatchConsistOf transferedBatchconsistOf) {
			this.Type = REMOTE_RETURN_TYPE.REMOTE_REG_TRANSFER_FROM_MIXISLO;
			RegTransferSucceeded = regTransferSucceeded;
			// The line is stored by reference and not cloned, so later changes to the caller's
			// object show up in this message.
			TransferedBatchconsistOf = transferedBatchconsistOf;
		}

		public bool RegTransferSucceeded {
			get {
				return this.regTransferSucceeded;
			}
			set {
				this.regTransferSucceeded = value;
			}
		}

		public BatchConsistOf TransferedBatchconsistOf {
			get {
				return this.transferedBatchconsistOf;
			}
			set {
				transferedBatchconsistOf = value;
			}
		}

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
		public ReturnRemoteRegTransferFromMixsilo(SerializationInfo info, StreamingContext context) {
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
