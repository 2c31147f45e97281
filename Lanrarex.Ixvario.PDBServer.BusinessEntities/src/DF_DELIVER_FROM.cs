namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Where a dry feed mix delivery takes its raw material from.
    /// </summary>
    public enum DF_DELIVER_FROM
    {
        SILO,
        INTAKE_WEIGHER
    }
}
