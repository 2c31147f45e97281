namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The open throttle valves: the number less one is a bit mask of valves one to three; NONE is no throttle valve.
    /// </summary>
    public enum THROTTLE_VALVE
    {
        NONE = 0,
        ZERO,
        ONE,
        TWO,
        ONE_AND_TWO,
        THREE,
        ONE_AND_THREE,
        TWO_AND_THREE,
        ONE_AND_TWO_AND_THREE
    }
}
