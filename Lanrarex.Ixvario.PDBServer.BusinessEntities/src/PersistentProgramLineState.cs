using System;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The saved state of a running program step, sent along with a remote intake registration.
    /// </summary>
    [Serializable]
    public class PersistentProgramLineState
    {
    }
}
