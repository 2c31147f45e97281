namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// What a hard alarm is about; its name is the key of the alarm text.
    /// </summary>
    public enum HARD_ALARM_DESCRIPTION
    {
        UNKNOWN_HARD_ALARM
    }
}
