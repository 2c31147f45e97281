/*
 * Serializable bundle of nine ArrayLists carrying groups, sections, feeding usage, water usage,
 * dead pigs, temperaturs, pH values, scales and a pcid list. The parameterless constructor leaves
 * every list empty through the field initializers, while the full constructor replaces each list
 * with the reference it receives.
 */
using System;
using System.Collections;

namespace FarmDatabase.SharedClasses
{
	/// <summary>
	/// Summary description for FarmOverviewData.
	/// </summary>
	[Serializable]
	public class FarmOverviewData
	{
		/// <summary>
		/// Initialized here so the parameterless constructor yields empty lists instead of null;
		/// the other constructor overwrites all nine with its arguments, which may themselves be
		/// null.
		/// </summary>
		ArrayList groups = new ArrayList();
		ArrayList sections = new ArrayList();
		ArrayList feedingUsage = new ArrayList();
		ArrayList waterUsage = new ArrayList();
		ArrayList deadPigs = new ArrayList();
		ArrayList temperaturs = new ArrayList();
		ArrayList phValues = new ArrayList();
		ArrayList scales = new ArrayList();
		ArrayList pcidList = new ArrayList();

		public FarmOverviewData()
		{

		}

		/// <summary>
		/// Each list is stored by reference, not copied, so later changes the caller makes to a
		/// passed list are visible through this object too.
		/// </summary>
		public FarmOverviewData(ArrayList groups, ArrayList sections, ArrayList feedingUsage, ArrayList waterUsage, ArrayList deadPigs, ArrayList temperaturs, ArrayList phValues, ArrayList scales, ArrayList pcidList)
		{
			this.groups = groups;
			this.sections = sections;
			this.feedingUsage = feedingUsage;
			this.waterUsage = waterUsage;
			this.deadPigs = deadPigs;
			this.temperaturs = temperaturs;
			this.phValues = phValues;
			this.scales = scales;
			this.pcidList = pcidList;
		}

		/// <summary>
		/// Setters likewise store the given reference directly, so assigning null replaces the
		/// empty default list.
		/// </summary>
		public ArrayList Groups
		{
			get 
			{
				return groups;
			}
			set 
			{
				groups = value;
			}
		}

		public ArrayList Sections
		{
			get 
			{
				return sections;
			}
			set 
			{
				sections = value;
			}
		}

		public ArrayList FeedingUsage
		{
			get 
			{
				return feedingUsage;
			}
			set 
			{
				feedingUsage = value;
			}
		}

		public ArrayList WaterUsage
		{
			get 
			{
				return waterUsage;
			}
			set 
			{
				waterUsage = value;
			}
		}

		public ArrayList DeadPigs
		{
			get 
			{
				return deadPigs;
			}
			set 
			{
				deadPigs = value;
			}
		}

		public ArrayList Temperaturs
		{
			get 
			{
				return temperaturs;
			}
			set 
			{
				temperaturs = value;
			}
		}

		public ArrayList PhValues
		{
			get 
			{
				return phValues;
			}
			set 
			{
				phValues = value;
			}
		}

		public ArrayList Scales
		{
			get 
			{
				return scales;
			}
			set 
			{
				scales = value;
			}
		}

		public ArrayList PcidList
		{
			get 
			{
				return pcidList;
			}
			set 
			{
				pcidList = value;
			}
		}
	}
}
