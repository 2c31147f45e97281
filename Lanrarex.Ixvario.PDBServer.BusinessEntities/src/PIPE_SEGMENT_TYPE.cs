namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The part of a pipe a content batch is in; the names pair with a pipe's batch keys.
    /// </summary>
    public enum PIPE_SEGMENT_TYPE
    {
        FLOW,
        RECIRCULATION,
        PIPE
    }
}
