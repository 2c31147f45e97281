namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Digital agitator speed of a program step or mix component.
    /// </summary>
    public enum AgitatorSpeed
    {
        NONE,
        STOP,
        LOW,
        MIDDLE,
        HIGH
    }
}
