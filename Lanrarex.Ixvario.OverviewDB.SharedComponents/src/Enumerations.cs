/*
 * ALARM_RESULT_TYPE values 0 to 4 match the ids that the AlarmSettings.Setting constructor turns
 * into a Type.
 */
namespace Lanrarex.Ixvario.OverviewDB.SharedClasses
{
	/// <summary>
	/// Enumerations
	/// </summary>
	public enum EVENT_TYPE : int
    {
        SUCCES = 0,
        FAILED = 1
    }

	public enum ALARM_RESULT_TYPE : int
	{
        FEEDING_USAGE = 0,
        WATER_USAGE = 1,
        TEMPERATURE = 2,
        DEAD_PIGS = 3,
        PH = 4
	}

	public enum ALARM_TYPE : int
	{
        VALUE_ABOVE_CRITICAL = 0,
        VALUE_BELOW_CRITICAL = 1
	}
}
