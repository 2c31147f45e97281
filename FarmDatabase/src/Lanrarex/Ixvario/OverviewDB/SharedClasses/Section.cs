/*
 * Serializable section record built on Super, holding a farm id, pcId, section id, name, pig count
 * and group id. The full constructor hands id and registration date to the Super constructor,
 * while the parameterless one leaves every field at its default.
 */
using System;

namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Maps mitab_sectiondef, mitab_sectioncurr and mitab_reg_sections tables in Ixvario
	/// </summary>
	/// NOTE: mitab_sectiondef is not used in favor of what ever is specified in mitab_sectioncurr

	[Serializable]
	public class Section : Super
	{
		/// <summary>
		/// The integer fields default to -1 and name to an empty string, so a Section from the
		/// parameterless constructor has a non-null name until null is assigned.
		/// </summary>
		private int farmId = -1;
		private int pcId = -1;
		private int sectionId = -1;
		private string name = "";
		private int pigCount = -1;
		private int groupId = -1;

		public Section()
		{
		}

		/// <summary>
		/// base(id, regDate) runs before this body, so the inherited fields are set before the
		/// section's own fields.
		/// </summary>
		public Section(int id, DateTime regDate, int farmId, int pcId, int sectionId, string name, int pigCount, int groupId) : base (id, regDate)
		{
			this.farmId = farmId;
			this.pcId = pcId;
			this.sectionId = sectionId;
			this.name = name;
			this.pigCount = pigCount;
			this.groupId = groupId;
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

		public string Name
		{
			get 
			{
				return name;
			}
			set 
			{
				name = value;
			}
		}

		public int PigCount
		{
			get 
			{
				return pigCount;
			}
			set 
			{
				pigCount = value;
			}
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
	}
}
