namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// State of a hard alarm, numbered as the handhelds' AlarmStatus, which it is cast to.
    /// </summary>
    public enum HARD_ALARM_STATUS
    {
        ACTIVE = 0,
        INACTIVE = 1,
        CLEAR = 2
    }
}
