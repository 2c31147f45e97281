namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// Why a PDB server's service call failed (Result.ErrorCode); its name is the key of the
    /// error text. NONE is a result that names no cause.
    /// </summary>
    public enum ERROR_CODE
    {
        NONE = 0,
        INVALID_ACCESSRIGHTS,
        FILE_GENERATION_ERROR,
        INVALID_OPERATION_WHILE_AUTOMATIC
    }
}
