namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// What a feeding valve's manual run acts on; NONE is no manual setting.
    /// </summary>
    public enum VALVE_TROUGH_SENSOR_ACT
    {
        NONE,
        NO,
        TROUGH_SENSOR,
        VALVE,
        MIX1,
        MIX2
    }
}
