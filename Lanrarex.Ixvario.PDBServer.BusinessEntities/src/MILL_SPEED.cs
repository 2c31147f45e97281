namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Manual digital mill speed; NONE is no manual setting.
    /// </summary>
    public enum MILL_SPEED
    {
        NONE,
        STOP,
        LOW,
        MIDDLE
    }
}
