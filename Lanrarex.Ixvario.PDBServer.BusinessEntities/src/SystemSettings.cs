using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The PC's general settings; their texts are those of the general settings screen.
    /// </summary>
    [Serializable]
    public class SystemSettings
    {
    }
}
