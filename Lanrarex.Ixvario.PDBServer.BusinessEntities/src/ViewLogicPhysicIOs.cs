using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A view of the PC's logic and physical IOs; its texts take parameters like an alarm's.
    /// </summary>
    [Serializable]
    public class ViewLogicPhysicIOs
    {
    }
}
