namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// How a scale is calibrated.
    /// </summary>
    public enum CALIBRATION
    {
        INTERNAL_CALIBRATION
    }
}
