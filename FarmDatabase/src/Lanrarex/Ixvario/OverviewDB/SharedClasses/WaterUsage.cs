/*
 * Serializable water reading built on Super, with a group id, section id, pcid, clock value and kg
 * of water, each defaulting to -1 when the parameterless constructor is used.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Maps mitab_water_usage table in Ixvario
	/// </summary>
	[Serializable]
	public class WaterUsage : Super
	{
		private int groupId = -1;
		private int sectionId = -1;
		private int pcid = -1;
		private int clock = -1;
		private double kgWater = -1;

		public WaterUsage()
		{
		}

		/// <summary>
		/// pcid is the fourth argument but is assigned last; like Group and ScalePH, this sets the
		/// inherited id and regDate directly, whereas Section passes them to the Super constructor.
		/// </summary>
		public WaterUsage(int id, int groupId, int sectionId, int pcid, DateTime regDate, int clock, double kgWater)
		{
			this.id = id;
			this.groupId = groupId;
			this.sectionId = sectionId;
			this.regDate = regDate;
			this.clock = clock;
			this.kgWater = kgWater;
			this.pcid = pcid;
		}

		public int GroupId
		{
			get 
			{
				return groupId;
			}
			set 
			{
				groupId = value;
			}
		}

		public int SectionId
		{
			get 
			{
				return sectionId;
			}
			set 
			{
				sectionId = value;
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
		public double KgWater
		{
			get 
			{
				return kgWater;
			}
			set 
			{
				kgWater = value;
			}
		}
		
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
	}
}
