/*
 * Holds one point of a curve: its number, day, weight, daily kilograms, daily piglet kilograms,
 * four mix ids with two mix percentages, a multiphase mix id, an average daily increase and a
 * timestamp. Each numeric property checks its range in both setter and getter and throws
 * DataValidatingException, keyed by class and property name. When m_list holds the owning
 * CurvePointList_Adv, every validating setter reports an ItemChanged at this point's index through
 * InvokeListChanged. IsActive is worked out from DayNo, Weight and PointNo rather than stored.
 * Instances are copied by clone and serialized through SerializationHelper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	#region Business Entities
	// Type CurvePoint
	[Serializable()]
	public class CurvePoint : ISerializable {
		/// <summary>
		/// Database key, required to be 0 or more.
		/// </summary>
		private int id;
		private int pointNo;
		private int mix1;
		private int mix2;
		private int mix3;
		private int mix4;
		private int dayNo;
		private double weight;
		private double kgPerDay;
		private int percentMix1;
		private int fK_Curve_ID;
		private double kgPerDayPiglet;
		private int multiphaseMixId;
		/// <summary>
		/// Timestamp of the point. The tick-count constructor builds it from a raw tick value.
		/// </summary>
		private DateTime datoTid;
		private int percentMix2;
		/// <summary>
		/// Only a lower bound of 0 applies; there is no upper limit.
		/// </summary>
		private int averageIncreasePrDay;

		/// <summary>
		/// Owning list, expected to be a CurvePointList_Adv. While it is null, as it is in every
		/// constructor, setters store values without raising list events.
		/// </summary>
		[NonSerialized]
		internal IList m_list;

		/// <summary>
		/// Database constructor that takes the timestamp as a long tick count. PercentMix2 and
		/// AverageIncreasePrDay are not set and stay 0. Each argument goes through its validating
		/// setter, so one value out of range throws and no instance is returned.
		/// </summary>
		public CurvePoint(int dbId, int dbPointNo, int dbMix1, int dbMix2, int dbMix3, int dbMix4, int dbDayNo, double dbWeight, double dbKgPerDay, int dbPercentMix1, int dbFK_Curve_ID, double dbKgPerDayPiglet, int dbMultiphaseMixId, long dbDatoTid) {
			Id = dbId;
			PointNo = dbPointNo;
			Mix1 = dbMix1;
			Mix2 = dbMix2;
			Mix3 = dbMix3;
			Mix4 = dbMix4;
			DayNo = dbDayNo;
			Weight = dbWeight;
			KgPerDay = dbKgPerDay;
			PercentMix1 = dbPercentMix1;
			FK_Curve_ID = dbFK_Curve_ID;
			KgPerDayPiglet = dbKgPerDayPiglet;
			MultiphaseMixId = dbMultiphaseMixId;
			// Sets datoTid to the zero DateTime first, because the next line adds the ticks to
			// that field. For example, 0 ticks gives DateTime.MinValue. Ticks below 0 or past
			// DateTime.MaxValue make AddTicks throw ArgumentOutOfRangeException.
			DatoTid = new DateTime();
			DatoTid = datoTid.AddTicks(dbDatoTid);
		}


		/// <summary>
		/// Full constructor, also used by clone, that sets all sixteen values, including
		/// PercentMix2, AverageIncreasePrDay and a ready DateTime. Each setter checks only its own
		/// value, so the order of assignment does not change the result.
		/// </summary>
		public CurvePoint(int dbId, int dbPointNo, int dbMix1, int dbMix2, int dbMix3, int dbMix4, int dbDayNo, double dbWeight, double dbKgPerDay, int dbPercentMix1, int dbFK_Curve_ID, double dbKgPerDayPiglet, int dbMultiphaseMixId, DateTime dbDatoTid, int dbPercentMix2, int dbAverageIncreasePrDay) {
			Id = dbId;
			PointNo = dbPointNo;
			Mix1 = dbMix1;
			Mix2 = dbMix2;
			Mix3 = dbMix3;
			Mix4 = dbMix4;
			DayNo = dbDayNo;
			Weight = dbWeight;
			KgPerDay = dbKgPerDay;
			PercentMix1 = dbPercentMix1;
			FK_Curve_ID = dbFK_Curve_ID;
			KgPerDayPiglet = dbKgPerDayPiglet;
			PercentMix2 = dbPercentMix2;
			AverageIncreasePrDay = dbAverageIncreasePrDay;

			MultiphaseMixId = dbMultiphaseMixId;
			DatoTid = dbDatoTid;
		}

		/// <summary>
		/// Leaves every number at 0 and datoTid at DateTime.MinValue, and the getters accept all of
		/// these.
		/// </summary>
		public CurvePoint() {
		}

		public int Id {
			get {
				// The getter checks the stored field again, so a value that reached the field
				// without the setter throws on read instead of being returned.
				if (id < 0) {
					throw new DataValidatingException("\nId property less than 0.", "CurvePoint_Id");
				}
				return this.id;
			}
			set {
				if (value < 0) {
					throw new DataValidatingException("\nId set value less than 0. Value was " + value + ".", "CurvePoint_Id");
				}
				this.id = value;
				if ((this.m_list != null)) {
					// IndexOf finds this point's position in the owning list; a point that is not
					// in that list is reported at -1.
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int PointNo {
			get {
				// Point numbers run from 0 through 99. PointNo 1 makes IsActive true on its own.
				if ((pointNo < 0) || (pointNo > 99)) {
					throw new DataValidatingException("\nPointNo property not between 0 and 99.", "CurvePoint_PointNo");
				}
				return this.pointNo;
			}
			set {
				if ((value < 0) || (value > 99)) {
					throw new DataValidatingException("\nPointNo set value not between 0 and 99. Value was " + value + ".", "CurvePoint_PointNo");
				}
				this.pointNo = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int Mix1 {
			get {
				// Mix ids, like MultiphaseMixId, are limited to 0 through 50 inclusive.
				if ((mix1 < 0) || (mix1 > 50)) {
					throw new DataValidatingException("\nMix1 property not between 0 and 50.", "CurvePoint_Mix1");
				}
				return this.mix1;
			}
			set {
				if ((value < 0) || (value > 50)) {
					throw new DataValidatingException("\nMix1 set value not between 0 and 50. Value was " + value + ".", "CurvePoint_Mix1");
				}
				this.mix1 = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int Mix2 {
			get {
				if ((mix2 < 0) || (mix2 > 50)) {
					throw new DataValidatingException("\nMix2 property not between 0 and 50.", "CurvePoint_Mix2");
				}
				return this.mix2;
			}
			set {
				if ((value < 0) || (value > 50)) {
					throw new DataValidatingException("\nMix2 set value not between 0 and 50. Value was " + value + ".", "CurvePoint_Mix2");
				}
				this.mix2 = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int Mix3 {
			get {
				if ((mix3 < 0) || (mix3 > 50)) {
					throw new DataValidatingException("\nMix3 property not between 0 and 50.", "CurvePoint_Mix3");
				}
				return this.mix3;
			}
			set {
				if ((value < 0) || (value > 50)) {
					throw new DataValidatingException("\nMix3 set value not between 0 and 50. Value was " + value + ".", "CurvePoint_Mix3");
				}
				this.mix3 = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int Mix4 {
			get {
				if ((mix4 < 0) || (mix4 > 50)) {
					throw new DataValidatingException("\nMix4 property not between 0 and 50.", "CurvePoint_Mix4");
				}
				return this.mix4;
			}
			set {
				if ((value < 0) || (value > 50)) {
					throw new DataValidatingException("\nMix4 set value not between 0 and 50. Value was " + value + ".", "CurvePoint_Mix4");
				}
				this.mix4 = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int DayNo {
			get {
				// Day numbers run from 0 through 999 inclusive.
				if ((dayNo < 0) || (dayNo > 999)) {
					throw new DataValidatingException("\nDayNo property not between 0 and 999.", "CurvePoint_DayNo");
				}
				return this.dayNo;
			}
			set {
				if ((value < 0) || (value > 999)) {
					throw new DataValidatingException("\nDayNo set value not between 0 and 999. Value was " + value + ".", "CurvePoint_DayNo");
				}
				this.dayNo = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public double Weight {
			get {
				// Weight is accepted from 0 to 999.9 inclusive. Unlike
				// BatchConsistOf.ComponentAmount, small negatives are not set to 0, so -0.01
				// throws.
				if ((weight < 0) || (weight > 999.9)) {
					throw new DataValidatingException("\nWeight property not between 0 and 999,9.", "CurvePoint_Weight");
				}
				return this.weight;
			}
			set {
				if ((value < 0) || (value > 999.9)) {
					throw new DataValidatingException("\nWeight set value not between 0 and 999,9. Value was " + value + ".", "CurvePoint_Weight");
				}
				this.weight = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public double KgPerDay {
			get {
				// Both daily kilogram values accept 0 to 999.99 inclusive.
				if ((kgPerDay < 0) || (kgPerDay > 999.99)) {
					throw new DataValidatingException("\nKgPerDay property not between 0 and 999,99.", "CurvePoint_KgPerDay");
				}
				return this.kgPerDay;
			}
			set {
				if ((value < 0) || (value > 999.99)) {
					throw new DataValidatingException("\nKgPerDay set value not between 0 and 999,99. Value was " + value + ".", "CurvePoint_KgPerDay");
				}
				this.kgPerDay = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int PercentMix1 {
			get {
				// Both percentages accept 0 to 100 inclusive.
				if ((percentMix1 < 0) || (percentMix1 > 100)) {
					throw new DataValidatingException("\nPercentMix1 property not between 0 and 100.", "CurvePoint_PercentMix1");
				}
				return this.percentMix1;
			}
			set {
				if ((value < 0) || (value > 100)) {
					throw new DataValidatingException("\nPercentMix1 set value not between 0 and 100. Value was " + value + ".", "CurvePoint_PercentMix1");
				}
				this.percentMix1 = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int FK_Curve_ID {
			get {
				// Curve ids are limited to 0 through 40 inclusive.
				if ((fK_Curve_ID < 0) || (fK_Curve_ID > 40)) {
					throw new DataValidatingException("\nFK_Curve_ID property not between 0 and 40.", "CurvePoint_FK_Curve_ID");
				}
				return this.fK_Curve_ID;
			}
			set {
				if ((value < 0) || (value > 40)) {
					throw new DataValidatingException("\nFK_Curve_ID set value not between 0 and 40. Value was " + value + ".", "CurvePoint_FK_Curve_ID");
				}
				this.fK_Curve_ID = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public double KgPerDayPiglet {
			get {
				if ((kgPerDayPiglet < 0) || (kgPerDayPiglet > 999.99)) {
					throw new DataValidatingException("\nKgPerDayPiglet property not between 0 and 999,99.", "CurvePoint_KgPerDayPiglet");
				}
				return this.kgPerDayPiglet;
			}
			set {
				if ((value < 0) || (value > 999.99)) {
					throw new DataValidatingException("\nKgPerDayPiglet set value not between 0 and 999,99. Value was " + value + ".", "CurvePoint_KgPerDayPiglet");
				}
				this.kgPerDayPiglet = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int PercentMix2 {
			get {
				if ((percentMix2 < 0) || (percentMix2 > 100)) {
					throw new DataValidatingException("\nPercentMix2 property not between 0 and 100.", "CurvePoint_PercentMix2");
				}
				return this.percentMix2;
			}
			set {
				if ((value < 0) || (value > 100)) {
					throw new DataValidatingException("\nPercentMix2 set value not between 0 and 100. Value was " + value + ".", "CurvePoint_PercentMix2");
				}
				this.percentMix2 = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

        /// <summary>
        /// Gets or sets the average increase PR day.
        /// </summary>
        /// <value>The average increase PR day.</value>
		public int AverageIncreasePrDay {
			get {
				// Only negatives are rejected; any positive int is accepted.
				if (averageIncreasePrDay < 0) {
					throw new DataValidatingException("\nAverageIncreasePrDay property less than 0.", "CurvePoint_AverageIncreasePrDay");
				}
				return this.averageIncreasePrDay;
			}
			set {
				if (value < 0) {
					throw new DataValidatingException("\nAverageIncreasePrDay set value less than 0. Value was " + value + ".", "CurvePoint_AverageIncreasePrDay");
				}
				this.averageIncreasePrDay = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public int MultiphaseMixId {
			get {
				if ((multiphaseMixId < 0) || (multiphaseMixId > 50)) {
					throw new DataValidatingException("\nMultiphaseMixId property not between 0 and 50.", "CurvePoint_MultiphaseMixId");
				}
				return this.multiphaseMixId;
			}
			set {
				if ((value < 0) || (value > 50)) {
					throw new DataValidatingException("\nMultiphaseMixId set value not between 0 and 50. Value was " + value + ".", "CurvePoint_MultiphaseMixId");
				}
				this.multiphaseMixId = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		public DateTime DatoTid {
			get {
				if ((datoTid.Hour < 0) || (datoTid.Hour > 23) || (datoTid.Minute < 0) || (datoTid.Minute > 59)) {
					throw new DataValidatingException("\nDatoTid property not a valid DateTime objekt.", "CurvePoint_DatoTid");
				}
				return this.datoTid;
			}
			set {
				if ((value.Hour < 0) || (value.Hour > 23) || (value.Minute < 0) || (value.Minute > 59)) {
					throw new DataValidatingException("\nDatoTid set value not a valid DateTime objekt.", "CurvePoint_DatoTid");
				}
				// Stores the full DateTime, both date and time, and then raises ItemChanged in the
				// same way as the numeric setters.
				this.datoTid = value;
				if ((this.m_list != null)) {
					InvokeListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.m_list.IndexOf(this)));
				}
			}
		}

		/// <summary>
		/// Worked out, not stored: true when DayNo or Weight is above 0, or when PointNo is 1. For
		/// example, point 3 with day 0 and weight 0 is inactive, while point 1 is always active. It
		/// reads through the validating getters, so an invalid stored value throws here. Assigning
		/// the property has no effect.
		/// </summary>
		public bool IsActive {
			get {
				return ((DayNo > 0) || (Weight > 0) || (PointNo == 1));
			}
            // ReSharper disable UnusedParameter.Local
            set {
            }
            // ReSharper restore UnusedParameter.Local
		}

		/// <summary>
		/// Copies through the getters into the full constructor, so a stored field that is out of
		/// range throws instead of being copied. The copy keeps PercentMix2 and
		/// AverageIncreasePrDay but not m_list.
		/// </summary>
		public CurvePoint clone() {
			return new CurvePoint(this.Id, this.PointNo, this.Mix1, this.Mix2, this.Mix3, this.Mix4, this.DayNo, this.Weight, this.KgPerDay, this.PercentMix1, this.FK_Curve_ID, this.KgPerDayPiglet, this.MultiphaseMixId, this.DatoTid, PercentMix2, AverageIncreasePrDay);
		}

		/// <summary>
		/// m_list must be a CurvePointList_Adv; any other IList makes the cast throw
		/// InvalidCastException.
		/// </summary>
		protected virtual void InvokeListChanged(ListChangedEventArgs e) {
		    if (this.m_list != null)
				((CurvePointList_Adv)this.m_list).InvokeOnListChanged(e);
		}

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
		public CurvePoint(SerializationInfo info, StreamingContext context) {
			// Fills the instance through SerializationHelper. The class has no field initializers,
			// so every field is at its default before the helper runs.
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
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			// The attribute demands SerializationFormatter permission of callers;
			// SerializationHelper then writes the values.
			SerializationHelper.serializeObject(info, this);
		}
	}
	#endregion
}
