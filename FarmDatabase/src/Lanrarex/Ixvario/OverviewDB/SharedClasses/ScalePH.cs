/*
 * Serializable reading built on Super that stores a farm id, pcId, scale number, clock value and
 * pH value alongside the inherited id and registration date.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Maps mitab_silo table in Ixvario
	/// </summary>
	/// Note: mitab_scale is not used!!
	[Serializable]
	public class ScalePH : Super
	{
		/// <summary>
		/// Every field starts at -1, ph included, so after the parameterless constructor a stored
		/// -1 cannot be told apart from a field that was never set.
		/// </summary>
		private int farmId = -1;
		private int pcId = -1;
		private int scaleNo = -1;
		private int clock = -1;
		private double ph = -1;

		public ScalePH()
		{
		}

		/// <summary>
		/// The inherited id and regDate are assigned directly, not through the Super constructor.
		/// </summary>
		public ScalePH(int id, int farmId, int pcId, int scaleNo, DateTime regDate, int clock, double ph)
		{
			this.id = id;
			this.farmId = farmId;
			this.pcId = pcId;
			this.scaleNo = scaleNo;
			this.regDate = regDate;
			this.clock = clock;
			this.ph = ph;
		}

		public int FarmId
		{
			get 
			{
				return farmId;
			}
			set 
			{
				farmId = value;
			}
		}

		public int PCId
		{
			get 
			{
				return pcId;
			}
			set 
			{
				pcId = value;
			}
		}

		public int ScaleNo
		{
			get 
			{
				return scaleNo;
			}
			set 
			{
				scaleNo = value;
			}
		}

		public int Clock
		{
			get 
			{
				return clock;
			}
			set 
			{
				clock = value;
			}
		}

		public double PH
		{
			get
			{
				return ph;
			}
			set
			{
				ph = value;
			}
		}
	}
}
