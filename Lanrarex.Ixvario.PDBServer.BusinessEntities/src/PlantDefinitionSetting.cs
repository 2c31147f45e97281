using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The plant's settings.
    /// </summary>
    [Serializable]
    public class PlantDefinitionSetting
    {
        public int NumberOfScales { get; set; }
    }
}
