namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Manual digital feed pump speed; NONE is no manual setting.
    /// </summary>
    public enum FEED_PUMP_SPEED
    {
        NONE,
        STOP,
        LOW,
        MIDDLE,
        HIGH
    }
}
