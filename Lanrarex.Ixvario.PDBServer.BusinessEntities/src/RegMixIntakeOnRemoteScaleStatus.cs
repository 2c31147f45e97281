using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region Fully Transactional with All BackEnd
	// Type RegMixIntakeOnRemoteScaleStatus
	[Serializable()]
	public class RegMixIntakeOnRemoteScaleStatus : PCComObj, ISerializable {
		private bool regMixIntakeOnRemoteScaleSucceed;

		public RegMixIntakeOnRemoteScaleStatus(bool regMixIntakeOnRemoteScaleSucceed) {
			// The type is set in both constructors so the message is tagged correctly whether it
			// is built with or without a result.
			Type = REMOTE_RETURN_TYPE.REMOTE_REG_MIX_INTAKE_ON_SCALE_STATUS;
			RegMixIntakeOnRemoteScaleSucceed = regMixIntakeOnRemoteScaleSucceed;
		}

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
		public RegMixIntakeOnRemoteScaleStatus() {
			// The flag keeps its default of false, meaning not succeeded, until it is set.
			Type = REMOTE_RETURN_TYPE.REMOTE_REG_MIX_INTAKE_ON_SCALE_STATUS;
		}

		public bool RegMixIntakeOnRemoteScaleSucceed {
			get {
				return this.regMixIntakeOnRemoteScaleSucceed;
			}
			set {
				this.regMixIntakeOnRemoteScaleSucceed = value;
			}
		}

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
		public RegMixIntakeOnRemoteScaleStatus(SerializationInfo info, StreamingContext context) {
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
