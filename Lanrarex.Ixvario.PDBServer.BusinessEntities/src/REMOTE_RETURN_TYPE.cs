namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The kind of answer a PCComObj carries back from a remote PC.
    /// </summary>
    public enum REMOTE_RETURN_TYPE
    {
        CHECK_REMOTE_MIXSILO_COMPONENT_RESULT,
        REMOTE_ALLOCATION_STATUS,
        REMOTE_CHECK_ROOM_IN_TANK,
        REMOTE_INTAKEN_AMOUNT,
        REMOTE_REG_MIX_INTAKE_ON_SCALE_STATUS,
        REMOTE_REG_TRANSFER_FROM_MIXISLO,
        REMOTE_NUMBER_OF_UNFINISHED_ORDERS_FOR_MIXSILOES
    }
}
