namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The kind of request a PCParam carries to a remote PC.
    /// </summary>
    public enum REMOTE_PARAM
    {
        GET_NUMBERS_OF_WAITING_ORDERS_FOR_MIXSILO,
        GET_OUTLET_CLOSE_AND_TANK_EMPTY,
        GET_REMOTE_CHECK_IF_TANK_IS_DELIVERING_TO_WANTED_MIXSILO,
        GET_REMOTE_CHECK_ROOM_IN_TANK,
        GET_SCALE,
        KEEP_ALIVE,
        REG_INTAKE_FROM_SILO,
        REMOTE_REF,
        REMOTE_REGISTER_LOSS_OR_GAIN_ON_BATCH
    }
}
