namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// What an OperationMessage tells of its program line.
    /// </summary>
    public enum PROGRAMLINE_STATUS_MESSAGE
    {
        PROGRAMLINE_NEW,
        PROGRAMLINE_CANCELLED,
        PROGRAMLINE_DELETED,
        NETWORK_ERROR,
        SCALE_CIRCULAR_VALUE_ABOVE,
        SCALE_CIRCULAR_VALUE_BELOW
    }
}
