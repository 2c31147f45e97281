using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A component of the plant (such as "MILL_HORIZONTAL"); Visible is 1 when the plant has it.
    /// </summary>
    [Serializable]
    public class PlantDefinition
    {
        public string ComponentName { get; set; }
        public int Visible { get; set; }
    }
}
