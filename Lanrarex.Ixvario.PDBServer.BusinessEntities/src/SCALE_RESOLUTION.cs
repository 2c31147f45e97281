namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The scale controller's resolution.
    /// </summary>
    public enum SCALE_RESOLUTION
    {
        SCALE_RESOLUTION_16_bit
    }
}
