/*
 * Serializable record that pairs a PdaManualOperationChanged value with an int status, a scale id
 * and, optionally, level and delivery plant ids. Its members are plain get/set pairs with no range
 * checks, and the constructors differ only in which ids they fill.
 */
using System;

namespace Lanrarex.Ixvario.ObdeNixOnlinePda.SharedComponents.BusinessEntities
{
	[Serializable]
	public class ManualEquipmentStatus
	{
		/// <summary>
		/// These fields have no access modifier, which in C# makes them private, like the
		/// explicitly private fields in the other entities.
		/// </summary>
		int							status;
		Misc.PdaManualOperationChanged	pdaManualOperationChanged;
		int							levelId;
		int							deliveryPlantId;
		int							scaleId;

		public ManualEquipmentStatus()
		{
		}

		/// <summary>
		/// Sets all five values without validation.
		/// </summary>
		public ManualEquipmentStatus(int status, Misc.PdaManualOperationChanged pdaManualOperationChanged, int levelId, int deliveryPlantId, int scaleId)
		{
			this.status							= status;
			this.pdaManualOperationChanged			= pdaManualOperationChanged;
			this.levelId							= levelId;
			this.deliveryPlantId					= deliveryPlantId;
			this.scaleId							= scaleId;
		}

		/// <summary>
		/// Used when only the scale is known. LevelId and DeliveryPlantId keep the int default of
		/// 0, so a reader cannot tell them apart from an explicit 0.
		/// </summary>
		public ManualEquipmentStatus(int status, Misc.PdaManualOperationChanged pdaManualOperationChanged, int scaleId)
		{
			this.status							= status;
			this.pdaManualOperationChanged			= pdaManualOperationChanged;
			this.scaleId							= scaleId;
		}
		#region PdaManualOperationChanged
		public Misc.PdaManualOperationChanged PdaManualOperationChanged
		{
			get
			{
				return pdaManualOperationChanged;
			}
			set
			{
				pdaManualOperationChanged					= value;
			}
		}
		#endregion

		#region Status
		public int Status
		{
			get
			{
				return status;
			}
			set
			{
				status					= value;
			}
		}
		#endregion

		#region LevelId
		public int LevelId
		{
			get
			{
				return levelId;
			}
			set
			{
				levelId					= value;
			}
		}
		#endregion

		#region DeliveryPlantId
		public int DeliveryPlantId
		{
			get
			{
				return deliveryPlantId;
			}
			set
			{
				deliveryPlantId					= value;
			}
		}
		#endregion

		#region ScaleId
		public int ScaleId
		{
			get
			{
				return scaleId;
			}
			set
			{
				scaleId					= value;
			}
		}
		#endregion
	}
}
