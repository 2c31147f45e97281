/*
 * Links a sow id to a pen id and controller id in two layers: the plain values and Pda-prefixed
 * copies whose setters check length and range by throwing. Both value constructors set the plain
 * fields and then copy them through those setters. A sow id longer than 6 characters, a pen id
 * outside 0 to 999 or a controller id outside 0 to 199 therefore makes construction throw.
 * IsActive and LastModified track state, and clone builds a new sow through the five-argument
 * constructor.
 */
using System;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	/// <summary>
	/// Summary description for PdaSow.
	/// </summary>
	[Serializable]
	public class PdaSow
	{
		#region SOW

		private string			sowId							= "";
		
		private int				penId;
        private int                   pcid;

		#region SowId
		public string SowId
		{
			get
			{
				return sowId;
			}
			set
			{
				sowId							= value;
			}
		}
		#endregion

		#region PenId
		public int PenId
		{
			get
			{
				return penId;
			}
			set
			{
				penId							= value;
			}
		}
		#endregion

        #region Pcid
        public int Pcid
        {
            get
            {
                return pcid;
            }
            set
            {
                pcid = value;
            }
        }
        #endregion

        #endregion

		#region PDASOW

		private string			pdaSowId						= "";

		private int				pdaPenId;
        private int             pdaPcid;
		
		/// <summary>
		/// Starts false, but every constructor sets it: the default and three-argument constructors
		/// set true, and the five-argument one uses its argument.
		/// </summary>
		private bool			isActive						= false;
		
		private long			lastModified					= 0;

		#region PdaSowId
		public string PdaSowId
		{
			get
			{
				return pdaSowId;
			}
			set
			{
				// A 6-character id such as "ABC123" passes, and 7 characters throw. A null value
				// throws NullReferenceException on Length, so the Pda copy of the sow id can never
				// be null.
				if (value.Length > 6)
				{
					throw new Exception("Data validation: (PdaSowId) max length 6 " +
						value);
				}
				pdaSowId							= value;
			}
		}
		#endregion

		#region PdaPenId
		public int PdaPenId
		{
			get
			{
				return pdaPenId;
			}
			set
			{
				// Accepts 0 to 999 inclusive. The plain penId has no limit.
				if ((value < 0) || (value > 999))
				{
					throw new Exception("Data validation: (PdaPenId) 0 - 999 value was " +
						value);
				}
				pdaPenId					= value;
			}
		}
		#endregion

        #region PdaPcid
        public int PdaPcid
        {
            get
            {
                return pdaPcid;
            }
            set
            {
                // Accepts 0 to 199 inclusive. The plain pcid has no limit, so a sow with pcid 200
                // cannot be constructed.
                if ((value < 0) || (value > 199))
                {
                    throw new Exception("Data validation: (PdaPcid) 0 - 199 value was " +
                        value);
                }
                pdaPcid = value;
            }
        }
        #endregion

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
		#endregion

		/// <summary>
		/// The plain fields are set before the checking copies run, but a failing check means the
		/// caller gets only the exception and no object.
		/// </summary>
		public PdaSow(string			sowId,
					  int				penId,
                      int               pcid)
		{
			this.sowId							= sowId;
			this.penId							= penId;
            this.pcid                           = pcid;
			PdaSowId							= sowId;
			PdaPenId							= penId;
            PdaPcid                             = pcid;
			IsActive							= true;
		}

		public PdaSow(string			sowId,
					  int				penId,
                      int               pcid,
					  bool				isActive,
					  long				lastModified)
		{
			this.sowId							= sowId;
			this.penId							= penId;
            this.pcid                           = pcid;
			PdaSowId							= sowId;
			PdaPenId							= penId;
            PdaPcid                             = pcid;
			this.isActive						= isActive;
			this.lastModified					= lastModified;
		}

		public PdaSow()
		{
			IsActive							= true;
		}

		/// <summary>
		/// The Pda values are rebuilt from the plain ones, so a PdaSowId, PdaPenId or PdaPcid set
		/// separately is replaced in the clone.
		/// </summary>
		public PdaSow clone()
		{
			return new PdaSow(sowId,
							  penId,
                              pcid,
							  isActive,
							  lastModified);
		}
	}
}
