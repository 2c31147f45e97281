/*
 * Enumerates nine result kinds, from component usage sums to group report totals.
 */
namespace FarmDatabase.SharedClasses
{
    public enum FARM_DB_RESULT { SUM_USAGE_FOR_COMPONENTS, SUM_ANALYSE_VALUES, SUM_USAGE_MIXES, USAGE_MIXES_OVER_TIME, USAGE_COMPONENT_OVER_TIME, COMPONENTBATCH_PERIOD, GROUP_PERIOD, DEAD_PIGS, GROUP_REPORT_TOTALS };

}
