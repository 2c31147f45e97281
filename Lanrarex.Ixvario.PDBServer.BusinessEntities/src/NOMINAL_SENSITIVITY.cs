namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The load cells' nominal sensitivity.
    /// </summary>
    public enum NOMINAL_SENSITIVITY
    {
        NS_3mV_V,
        NS_2mV_V,
        NS_1_5mV_V,
        NS_1mV_V
    }
}
