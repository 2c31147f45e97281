/*
 * Represents one component row of a mix, with amounts, agitator speeds, intake weights and a
 * timestamp. Every numeric and enum setter checks its range and throws DataValidatingException
 * when the value is out of range, and the getters recheck on read. After a successful store, a
 * setter raises ItemChanged through the owning list when m_list is set, using the item's current
 * index. The string setters strip apostrophes, clone copies the values through the checked
 * constructor, and serialization goes through SerializationHelper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	// ----------------------------------- MixesConsistOf -----------------------------------------

	[Serializable()]
	public class MixesConsistOf:ISerializable {

		/// <summary>
		/// Points at the list holding this item, or null when the item is in none. Nothing in this
		/// class assigns it. Because it is NonSerialized, deserialized objects start with null.
		/// </summary>
		[NonSerialized]
		internal IList m_list;

		private int id;
		private double componentAmount;
		private int alternativeComponentId;
		private AgitatorSpeed digitalAgitatorSpeed;
		private int analogAgitatorSpeed;
		private double lastIntakeCalculatedKg;
		private double lastIntakeActualKg;
		private int fK_Mixes_ID;
		private int fK_Component_ID;
		private DateTime datoTid;
		private string colorComponent = "-1";
		private string componentName = String.Empty;

		/// <summary>
		/// While this constructor runs, m_list is still null, so the setters validate without
		/// raising change events. The int agitator speed is cast and then checked by its setter.
		/// </summary>
		public MixesConsistOf( int dbId, double dbComponentAmount, int dbAlternativeComponentId, int dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, double dbLastIntakeCalculatedKg, double dbLastIntakeActualKg, int dbFK_Mixes_ID, int dbFK_Component_ID, long dbDatoTid ) {
			Id = dbId;
			ComponentAmount = dbComponentAmount;
			AlternativeComponentId = dbAlternativeComponentId;
			DigitalAgitatorSpeed = (AgitatorSpeed)dbDigitalAgitatorSpeed;
			AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
			LastIntakeCalculatedKg = dbLastIntakeCalculatedKg;
			LastIntakeActualKg = dbLastIntakeActualKg;
			FK_Mixes_ID = dbFK_Mixes_ID;
			FK_Component_ID = dbFK_Component_ID;
			// The long is a tick count from 0001-01-01: 0 gives DateTime.MinValue. A negative or
			// too-large count makes AddTicks throw ArgumentOutOfRangeException.
			DatoTid = new DateTime().AddTicks( dbDatoTid );
		}

		public MixesConsistOf( int dbId, double dbComponentAmount, int dbAlternativeComponentId, AgitatorSpeed dbDigitalAgitatorSpeed, int dbAnalogAgitatorSpeed, double dbLastIntakeCalculatedKg, double dbLastIntakeActualKg, int dbFK_Mixes_ID, int dbFK_Component_ID, DateTime dbDatoTid ) {
			Id = dbId;
			ComponentAmount = dbComponentAmount;
			AlternativeComponentId = dbAlternativeComponentId;
			DigitalAgitatorSpeed = dbDigitalAgitatorSpeed;
			AnalogAgitatorSpeed = dbAnalogAgitatorSpeed;
			LastIntakeCalculatedKg = dbLastIntakeCalculatedKg;
			LastIntakeActualKg = dbLastIntakeActualKg;
			FK_Mixes_ID = dbFK_Mixes_ID;
			FK_Component_ID = dbFK_Component_ID;
			DatoTid = dbDatoTid;
		}

		// Defaulting constructor
		public MixesConsistOf() {
		}

		/// <summary>
		/// Accepts 0 to 10000 inclusive. The change event fires only after the field is stored, so
		/// a rejected value raises nothing.
		/// </summary>
		public int Id {
			get{ if ( ( 0 > id ) || ( id > 10000 ) ) { throw new DataValidatingException( "\nId property not between 0 and 10.000.",
										"MixesConsistOf_Id" ); }
				return id; }
			set{ if ( ( 0 > value ) || ( value > 10000 ) ) { throw new DataValidatingException( "\nId set value not between 0 and 10.000. Value was " + value + ".",
											"MixesConsistOf_Id" ); }
				id = value;
				// IndexOf returns -1 when m_list does not contain this item, and that -1 is passed
				// as the event index unchanged.
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) );
			}
		}

		// 0-99999,999 with precition 3
		public double ComponentAmount {
			// The bounds are inclusive doubles: 99999.999 passes, 100000 throws.
			get{ if ( ( 0 > componentAmount ) || ( componentAmount > 99999.999 ) ) { throw new DataValidatingException( "\nComponentAmount property not between 0 and 99.999,999.",
												      "MixesConsistOf_ComponentAmount" ); }
				return componentAmount; }
			set{ if ( ( 0 > value ) || ( value > 99999.999 ) ) { throw new DataValidatingException( "\nComponentAmount set value not between 0 and 99.999,999. Value was " + value + ".",
												       "MixesConsistOf_ComponentAmount" ); }
				componentAmount = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		// 0-99
		public int AlternativeComponentId {
			get{ if ( ( 0 > alternativeComponentId ) || ( alternativeComponentId > 99 ) ) { throw new DataValidatingException( "\nAlternativeComponentId property not between 0 and 99.",
													"MixesConsistOf_AlternativeComponentId" ); }
				return alternativeComponentId; }
			set{ if ( ( 0 > value ) || ( value > 99 ) ) { throw new DataValidatingException( "\nAlternativeComponentId set value not between 0 and 99. Value was " + value + ".",
												 "MixesConsistOf_AlternativeComponentId" ); }
				alternativeComponentId = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		// 1-3 Enum
		public AgitatorSpeed DigitalAgitatorSpeed {
			get{ if ( !( Enum.IsDefined( typeof( AgitatorSpeed ), digitalAgitatorSpeed ) ) ) { throw new DataValidatingException( "\nDigitalAgitatorSpeed property not a valid enum.",
											       "MixesConsistOf_DigitalAgitatorSpeed" ); }
				return digitalAgitatorSpeed; }
			set{ if ( !( Enum.IsDefined( typeof( AgitatorSpeed ), value ) ) ) { throw new DataValidatingException( "\nDigitalAgitatorSpeed set value not a valid enum. Value was " + value + ".",
												"MixesConsistOf_DigitalAgitatorSpeed" ); }
				digitalAgitatorSpeed = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		// 0-100
		public int AnalogAgitatorSpeed {
			get{ if ( ( 0 > analogAgitatorSpeed ) || ( analogAgitatorSpeed > 100 ) ) { throw new DataValidatingException( "\nAnalogAgitatorSpeed property not between 0 and 100.",
												   "MixesConsistOf_AnalogAgitatorSpeed" ); }
				return analogAgitatorSpeed; }
			set{ if ( ( 0 > value ) || ( value > 100 ) ) { throw new DataValidatingException( "\nAnalogAgitatorSpeed set value not between 0 and 100. Value was " + value + ".",
											    "MixesConsistOf_AnalogAgitatorSpeed" ); }
				analogAgitatorSpeed = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		/// <summary>
		/// The upper bound here is 50, narrower than the 99 used for component ids.
		/// </summary>
		public int FK_Mixes_ID {
			get{ if ( ( 0 > fK_Mixes_ID ) || ( fK_Mixes_ID > 50 ) ) { throw new DataValidatingException( "\nFK_Mixes_ID property not between 0 and 50.",
										     "MixesConsistOf_FK_Mixes_ID" ); }
				return fK_Mixes_ID; }
			set{ if ( ( 0 > value ) || ( value > 50 ) ) { throw new DataValidatingException( "\nFK_Mixes_ID set value not between 0 and 50. Value was " + value + ".",
											 "MixesConsistOf_FK_Mixes_ID" ); }
				fK_Mixes_ID = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		public int FK_Component_ID {
			get{ if ( ( 0 > fK_Component_ID ) || ( fK_Component_ID > 99 ) ) { throw new DataValidatingException( "\nFK_Component_ID property not between 0 and 99.",
										      "MixesConsistOf_FK_Component_ID" ); }
				return fK_Component_ID; }
			set{ if ( ( 0 > value ) || ( value > 99 ) ) { throw new DataValidatingException( "\nFK_Component_ID set value not between 0 and 99. Value was " + value + ".",
											  "MixesConsistOf_FK_Component_ID" ); }
				fK_Component_ID = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}


		public double LastIntakeCalculatedKg {
			get{ if ( ( 0 > lastIntakeCalculatedKg ) || ( lastIntakeCalculatedKg > 99999.999 ) ) { throw new DataValidatingException( "\nLastIntakeCalculatedKg property not between 0 and 99.999,999.",
													       "MixesConsistOf_LastIntakeCalculatedKg" ); }
				return lastIntakeCalculatedKg; }
			set{ if ( ( 0 > value ) || ( value > 99999.999 ) ) { throw new DataValidatingException( "\nLastIntakeCalculatedKg set value not between 0 and 99.999,999. Value was " + value + ".",
												 "MixesConsistOf_LastIntakeCalculatedKg" ); }
				lastIntakeCalculatedKg = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		// Precision 3
		public double LastIntakeActualKg {
			get{ if ( ( 0 > lastIntakeActualKg ) || ( lastIntakeActualKg > 99999.999 ) ) { throw new DataValidatingException( "\nLastIntakeActualKg property not between 0 and 99.999,999.",
													      "MixesConsistOf_LastIntakeActualKg" ); }
				return lastIntakeActualKg; }
			set{ if ( ( 0 > value ) || ( value > 99999.999 ) ) { throw new DataValidatingException( "\nLastIntakeActualKg set value not between 0 and 99.999,999. Value was " + value + ".",
												"MixesConsistOf_LastIntakeActualKg" ); }
				lastIntakeActualKg = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		public DateTime DatoTid {
			get{ if ( ( 0 > datoTid.Hour ) || ( datoTid.Hour > 23 ) || ( 0 > datoTid.Minute ) || ( datoTid.Minute > 59 ) ) { throw new DataValidatingException( "\nDatoTid property not a valid DateTime objekt.",
									       "MixesConsistOf_DatoTid" ); }
				return datoTid; }
			set{ if ( ( 0 > value.Hour ) || ( value.Hour > 23 ) || ( 0 > value.Minute ) || ( value.Minute > 59 ) ) { throw new DataValidatingException( "\nDatoTid set value not a valid DateTime objekt.",
												 "MixesConsistOf_DatoTid" ); }
				datoTid = value;
				if ( m_list != null )
					InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		// 12-char nvarchar: '-1' (The 12-chars colours is only default in the database. The box is 32k) Dont change this without changing the dataset - could couse freezes
		public string ColorComponent {
			get { return colorComponent; }
			// Every apostrophe is removed before storing, so "a'b" is stored as "ab". A null value
			// makes Replace throw NullReferenceException before anything is stored.
			set { value = value.Replace( "'", "" ); //Warning: Internal string replacement MAY couse data-manipulations
					colorComponent = value;
					if ( m_list != null )
						InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}


		// C#-char nvarcar(50) optimized dataset: LTRIM(RTRIM(dbo.Component.Name))
		public string ComponentName {
			get { return componentName; }
			set { value = value.Replace( "'", "" ); //Warning: Internal string replacement MAY couse data-manipulations
					componentName = value;
					if ( m_list != null ) InvokeListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, m_list.IndexOf( this ) ) ); }
		}

		/// <summary>
		/// Always reports true, and assignments are silently discarded.
		/// </summary>
		public bool IsActive {
			get {return true;}
			set {}
		}

		/// <summary>
		/// The copy is built through the DateTime constructor, so every value passes its setter
		/// again. Its m_list is null, so it raises no list events until something assigns it. The
		/// strings already have their apostrophes stripped, so copying them changes nothing.
		/// </summary>
		public MixesConsistOf clone() {
			MixesConsistOf newMixesConsistOf = new MixesConsistOf( this.Id,
										   this.ComponentAmount,
										   this.AlternativeComponentId,
										   this.DigitalAgitatorSpeed,
										   this.AnalogAgitatorSpeed,
										   this.LastIntakeCalculatedKg,
										   this.LastIntakeActualKg,
										   this.FK_Mixes_ID,
										   this.FK_Component_ID,
										   this.DatoTid );
			newMixesConsistOf.ColorComponent = this.ColorComponent;
			newMixesConsistOf.ComponentName = this.ComponentName;
			return newMixesConsistOf;
		}

		// Since "MixesConsistOfList_Adv" is derived from "DBList" which IS bindable, we add the InvokeListChanged which is also defined in DBList..
		protected virtual void InvokeListChanged( ListChangedEventArgs e ) {
			if ( this.m_list != null )
				( (MixesConsistOfList_Adv)( this.m_list ) ).InvokeOnListChanged( e );
		}
		#region serializaion functionality
		// =============== I-Serializable Stuff =============
		public MixesConsistOf( SerializationInfo info, StreamingContext context ) {
			// No setter runs in this path, so restored values are checked only when their getters
			// are later read.
			SerializationHelper.deserializeObject( info, this ); 
		}

		public void GetObjectData ( SerializationInfo info, StreamingContext context ) {
			SerializationHelper.serializeObject( info, this ); 
		}
		#endregion
	}
}
