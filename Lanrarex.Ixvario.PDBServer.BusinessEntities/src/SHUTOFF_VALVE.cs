namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Manual setting of a shut-off valve; NONE is no manual setting.
    /// </summary>
    public enum SHUTOFF_VALVE
    {
        NONE,
        STOP,
        DOWN,
        UP
    }
}
