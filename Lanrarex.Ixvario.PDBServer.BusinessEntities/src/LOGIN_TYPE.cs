namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The kind of client that logs in: GUI for a client acting with its own account, ONLINE_PDA
    /// for a handheld user whose name and password the PDB checks against its users.
    /// </summary>
    public enum LOGIN_TYPE
    {
        GUI = 0,
        ONLINE_PDA
    }
}
