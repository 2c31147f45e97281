namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Manual mill direction; NONE is no manual setting.
    /// </summary>
    public enum MILL_DIRECTION
    {
        NONE,
        STOP,
        BACKWARD,
        FORWARD
    }
}
