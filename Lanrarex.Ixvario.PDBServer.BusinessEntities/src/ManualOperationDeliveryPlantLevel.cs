using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The manual state of one level of a delivery plant.
    /// </summary>
    [Serializable]
    public class ManualOperationDeliveryPlantLevel
    {
        public int DeliveryplantId { get; set; }
        public int DeliveryplantLevelId { get; set; }
        public bool DeliveryplantOultetOpen { get; set; }
        public bool DeliveryplantReturnOutletOpen { get; set; }
        public bool DriveUnitActive { get; set; }
    }
}
