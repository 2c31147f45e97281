namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// How a feedhopper is run by hand, at its digital or its analog speed; NONE is not run.
    /// </summary>
    public enum FEEDHOPPER_RUNNING_AS
    {
        NONE,
        DIGITAL,
        ANALOG
    }
}
