namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The load cells' bridge voltage.
    /// </summary>
    public enum BRIDGE_VOLTAGE
    {
        V5,
        V10
    }
}
