namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The cause of a soft alarm; its name is the key of the alarm text.
    /// </summary>
    public enum SOFT_ALARM_CODE
    {
        SOW_DOES_NOT_EXIST_LOCALLY,
        SOW_ADDED_LOCALLY,
        SOW_MOVED_TO,
        SOW_MOVED_FROM,
        SOW_WAS_FIRST_MOVED_TO_NOW,
        PEN_WAS_FIRST_MOVED_TO_NOW
    }
}
