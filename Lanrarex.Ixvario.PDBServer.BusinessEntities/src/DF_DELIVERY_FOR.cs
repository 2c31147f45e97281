namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The unit a dry feed mix delivery delivers to.
    /// </summary>
    public enum DF_DELIVERY_FOR
    {
        MIXSILO,
        FEEDHOPPER
    }
}
