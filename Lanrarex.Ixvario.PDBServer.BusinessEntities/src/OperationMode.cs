namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A PC's operation mode: the modes a client sets (AUTOMATIC, ADD_EQUIPMENT,
    /// RETURN_EQUIPMENT) and the states the PDB reports (Online, Offline, Paused).
    /// </summary>
    public enum OperationMode
    {
        AUTOMATIC = 0,
        ADD_EQUIPMENT,
        RETURN_EQUIPMENT,
        Online,
        Offline,
        Paused
    }
}
