namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// What ends a dry feed mix delivery.
    /// </summary>
    public enum DF_STOP_CONDITION
    {
        EMPTY_SENSOR,
        LEVEL_SENSOR
    }
}
