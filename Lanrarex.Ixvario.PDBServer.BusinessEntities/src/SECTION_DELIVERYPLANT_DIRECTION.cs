namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Manual run direction of a section's delivery plant; NONE is not run.
    /// </summary>
    public enum SECTION_DELIVERYPLANT_DIRECTION
    {
        NONE,
        FORWARD,
        BACKWARD
    }
}
