namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Manual position of a two-way distributor; NONE is no manual setting.
    /// </summary>
    public enum TWO_WAY_DISTRIBUTOR_POSITION
    {
        NONE,
        POSITION1,
        POSITION2
    }
}
