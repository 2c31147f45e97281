/*
 * Two ways to sum results: by pen (0) or by pig (1).
 */
namespace FarmDatabase.SharedClasses
{
    public enum RESULT_SUM_BY { SUM_BY_PEN, SUM_BY_PIG };
}
