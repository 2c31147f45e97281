/*
 * Holds one component entry of a batch: the two amounts, the component, batch and component-batch
 * keys, a remote PC id, a display flag and the component type. Each range-checked property checks
 * its value in the setter and checks the stored field again in the getter. A failed check throws
 * DataValidatingException, keyed by class and property name. When m_list is set, most setters
 * report an ItemChanged at this entry's index through InvokeListChanged, which passes it to the
 * owning BatchConsistOfList_Adv. The constructors build instances from database values, clone
 * copies them, and SerializationHelper serializes them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region Business Entities
	// Type BatchConsistOf
	[Serializable()]
	public class BatchConsistOf : ISerializable {
		/// <summary>
		/// Database key, held as a long unlike the int foreign keys, and required to be 0 or more.
		/// </summary>
		private long id;
		private double componentAmount;
		private int fK_Component_ID;
		private int fK_Batch_ID;
		private int fK_ComponentBatch_ID;
		private double calculatedAmount;
		private int remotePcId;
		/// <summary>
		/// Owning list, expected to be a BatchConsistOfList_Adv. While it is null, setters change
		/// their field without raising any list event.
		/// </summary>
		[NonSerialized]
		internal IList m_list;
	    /// <summary>
	    /// Starts true, so the constructors that take no flag leave the entry shown.
	    /// </summary>
	    private bool showOnGUI = true;
	    /// <summary>
	    /// Stays PROTEIN, the enum's first member, unless a constructor or the setter assigns it.
	    /// </summary>
	    private COMPONENT_TYPE componentType;

	    /// <summary>
	    /// Database constructor that takes the flag as an int: 0 means hidden, and any other value,
	    /// such as 1 or -1, means shown. ComponentType is not set here and stays PROTEIN. Each
	    /// value goes through its validating setter, so one bad column throws and no instance is
	    /// returned. m_list is still null, so no list events fire.
	    /// </summary>
	    public BatchConsistOf(long dbId, double dbComponentAmount, int dbFK_Component_ID, int dbFK_Batch_ID, int dbFK_ComponentBatch_ID, double dbCalculatedAmount, int dbRemotePcId, int dbShowOnGUI) {
			Id = dbId;
			ComponentAmount = dbComponentAmount;
			FK_Component_ID = dbFK_Component_ID;
			FK_Batch_ID = dbFK_Batch_ID;
			FK_ComponentBatch_ID = dbFK_ComponentBatch_ID;
			CalculatedAmount = dbCalculatedAmount;
			RemotePcId = dbRemotePcId;
			if(dbShowOnGUI == 0) {
				showOnGUI = false;
			}
			else {
				showOnGUI = true;
			}
		}

		/// <summary>
		/// Like the int-flag constructor, but takes the flag as a bool and also sets ComponentType.
		/// clone uses this one, so the type is carried over.
		/// </summary>
		public BatchConsistOf(long dbId, double dbComponentAmount, int dbFK_Component_ID, int dbFK_Batch_ID, int dbFK_ComponentBatch_ID, double dbCalculatedAmount, int dbRemotePcId, bool dbShowOnGUI, COMPONENT_TYPE dbComponentType) {
			Id = dbId;
			ComponentAmount = dbComponentAmount;
			FK_Component_ID = dbFK_Component_ID;
			FK_Batch_ID = dbFK_Batch_ID;
			FK_ComponentBatch_ID = dbFK_ComponentBatch_ID;
			CalculatedAmount = dbCalculatedAmount;
			RemotePcId = dbRemotePcId;
			ShowOnGUI = dbShowOnGUI;
			ComponentType = dbComponentType;
		}

		/// <summary>
		/// Partial constructor. Id, both batch keys and RemotePcId stay 0, which every getter
		/// accepts, and ShowOnGUI stays true.
		/// </summary>
		public BatchConsistOf(double dbCalculatedAmount, double dbComponentAmount, int dbFK_Component_ID) {
			CalculatedAmount = dbCalculatedAmount;
			ComponentAmount = dbComponentAmount;
			FK_Component_ID = dbFK_Component_ID;
		}

		public BatchConsistOf() {
		}

		public long Id {
			get {
				// The getter checks the stored field again, so a value that reached the field
				// without the setter throws on read instead of being returned.
				if (id < 0) {
					throw new DataValidatingException("\nId property less than 0.", "BatchConsistOf_Id");
				}
				return this.id;
			}
			set {
				if (value < 0) {
					throw new DataValidatingException("\nId set value less than 0. Value was " + value + ".", "BatchConsistOf_Id");
				}
				this.id = value;
				if ((this.m_list != null)) {
					// The index comes from IndexOf on the owning list. An entry that is not in
					// that list is reported at -1, which is the IList result for a missing item.
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public double ComponentAmount {
			get {
				if ((componentAmount < 0) || (componentAmount > 9999999.999)) {
					throw new DataValidatingException("\nComponentAmount property not between 0 and 9.999.999,999.", "BatchConsistOf_ComponentAmount");
				}
				return this.componentAmount;
			}
			set {
				// Small negatives in the open range -1.0 to 0, such as -0.0004 from rounding, are
				// set to 0. A value of -1.0 or less still throws. CalculatedAmount has no such
				// clamp, so -0.0004 throws there.
				if ((value < 0) && (value > -1.0)) {
					value = 0;
				}
				// Both bounds are inclusive: 0 and 9999999.999 are accepted.
				if ((value < 0) || (value > 9999999.999)) {
					throw new DataValidatingException("\nComponentAmount set value not between 0 and 9.999.999,999. Value was " + value + ".", "BatchConsistOf_ComponentAmount");
				}
				this.componentAmount = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int FK_Component_ID {
			get {
				// Component ids are limited to 0 through 99 inclusive.
				if ((fK_Component_ID < 0) || (fK_Component_ID > 99)) {
					throw new DataValidatingException("\nFK_Component_ID property not between 0 and 99.", "BatchConsistOf_FK_Component_ID");
				}
				return this.fK_Component_ID;
			}
			set {
				if ((value < 0) || (value > 99)) {
					throw new DataValidatingException("\nFK_Component_ID set value not between 0 and 99. Value was " + value + ".", "BatchConsistOf_FK_Component_ID");
				}
				this.fK_Component_ID = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int FK_Batch_ID {
			get {
				if (fK_Batch_ID < 0) {
					throw new DataValidatingException("\nFK_Batch_ID property less than 0.", "BatchConsistOf_FK_Batch_ID");
				}
				return this.fK_Batch_ID;
			}
			set {
				if (value < 0) {
					throw new DataValidatingException("\nFK_Batch_ID set value less than 0. Value was " + value + ".", "BatchConsistOf_FK_Batch_ID");
				}
				this.fK_Batch_ID = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int FK_ComponentBatch_ID {
			get {
				if (fK_ComponentBatch_ID < 0) {
					throw new DataValidatingException("\nFK_ComponentBatch_ID property less than 0.", "BatchConsistOf_FK_ComponentBatch_ID");
				}
				return this.fK_ComponentBatch_ID;
			}
			set {
				if (value < 0) {
					throw new DataValidatingException("\nFK_ComponentBatch_ID set value less than 0. Value was " + value + ".", "BatchConsistOf_FK_ComponentBatch_ID");
				}
				this.fK_ComponentBatch_ID = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public double CalculatedAmount {
			get {
				if ((calculatedAmount < 0) || (calculatedAmount > 9999999.999)) {
					throw new DataValidatingException("\nCalculatedAmount property not between 0 and 9.999.999,999.", "BatchConsistOf_CalculatedAmount");
				}
				return this.calculatedAmount;
			}
			set {
				if ((value < 0) || (value > 9999999.999)) {
					throw new DataValidatingException("\nCalculatedAmount set value not between 0 and 9.999.999,999. Value was " + value + ".", "BatchConsistOf_CalculatedAmount");
				}
				this.calculatedAmount = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int RemotePcId {
			get {
				// Remote PC ids are limited to 0 through 199 inclusive.
				if ((remotePcId < 0) || (remotePcId > 199)) {
					throw new DataValidatingException("\nRemotePcId property not between 0 and 199.", "BatchConsistOf_RemotePcId");
				}
				return this.remotePcId;
			}
			set {
				if ((value < 0) || (value > 199)) {
					throw new DataValidatingException("\nRemotePcId set value not between 0 and 199. Value was " + value + ".", "BatchConsistOf_RemotePcId");
				}
				this.remotePcId = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public bool ShowOnGUI {
			get {
				return showOnGUI;
			}
			// Unlike the other setters, this one raises no ListChanged event.
			set {
				showOnGUI = value;
			}
		}

		public COMPONENT_TYPE ComponentType {
			get {
				return componentType;
			}
			set {
				// Any enum value is stored, with no range check.
				componentType = value;
				if ((m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, m_list.IndexOf(this)));
				}
			}
		}

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
		public BatchConsistOf clone() {
			// Reads every value through its getter, so a stored field that is out of range throws
			// here instead of being copied. m_list is not passed on, so the copy starts without an
			// owning list.
			return new BatchConsistOf(Id, ComponentAmount, FK_Component_ID, FK_Batch_ID, FK_ComponentBatch_ID, CalculatedAmount, RemotePcId, ShowOnGUI, ComponentType);
		}

		#region Append

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
		public override string ToString() {
			// Built from the getters, so it throws on invalid stored values. ComponentType is not
			// part of the text.
			return "BatchConsistOfs values are: " + "Id = " + Id + ", " + "ComponentAmount = " + ComponentAmount + ", " + "FK_Component_ID = " + FK_Component_ID + ", " + "FK_Batch_ID = " + FK_Batch_ID + ", " + "FK_ComponentBatch_ID = " + FK_ComponentBatch_ID + ", " + "CalculatedAmount = " + CalculatedAmount + ", " + "RemotePcId = " + RemotePcId + ", " + "ShowOnGUI = " + ShowOnGUI;
		}

		#endregion

		/// <summary>
		/// m_list must be a BatchConsistOfList_Adv; any other IList makes the cast throw
		/// InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e) {
		    if (this.m_list != null)
                ((BatchConsistOfList_Adv)this.m_list).InvokeOnListChanged(e);
		}

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
		public BatchConsistOf(SerializationInfo info, StreamingContext context) {
			// Field initializers run before this body, so showOnGUI is already true when
			// SerializationHelper fills the instance.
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
            // The attribute demands SerializationFormatter permission of callers;
            // SerializationHelper then writes the values.
            SerializationHelper.serializeObject(info, this);
        }
	}
	#endregion
}
