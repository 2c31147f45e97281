/*
 * Holds several serializable types for the business entities. RemotePDBServerOfflineException
 * carries an optional Pcid, and ExpectedConsumptionOfCompList_Adv is a typed, data-binding list.
 * Whenever an item enters or leaves that list, the list sets or clears the item's m_list reference
 * to itself, and it raises ListChanged unless a BeginInit/EndInit batch is open.
 * ThrottleValveTablePoint and ScaleSettings are value objects whose setters and getters check
 * ranges or enum membership and throw DataValidatingException on a bad value. The exception and
 * both value objects serialize through SerializationHelper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	[Serializable()]
	public class RemotePDBServerOfflineException : Exception, ISerializable {
		private int pcid;	// Needed for methods not covered by the same database session loop (updateCurrentMixToMix and others)
		public RemotePDBServerOfflineException( string message )
			:base( message ) {
		}

		/// <summary>
		/// Pcid stays 0 when the exception is built with the message-only constructor or the
		/// inner-exception constructor.
		/// </summary>
		public int Pcid { get { return pcid; } set { pcid = value; } }

		public RemotePDBServerOfflineException( string message, int pcid )
			:base( message ) {
			Pcid = pcid;
		}

		// Used so we don't re-throw connection-exceptions, and for throwing the exeptions from the other side
		public RemotePDBServerOfflineException( string message, Exception innerException )
			: base( message, innerException ) {
		}

		// The below constructors are for compatability with serialization.
		// http://msdn2.microsoft.com/en-us/library/ms229064.aspx
		public RemotePDBServerOfflineException( SerializationInfo info,
										StreamingContext context )
			: base( info, context ) {
			// The base Exception constructor restores the message and inner exception, and
			// SerializationHelper restores Pcid.
			SerializationHelper.deserializeObject( info, this ); 
		}

		/// <summary>
		/// The base call writes the Exception state first and the helper then adds this type's own
		/// data. The deserializing constructor reads them back in the same pairing, so the two must
		/// be changed together.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context ) {
			base.GetObjectData( info, context );
			SerializationHelper.serializeObject( info, this ); 
		}
	}

	/// <summary>
	/// A typed, bindable list of ExpectedConsumptionOfComp. Every insert, set, remove and clear
	/// goes through the CollectionBase hooks below, and those hooks keep each item's m_list
	/// pointing at the list that holds it.
	/// </summary>
	[Serializable()]
	public class ExpectedConsumptionOfCompList_Adv:CollectionBase, IBindingList, ISupportInitialize {
		public ExpectedConsumptionOfCompList_Adv()	// Standard constructor. Defined and empty to avoid compiler warnings
		{}

		/// <summary>
		/// Adding through List, not the inner list, makes CollectionBase call OnValidate and then
		/// OnInsertComplete. That check rejects anything that is not an ExpectedConsumptionOfComp,
		/// then sets m_list and raises ItemAdded.
		/// </summary>
		public void Add( ExpectedConsumptionOfComp expectedConsumptionOfComp ) {
			List.Add( expectedConsumptionOfComp );
		}

		// =============================== INDEXER ==================================
		public ExpectedConsumptionOfComp this[int index] {
			// The getter casts the stored object. The setter runs OnValidate and then
			// OnSetComplete, which moves the back-reference from the old item to the new one.
			get { return (ExpectedConsumptionOfComp)List[ index ]; }
			set { List[ index ] = value; }
		}

		// ======================== IMPLEMENTATION OF THINGS ========================

		// ===================== OnValidate (CollectionBase) ========================
		protected override void OnValidate( object value ) {
			// The base implementation rejects null with ArgumentNullException before the type
			// check runs, so null never reaches the ArgumentException below.
			base.OnValidate( value );
			if ( !( value is ExpectedConsumptionOfComp ) ) {
				throw new ArgumentException( "Only ExpectedConsumptionOfComp objects can be added to the collection!" );
			}
		}

		// ============================= AddNew (IBindingList) ======================
		public object AddNew() {
			// The new item is already in the list, with m_list set and ItemAdded raised (outside a
			// batch), by the time a binding control receives it.
			ExpectedConsumptionOfComp rslt = new ExpectedConsumptionOfComp();
			Add( rslt );
			return rslt;
		}

		public bool AllowNew { get { return true; } }
		// FALSE to remove the [+] in the DataGrid UI controller
		public bool AllowRemove { get { return true; } }
		public bool AllowEdit { get { return true; } }

		/// <summary>
		/// The sort, search and index members below all throw NotSupportedException. Binding
		/// consumers must read these flags before they call them.
		/// </summary>
		public bool SupportsSorting { get { return false; } }
		public bool SupportsSearching { get { return false; } }

		// NOT IMPLEMENTED BELOW
		public void AddIndex( PropertyDescriptor property ) {
			throw new NotSupportedException();
		}

		public void ApplySort( PropertyDescriptor property, ListSortDirection direction ) {
			throw new NotSupportedException();
		}

		public int Find( PropertyDescriptor property, object key ) {
			throw new NotSupportedException();
		}

		public void RemoveSort() {
			throw new NotSupportedException();
		}

		public void RemoveIndex( PropertyDescriptor property ) {
			throw new NotSupportedException();
		}

		public PropertyDescriptor SortProperty {
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// IsSorted throws instead of returning false, so any caller that reads it directly gets an
		/// exception.
		/// </summary>
		public bool IsSorted {
			get { throw new NotSupportedException(); }
		}

		public ListSortDirection SortDirection {
			get { throw new NotSupportedException(); }
		}

		// ============================= ListChanged (IBindingList) ==================
		[NonSerialized]
		private ListChangedEventHandler m_listChangedHandler;

		public bool SupportsChangeNotification {
			get { return true; }
		}

		/// <summary>
		/// Every handler added is kept, and removing one detaches only that handler.
		/// </summary>
		public event ListChangedEventHandler ListChanged {
			add { m_listChangedHandler += value; }
			remove { m_listChangedHandler -= value; }
		}

		protected virtual void OnListChanged( ListChangedEventArgs e ) {
			// Calls the handlers without the batch check. InvokeOnListChanged adds that check for
			// the item hooks, while EndInit calls this method directly. The handler field is
			// NonSerialized, so a deserialized list starts with no subscribers.
			if ( m_listChangedHandler != null )
				m_listChangedHandler( this, e );
		}
		// ---------------------------------

		protected override void OnRemoveComplete( int index, object value ) {
			( (ExpectedConsumptionOfComp)value ).m_list = null;
			// Clears the removed item's back-reference so it no longer points at this list. The
			// index is the position the item held before removal.
			InvokeOnListChanged( new ListChangedEventArgs( ListChangedType.ItemDeleted, index ) );
		}

		protected override void OnInsertComplete( int index, object value ) {
			( (ExpectedConsumptionOfComp)value ).m_list = this;
			// Links the new item back to this list before announcing it at its insertion index.
			InvokeOnListChanged( new ListChangedEventArgs( ListChangedType.ItemAdded, index ) );
		}

		protected override void OnClearComplete() {
			// Reset with -1 indices tells bound controls to reread the whole list rather than one
			// row.
			InvokeOnListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1, -1 ) );
		}

		protected override void OnClear() {
			// OnClear runs before the inner list is emptied, which is the last point where the
			// items can still be enumerated to detach them. By OnClearComplete they are gone.
			foreach ( ExpectedConsumptionOfComp item in this )
				item.m_list = null;
		}

		protected override void OnSetComplete( int index, object oldValue, object newValue ) {
			// Assigning the same instance to its own slot returns here, so its back-reference is
			// kept and no ItemChanged is raised. The old item is cleared before the new one is
			// set.
			if ( oldValue == newValue ) return;
			( (ExpectedConsumptionOfComp)oldValue ).m_list = null;
			( (ExpectedConsumptionOfComp)newValue ).m_list = this;

			InvokeOnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged, index ) );
		}

		// These methods and property are for support of the ISupportInitialize interface. Its implements batch initialization of the object.
		// This allows us to set the PropertyValues of most objects outside the PDB-Server without the server reacting to it in different manners.
		// For example it may be good to disable notification of changes to an object so that the server e.g doesnt try to flush the data to the database
		// for every property of the object changed. (ListChanged events only occur for bindable Equipment Private objects).
		private int m_initCounter;
		/// <summary>
		/// Batches nest: two BeginInit calls need two EndInit calls before notifications resume.
		/// </summary>
		public bool InBatchInitialization {
			get { return m_initCounter > 0; }
		}

		public void BeginInit() {
			m_initCounter++;
		}

		/// <summary>
		/// An EndInit call at count zero is ignored. Example: BeginInit, BeginInit, Add (no event),
		/// EndInit (count 1, no event), EndInit (count 0, one Reset). That single Reset stands in
		/// for every event suppressed during the batch.
		/// </summary>
		public void EndInit() {
			if ( m_initCounter > 0 ) {
				m_initCounter--;
				if ( m_initCounter == 0 ) {
					OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1, -1 ) );
				}
			}
		}

		/// <summary>
		/// Internal so that code in this assembly can route change notifications through the batch
		/// check instead of raising them directly.
		/// </summary>
		internal void InvokeOnListChanged( ListChangedEventArgs e ) {
			if ( !InBatchInitialization ) OnListChanged( e );
		}
	}

	[Serializable()]
	public class BackgroundRefillParamsList {
		/// <summary>
		/// The setter accepts any ArrayList, including null, and replaces the whole backing list.
		/// </summary>
		ArrayList list = new ArrayList();

		public BackgroundRefillParamsList() {			// cTor
		}

		public ArrayList List {
			get { return list;}
			set { list = value; }
		}
	}

	// =============================================================================
	[Serializable()]
	public class ThrottleValveTablePoint: ISerializable {
		private int id;
		private double flowRate;
		private THROTTLE_VALVE throttleValve;

		/// <summary>
		/// The int is cast to the enum without checking. The ThrottleValve setter then uses
		/// Enum.IsDefined, so an undefined number throws DataValidatingException. Each property is
		/// validated in turn, so the first value out of range stops construction.
		/// </summary>
		public ThrottleValveTablePoint( int dbId, double dbFlowRate, int dbThrottleValve ) {
			Id = dbId;
			FlowRate = dbFlowRate;
			ThrottleValve = (THROTTLE_VALVE)dbThrottleValve;
		}

		public ThrottleValveTablePoint( int dbId, double dbFlowRate, THROTTLE_VALVE dbThrottleValve ) {
			Id = dbId;
			FlowRate = dbFlowRate;
			ThrottleValve = dbThrottleValve;
		}

		// Clone: NB! We have NO Deep-copying on our references (i.e we only shallow-copy them) but they are all const, - so who cares..
		public ThrottleValveTablePoint clone() {
			return ( new ThrottleValveTablePoint( this.Id,
								  this.FlowRate,
								  this.ThrottleValve ) );
		}

		public override string ToString() {
			return "ThrottleValveTablePoint values are: Id = " + this.Id +
			", FlowRate = " + this.FlowRate +
			", ThrottleValve = " + this.ThrottleValve;
		}

		public int Id {
			// The getter repeats the setter's check. A field value that reached this object
			// without the setter, for example 0, throws on read. Valid ids are 1 to 10 inclusive:
			// 10 passes and 11 throws.
			get{ if ( ( 1 > id ) || ( id > 10 ) ) { throw new DataValidatingException( "\nId property not between 1 and 10.",
										  "ThrottleValveTablePoint_Id" ); }
				return id; }
			set{ if ( ( 1 > value ) || ( value > 10 ) ) { throw new DataValidatingException( "\nId set value not between 1 and 10. Value was " + value + ".",
											    "ThrottleValveTablePoint_Id" ); }
				id = value; }
		}

		// 0-9,9
		public double FlowRate {
			// The bounds are inclusive and compared as doubles: 9.9 passes, 9.95 throws.
			get{ if ( ( 0 > flowRate ) || ( flowRate > 9.9 ) ) { throw new DataValidatingException( "\nFlowRate property not between 0 and 9,9.",
										       "ThrottleValveTablePoint_FlowRate" ); }
				return flowRate; }
			set{ if ( ( 0 > value ) || ( value > 9.9 ) ) { throw new DataValidatingException( "\nFlowRate set value not between 0 and 9,9. Value was " + value + ".",
											 "ThrottleValveTablePoint_FlowRate" ); }
				flowRate = value; }
		}

		// 0-100 An enum
		public THROTTLE_VALVE ThrottleValve {
			get{ if ( !( Enum.IsDefined( typeof( THROTTLE_VALVE ), throttleValve ) ) ) { throw new DataValidatingException( "\nThrottleValve property not a valid enum.",
											  "ThrottleValveTablePoint_ThrottleValve" ); }
				return throttleValve; }
			set{ if ( !( Enum.IsDefined( typeof( THROTTLE_VALVE ), value ) ) ) { throw new DataValidatingException( "\nThrottleValve set value not a valid enum. Value was " + value + ".",
											    "ThrottleValveTablePoint_ThrottleValve" ); }
				throttleValve = value; }
		}

		// =============== I-Serializable Stuff =============
		public ThrottleValveTablePoint( SerializationInfo info, StreamingContext context ) {
			SerializationHelper.deserializeObject( info, this ); 
		}

		public void GetObjectData ( SerializationInfo info, StreamingContext context ) {
			SerializationHelper.serializeObject( info, this ); 
		}
	}

	// =============================================================================
	[Serializable()]
	public class ScaleSettings:ISerializable {
		private int scaleId;
		/// <summary>
		/// Both constructors assign every field, so these initializers only take effect in the
		/// deserialization constructor, where they run before the helper.
		/// </summary>
		private int timeConstant = 5;
		private NOTCH_FILTER notchFilter;
		private NOMINAL_SENSITIVITY nominalSensitivity = NOMINAL_SENSITIVITY.NS_2mV_V;
		private BRIDGE_VOLTAGE bridgeVoltage = BRIDGE_VOLTAGE.V10;
		private int inputOutputResistance = 350;
		private int numberOfLoadCelles;

		/// <summary>
		/// Constants. The Gain, Calibration and ScaleResolution setters discard their value, so
		/// these properties always report the values below.
		/// </summary>
		private const int gain = 3;
		private const CALIBRATION calibration = CALIBRATION.INTERNAL_CALIBRATION;
		private const SCALE_RESOLUTION scaleResolution = SCALE_RESOLUTION.SCALE_RESOLUTION_16_bit;

		/// <summary>
		/// Only ScaleId and NotchFilter are checked. TimeConstant, NominalSensitivity,
		/// BridgeVoltage, InputOutputResistance and NumberOfLoadCelles are stored as given, and the
		/// enum casts accept undefined numbers.
		/// </summary>
		public ScaleSettings( int dbScaleId, int dbTimeConstant, int dbNotchFilter, int dbNominalSensitivity, int dbBridgeVoltage, int dbInputOutputResistance, int dbNumberOfLoadCelles ) {
			ScaleId = dbScaleId;
			TimeConstant = dbTimeConstant;
			NotchFilter = (NOTCH_FILTER)dbNotchFilter;
			NominalSensitivity = (NOMINAL_SENSITIVITY)dbNominalSensitivity;
			BridgeVoltage = (BRIDGE_VOLTAGE)dbBridgeVoltage;
			InputOutputResistance = dbInputOutputResistance;
			NumberOfLoadCelles = dbNumberOfLoadCelles;
		}

		public ScaleSettings( int scaleId, int timeConstant, NOTCH_FILTER notchFilter, NOMINAL_SENSITIVITY nominalSensitivity, BRIDGE_VOLTAGE bridgeVoltage, int inputOutputResistance, int numberOfLoadCelles ) {
			ScaleId = scaleId;
			TimeConstant = timeConstant;
			NotchFilter = notchFilter;
			NominalSensitivity = nominalSensitivity;
			BridgeVoltage = bridgeVoltage;
			InputOutputResistance = inputOutputResistance;
			NumberOfLoadCelles = numberOfLoadCelles;
		}

		// 0-5 Referes to what load-sell is polled e.g. 0-1
		public int ScaleId {
			// Six valid ids, 0 to 5 inclusive. Like the other checked getters, it rechecks the
			// stored field on each read.
			get{ if ( ( 0 > scaleId ) || ( scaleId > 5 ) ) { throw new DataValidatingException( "\nScaleId property not between 0 and 5.",
										    "ScaleSettings_ScaleId" ); }
				return scaleId; }
			set{ if ( ( 0 > value ) || ( value > 5 ) ) { throw new DataValidatingException( "\nScaleId set value not between 0 and 5. Value was " + value + ".",
											 "ScaleSettings_ScaleId" ); }
				scaleId = value; }
		}

		public int TimeConstant {
			get {return timeConstant; }
			set { timeConstant = value; }
		}

		public NOTCH_FILTER NotchFilter {
			get{ if ( !( Enum.IsDefined( typeof( NOTCH_FILTER ), notchFilter ) ) ) { throw new DataValidatingException( "\nNotchFilter property not a valid enum.",
										   "ScaleSettings_NotchFilter" ); }
				return notchFilter; }
			set{ if ( !( Enum.IsDefined( typeof( NOTCH_FILTER ), value ) ) ) { throw new DataValidatingException( "\nNotchFilter set value not a valid enum. Value was " + value + ".",
											     "ScaleSettings_NotchFilter" ); }
				notchFilter = value; }
		}

		public NOMINAL_SENSITIVITY NominalSensitivity {
			get { return nominalSensitivity; }
			set { nominalSensitivity = value; }
		}

		public BRIDGE_VOLTAGE BridgeVoltage {
			get { return bridgeVoltage; }
			set { bridgeVoltage = value; }
		}

		public int InputOutputResistance {
			get { return inputOutputResistance; }
			set { inputOutputResistance = value; }
		}

		public int NumberOfLoadCelles {
			get { return numberOfLoadCelles; }
			set { numberOfLoadCelles = value; }
		}

		// Same value into each and +EVERY SCALE-CONTROLLER
		public int Gain {
			get { return gain; }
			set { }
		}

		public CALIBRATION Calibration {
			get { return calibration; }
			set { }
		}

		public SCALE_RESOLUTION ScaleResolution {
			get {return scaleResolution; }
			set { }
		}

		// =============== I-Serializable Stuff =============
		public ScaleSettings( SerializationInfo info, StreamingContext context ) {
			SerializationHelper.deserializeObject( info, this ); 
		}

		public void GetObjectData ( SerializationInfo info, StreamingContext context ) {
			SerializationHelper.serializeObject( info, this ); 
		}
	}
}
