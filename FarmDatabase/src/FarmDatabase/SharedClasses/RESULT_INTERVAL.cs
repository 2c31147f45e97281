/*
 * Result intervals day, week and month, with underlying values 0, 1 and 2.
 */
namespace FarmDatabase.SharedClasses
{
    public enum RESULT_INTERVAL { DAY, WEEK, MONTH };
}
