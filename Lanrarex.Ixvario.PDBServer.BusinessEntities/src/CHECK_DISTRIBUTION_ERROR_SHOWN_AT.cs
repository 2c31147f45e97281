namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Where a check distribution step reports its errors.
    /// </summary>
    public enum CHECK_DISTRIBUTION_ERROR_SHOWN_AT
    {
        SOFT_ALARM,
        EVENT,
        VALVE_STATUS
    }
}
