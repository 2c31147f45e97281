/*
 * Carries equipment state back to a caller as a long NewUpdated value, an untyped ArrayList of
 * entries and a Result. Both constructors only store values. The default one leaves NewUpdated at
 * 0 and the list null, so readers must check the list before they iterate it.
 */
using System;
using System.Collections;
using Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.Misc;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	/// <summary>
	/// Summary description for EquipmentStatus.
	/// </summary>
	[Serializable]
	public class EquipmentStatus
	{				
		private long		newUpdated						= 0;

		private ArrayList	equipmentList					= null;
		
		private Result		result;

		#region NewUpdated
		public long NewUpdated
		{
			get
			{
				return newUpdated;
			}
			set
			{
				newUpdated							= value;
			}
		}
		#endregion

		#region EquipmentList
		public ArrayList EquipmentList
		{
			get
			{
				return equipmentList;
			}
			set
			{
				equipmentList							= value;
			}
		}
		#endregion

		#region Result
		public Result Result
		{
			get
			{
				return result;
			}
			set
			{
				result							= value;
			}
		}
		#endregion

		/// <summary>
		/// Stores the list reference as given, so later changes the caller makes to that list show
		/// through this object.
		/// </summary>
		public EquipmentStatus(				          long				newUpdated,
												      ArrayList			equipmentList,
												      Result			result)
		{
			this.newUpdated						= newUpdated;
			this.equipmentList					= equipmentList;
			this.result							= result;
		}

		public EquipmentStatus()
		{ }
	}
}
