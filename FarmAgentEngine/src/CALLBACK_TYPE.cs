/*
 * Defines two callback kinds, SET_TO_GHOST and SET_FARM_NAME, whose default underlying values are
 * 0 and 1.
 */
using FarmAgentInterface;

namespace FarmAgentEngine
{
    public enum CALLBACK_TYPE
    {
        SET_TO_GHOST,
        SET_FARM_NAME
    }
}
