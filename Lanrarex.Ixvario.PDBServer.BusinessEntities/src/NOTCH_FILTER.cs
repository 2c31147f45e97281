namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The scale controller's notch filter.
    /// </summary>
    public enum NOTCH_FILTER
    {
        NOTCH_FILTER_50_HZ,
        NOTCH_FILTER_60_HZ
    }
}
