namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The kind of mix a strategy takes in.
    /// </summary>
    public enum INTAKE_MIX
    {
        REGULAR_MIX,
        MULTIPHASE_MIX,
        MULTIPHASE_MIX_DRY_FEEDING,
        DUAL_PIPE_MIX,
        DUAL_PIPE_MIX_DRY_FEEDING
    }
}
