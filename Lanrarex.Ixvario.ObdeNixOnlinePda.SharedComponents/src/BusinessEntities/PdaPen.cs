/*
 * Holds one feeding pen in two layers. The plain layer holds name, days, weight, animal counts,
 * deviation, quantities, valve status and ids. The second layer is a set of Pda-prefixed copies
 * whose setters check ranges and throw on bad values. Every value constructor fills the plain
 * fields and then copies them through those checking setters, so a pen whose plain data falls
 * outside a Pda range cannot be built. Activity, timestamps and sync flags sit beside the two
 * layers, and clone builds a new pen through the full constructor instead of copying fields.
 */
using System;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	/// <summary>
	/// Summary description for PdaPen.
	/// </summary>
	[Serializable]
	public class PdaPen
	{
		#region getHashKey
		/// <summary>
		/// Combines controller and pen id into one int: pcId 3 and Id 42 give 3*1000+42 = 3042.
		/// Keys stay distinct across controllers only while Id is between 0 and 999, since pcId 3
		/// with Id 1042 also gives 4042, the same as pcId 4 with Id 42. In the default unchecked
		/// context, a pcId above 2,147,483 makes the product wrap around.
		/// </summary>
		public int getHashKeyForImportExportServer()
		{
			return pcId*1000 + Id;
		}
		#endregion

		private int					id;
		
		private int					pcId;
		
		/// <summary>
		/// Starts as the empty string, not null, so a default pen's Name can be used as text
		/// without a null check.
		/// </summary>
		private string				name				= "";
		
		private int					days;
		
		private double				weight;
		
		private int					noOfSows;
		
		private int					noOfPigs;
		
		private int					mixture;
		
		/// <summary>
		/// '!' is one of the three characters PdaDeviation accepts, so a default pen's deviation
		/// would pass that check if copied across.
		/// </summary>
		private char				deviation			= '!';
		
		private int					deviationDays;
		
		private int					deviationPercent;
		
		private double				distributionQuantityKg;
		
		private double				percentOfMaxDailyQuantity;
		
		private int					penDays;
		
		private double				summation;
		
		private double				fixedQuantity;
		
		private FEEDINGVALVE_STATUS	valveStatus;
		
		private int					feedingValve_ID;
		
		private int					section_ID;
		
		private int					group_ID;
		
		private int					curve_ID;
		
		private string				multiphaseMixture	= "";

		// Used for import/export or PDA sync
		private string				pdaName				= "";
		private int					pdaDays;
		private double				pdaWeight;
		private int					pdaNoOfSows;
		private int					pdaNoOfPigs;
		private	char				pdaDeviation		= '!';
		private int					pdaDeviationDays;
		private int					pdaDeviationPercent;
		private double				pdaFixedQuantity;
		private FEEDINGVALVE_STATUS	pdaValveStatus;
		private int					pdaGroup_ID;
		private int					pdaCurve_ID;
		/// <summary>
		/// Has no initializer, but every constructor sets it: the default and short constructors
		/// set true, and the full one uses its argument.
		/// </summary>
		private bool				isActive;
		/// <summary>
		/// The sync flags start true and both timestamps start at 0. No constructor sets
		/// pdaLastModified, so it stays 0 until its setter is called, and a clone has 0 as well.
		/// </summary>
		private	bool				pdaLastSyncSucceeded= true;
		private long				lastModified		= 0;
		private long				pdaLastModified		= 0;
		private bool				pdaPenSynchronizedWithServer = true;

		#region LastModified
		public long LastModified
		{
			get
			{
				return lastModified;
			}
			set
			{
				lastModified				= value;
			}
		}
		#endregion

		#region Id
		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				id							= value;
			}
		}
		#endregion

		#region PcId
		public int PcId
		{
			get
			{
				return pcId;
			}
			set
			{
				pcId						= value;
			}
		}
		#endregion

		#region Name
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name						= value;
			}
		}
		#endregion

		#region Days
		public int Days
		{
			get
			{
				return days;
			}
			set
			{
				days						= value;
			}
		}
		#endregion

		#region Weight
		public double Weight
		{
			get
			{
				return weight;
			}
			set
			{
				weight						= value;
			}
		}
		#endregion

		#region NoOfSows
		public int NoOfSows
		{
			get
			{
				return noOfSows;
			}
			set
			{
				noOfSows					= value;
			}
		}
		#endregion

		#region NoOfPigs
		public int NoOfPigs
		{
			get
			{
				return noOfPigs;
			}
			set
			{
				noOfPigs					= value;
			}
		}
		#endregion

		#region Mixture
		public int Mixture
		{
			get
			{
				return mixture;
			}
			set
			{
				mixture						= value;
			}
		}
		#endregion

		#region Deviation
		public char Deviation
		{
			get
			{
				return deviation;
			}
			set
			{
				deviation					= value;
			}
		}
		#endregion

		#region DeviationDays
		public int DeviationDays
		{
			get
			{
				return deviationDays;
			}
			set
			{
				deviationDays				= value;
			}
		}
		#endregion

		#region DeviationPercent
		public int DeviationPercent
		{
			get
			{
				return deviationPercent;
			}
			set
			{
				deviationPercent			= value;
			}
		}
		#endregion

		#region DistributionQuantityKg
		public double DistributionQuantityKg
		{
			get
			{
				return distributionQuantityKg;
			}
			set
			{
				distributionQuantityKg		= value;
			}
		}
		#endregion

		#region PercentOfMaxDailyQuantity
		public double PercentOfMaxDailyQuantity
		{
			get
			{
				return percentOfMaxDailyQuantity;
			}
			set
			{
				percentOfMaxDailyQuantity	= value;
			}
		}
		#endregion

		#region PenDays
		public int PenDays
		{
			get
			{
				return penDays;
			}
			set
			{
				penDays						= value;
			}
		}
		#endregion

		#region Summation
		public double Summation
		{
			get
			{
				return summation;
			}
			set
			{
				summation					= value;
			}
		}
		#endregion

		#region FixedQuantity
		public double FixedQuantity
		{
			get
			{
				return fixedQuantity;
			}
			set
			{
				fixedQuantity						= value;
			}
		}
		#endregion

		#region ValveStatus
		public FEEDINGVALVE_STATUS ValveStatus
		{
			get
			{
				return valveStatus;
			}
			set
			{
				valveStatus					= value;
			}
		}
		#endregion

		#region FeedingValve_Id
		public int FeedingValve_Id
		{
			get
			{
				return feedingValve_ID;
			}
			set
			{
				feedingValve_ID				= value;
			}
		}
		#endregion

		#region Section_ID
		public int Section_Id
		{
			get
			{
				return section_ID;
			}
			set
			{
				section_ID					= value;
			}
		}
		#endregion

		#region Group_ID
		public int Group_Id
		{
			get
			{
				return group_ID;
			}
			set
			{
				group_ID					= value;
			}
		}
		#endregion

		#region Curve_ID
		public int Curve_Id
		{
			get
			{
				return curve_ID;
			}
			set
			{
				curve_ID					= value;
			}
		}
		#endregion

		#region MultiphaseMixture
		public string MultiphaseMixture
		{
			get
			{
				return multiphaseMixture;
			}
			set
			{
				multiphaseMixture			= value;
			}
		}
		#endregion

		#region PdaName
		public string PdaName
		{
			get
			{
				return pdaName;
			}
			set
			{
				// Removes every single quote before storing, so "Pen'1" becomes "Pen1". Replace is
				// called on the value itself, so a null name throws NullReferenceException and
				// leaves the old name in place.
				value						= value.Replace("'", "");
				pdaName						= value;
			}
		}
		#endregion

		#region PdaDays
		public int PdaDays
		{
			get
			{
				return pdaDays;
			}
			set
			{
				// Values outside 0 to 999 inclusive throw a plain Exception whose message starts
				// "Data validation:" and names the property and the value. On a throw the field
				// keeps its previous value. The other Pda setters follow the same pattern with
				// their own bounds.
				if ((value < 0) || (value > 999))
				{
					throw new Exception("Data validation: (PdaDays) 0 - 999 value was " +
						value);
				}
				pdaDays						= value;
			}
		}
		#endregion

		#region PdaWeight
		public double PdaWeight
		{
			get
			{
				return pdaWeight;
			}
			set
			{
				// Accepts -1 to 999.9 inclusive, with no rounding, so 999.95 and -1.5 both throw.
				if ((value < -1) || (value > 999.9))
				{
					throw new Exception("Data validation: (PdaWeight) -1.0 - 999.9 value was "
						+ value);
				}
				pdaWeight				= value;
			}
		}
		#endregion

		#region PdaNoOfSows
		public int PdaNoOfSows
		{
			get
			{
				return pdaNoOfSows;
			}
			set
			{
				// Accepts -1 to 49 inclusive.
				if ((value < -1) || (value > 49))
				{
					throw new Exception("Data validation: (PdaNoOfSows) -1 - 49 value was " +
						value);
				}
				pdaNoOfSows					= value;
			}
		}
		#endregion

		#region PdaNoOfPigs
		public int PdaNoOfPigs
		{
			get
			{
				return pdaNoOfPigs;
			}
			set
			{
				// Accepts -1 to 9999 inclusive.
				if ((value < -1) || (value > 9999))
				{
					throw new Exception("Data validation: (PdaNoOfPigs) -1 - 9999 value was " +
						value);
				}
				pdaNoOfPigs					= value;
			}
		}
		#endregion

		#region PdaDeviation
		public char PdaDeviation
		{
			get
			{
				return pdaDeviation;
			}
			set
			{
				// Accepts only '!', '+' and '-'. Any other char, including a space or a letter,
				// throws.
				if ((value == '!') || (value == '+') || (value == '-'))
				{
					pdaDeviation				= value;
				}
				else
				{
					throw new Exception("Data validation: (PdaDeviation) !,+ or - value was " +
						value);
				}
			}
		}
		#endregion

		#region PdaDeviationDays
		public int PdaDeviationDays
		{
			get
			{
				return pdaDeviationDays;
			}
			set
			{
				// Accepts -1 to 9 inclusive, so 10 deviation days throws.
				if ((value < -1) || (value > 9))
				{
					throw new Exception("Data validation: (PdaDeviationDays) -1 - 9 value was " +
						value);
				}
				pdaDeviationDays			= value;
			}
		}
		#endregion

		#region PdaDeviationPercent
		public int PdaDeviationPercent
		{
			get
			{
				return pdaDeviationPercent;
			}
			set
			{
				// Accepts -1 to 99 inclusive, so 100 throws.
				if ((value < -1) || (value > 99))
				{
					throw new Exception(
						"Data validation: (PdaDeviationPercent) -1 - 99 value was " +
						value);
				}
				pdaDeviationPercent			= value;
			}
		}
		#endregion

		#region PdaFixedQuantity
		public double PdaFixedQuantity
		{
			get
			{
				return pdaFixedQuantity;
			}
			set
			{
				// Uses the same -1 to 999.9 bounds as PdaWeight.
				if ((value < -1) || (value > 999.9))
				{
					throw new Exception("Data validation: (PdaFixedQuantity) -1 - 999.9 value was " +
						value);
				}
				pdaFixedQuantity				= value;
			}
		}
		#endregion

		#region PdaValveStatus
		public FEEDINGVALVE_STATUS PdaValveStatus
		{
			get
			{
				return pdaValveStatus;
			}
			set
			{
				// Enum.IsDefined rejects numbers cast to the enum that match no named member, so
				// an int cast to FEEDINGVALVE_STATUS with no member of that value throws.
				if (Enum.IsDefined(typeof(FEEDINGVALVE_STATUS), value))
				{
					pdaValveStatus				= value;
				}
				else
				{
					throw new Exception(
						"Data validation: (PdaValveStatus) not a valid enum value was " +
						value);
				}
			}
		}
		#endregion

		#region PdaGroup_ID
		public int PdaGroup_Id
		{
			get
			{
				return pdaGroup_ID;
			}
			set
			{
				// Accepts 0 to 999 inclusive. Unlike most counts here, -1 is not allowed.
				if ((value < 0) || (value > 999))
				{
					throw new Exception(
						"Data validation: (PdaGroup_Id) 0 - 999 value was " +
						value);
				}
				pdaGroup_ID					= value;
			}
		}
		#endregion

		#region PdaCurve_ID
		public int PdaCurve_Id
		{
			get
			{
				return pdaCurve_ID;
			}
			set
			{
				// Accepts 0 to 40 inclusive, so curve 41 throws.
				if ((value < 0) || (value > 40))
				{
					throw new Exception(
						"Data validation: (PdaCurve_Id) 0 - 40 value was " +
						value);
				}
				pdaCurve_ID					= value;
			}
		}
		#endregion

		#region IsActive
		public bool IsActive
		{
			get
			{
				return isActive;
			}
			set
			{
				isActive					= value;
			}
		}
		#endregion

		#region PdaLastSyncSucceeded
		public bool PdaLastSyncSucceeded
		{
			get
			{
				return pdaLastSyncSucceeded;
			}
			set
			{
				pdaLastSyncSucceeded					= value;
			}
		}
		#endregion

		#region PdaLastModified
		public long PdaLastModified
		{
			get
			{
				return pdaLastModified;
			}
			set
			{
				pdaLastModified						= value;
			}
		}
		#endregion

		#region PdaPenSynchronizedWithServer
		public bool PdaPenSynchronizedWithServer
		{
			get
			{
				return pdaPenSynchronizedWithServer;
			}
			set
			{
				pdaPenSynchronizedWithServer			= value;
			}
		}
		#endregion

		/// <summary>
		/// Fills the plain fields, copies them into the Pda layer through the checking setters, and
		/// marks the pen active. The copies run one at a time, so a bad value throws after the
		/// earlier fields are already set and no object is returned. The name is copied first, so a
		/// null name fails before any range check. The sync flags and timestamps keep their initial
		/// values.
		/// </summary>
		public PdaPen(					  int				id,
										  int				pcId,
										  string			name,
										  int				days,
										  double			weight,
										  int				noOfSows,
										  int				noOfPigs,
										  int				mixture,
										  char				deviation,
										  int				deviationDays,
										  int				deviationPercent,
										  double			distributionQuantityKg,
										  double			percentOfMaxDailyQuantity,
										  int				penDays,
										  double			summation,
										  double			fixedQuantity,
										  FEEDINGVALVE_STATUS	valveStatus,
										  int				section_Id,
										  int				group_Id,
										  int				curve_Id,
										  string			multiphaseMixture)
		{
			this.id									= id;
			this.pcId								= pcId;
			this.name								= name;
			this.days								= days;
			this.weight								= weight;
			this.noOfSows							= noOfSows;
			this.noOfPigs							= noOfPigs;
			this.mixture							= mixture;
			this.deviation							= deviation;
			this.deviationDays						= deviationDays;
			this.deviationPercent					= deviationPercent;
			this.distributionQuantityKg				= distributionQuantityKg;
			this.percentOfMaxDailyQuantity			= percentOfMaxDailyQuantity;
			this.penDays							= penDays;
			this.summation							= summation;
			this.fixedQuantity						= fixedQuantity;
			this.valveStatus						= valveStatus;
			this.feedingValve_ID					= feedingValve_ID;
			this.section_ID							= section_Id;
			this.group_ID							= group_Id;
			this.curve_ID							= curve_Id;
			this.multiphaseMixture					= multiphaseMixture;
			PdaName									= name;
			PdaDays									= days;
			PdaWeight								= weight;
			PdaNoOfSows								= noOfSows;
			PdaNoOfPigs								= noOfPigs;
			PdaDeviation							= deviation;
			PdaDeviationDays						= deviationDays;
			PdaDeviationPercent						= deviationPercent;
			PdaFixedQuantity						= fixedQuantity;
			PdaValveStatus							= valveStatus;
			PdaGroup_Id								= group_Id;
			PdaCurve_Id								= curve_Id;
			IsActive								= true;
		}

		/// <summary>
		/// The full form used by clone. It does the same two-layer fill as the shorter constructor
		/// and also takes the feeding valve id, activity flag, last-modified time and both sync
		/// flags. isActive and lastModified are written to the fields directly. pdaLastModified is
		/// not a parameter, so it stays 0.
		/// </summary>
		public PdaPen(					  int				id,
										  int				pcId,
										  string			name,
										  int				days,
										  double			weight,
										  int				noOfSows,
										  int				noOfPigs,
										  int				mixture,
										  char				deviation,
										  int				deviationDays,
										  int				deviationPercent,
										  double			distributionQuantityKg,
										  double			percentOfMaxDailyQuantity,
										  int				penDays,
										  double			summation,
										  double			fixedQuantity,
										  FEEDINGVALVE_STATUS	valveStatus,
										  int				feedingValve_ID,
										  int				section_Id,
										  int				group_Id,
										  int				curve_Id,
										  string			multiphaseMixture,
										  bool				isActive,
										  long				lastModified,
										  bool				lastSyncSucceeded,
										  bool				pdaPenSynchronizedWithServer)
		{
			this.id									= id;
			this.pcId								= pcId;
			this.name								= name;
			this.days								= days;
			this.weight								= weight;
			this.noOfSows							= noOfSows;
			this.noOfPigs							= noOfPigs;
			this.mixture							= mixture;
			this.deviation							= deviation;
			this.deviationDays						= deviationDays;
			this.deviationPercent					= deviationPercent;
			this.distributionQuantityKg				= distributionQuantityKg;
			this.percentOfMaxDailyQuantity			= percentOfMaxDailyQuantity;
			this.penDays							= penDays;
			this.summation							= summation;
			this.fixedQuantity						= fixedQuantity;
			this.valveStatus						= valveStatus;
			this.feedingValve_ID					= feedingValve_ID;
			this.section_ID							= section_Id;
			this.group_ID							= group_Id;
			this.curve_ID							= curve_Id;
			this.multiphaseMixture					= multiphaseMixture;
			PdaName									= name;
			PdaDays									= days;
			PdaWeight								= weight;
			PdaNoOfSows								= noOfSows;
			PdaNoOfPigs								= noOfPigs;
			PdaDeviation							= deviation;
			PdaDeviationDays						= deviationDays;
			PdaDeviationPercent						= deviationPercent;
			PdaFixedQuantity						= fixedQuantity;
			PdaValveStatus							= valveStatus;
			PdaGroup_Id								= group_Id;
			PdaCurve_Id								= curve_Id;
			this.isActive							= isActive;
			this.lastModified						= lastModified;
			PdaLastSyncSucceeded					= lastSyncSucceeded;
			PdaPenSynchronizedWithServer			= pdaPenSynchronizedWithServer;
		}

		/// <summary>
		/// Sets only IsActive. Every other member keeps its field initializer, and no checking
		/// setter runs, so this constructor cannot throw.
		/// </summary>
		public PdaPen()
		{
			IsActive							= true;
		}

		/// <summary>
		/// Passes the plain values, feeding valve id, flags and lastModified to the full
		/// constructor. The Pda copies are rebuilt from the plain values instead of being copied,
		/// so Pda values set separately are replaced, and pdaLastModified resets to 0. A plain
		/// value outside a Pda range makes clone throw.
		/// </summary>
		public PdaPen clone()
		{
			return new PdaPen(id,
							  pcId,
							  name,
							  days,
							  weight,
							  noOfSows,
							  noOfPigs,
							  mixture,
							  deviation,
							  deviationDays,
							  deviationPercent,
							  distributionQuantityKg,
							  percentOfMaxDailyQuantity,
							  penDays,
							  summation,
							  fixedQuantity,
							  valveStatus,
							  feedingValve_ID,
							  section_ID,
							  group_ID,
							  curve_ID,
							  multiphaseMixture,
							  isActive,
							  lastModified,
							  PdaLastSyncSucceeded,
							  PdaPenSynchronizedWithServer);
		}
	}
}
