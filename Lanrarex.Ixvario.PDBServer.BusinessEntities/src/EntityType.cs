namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The entities whose changes a client subscribes to.
    /// </summary>
    public enum EntityType
    {
        PEN,
        SOW,
        OPERATION_MESSAGE
    }
}
