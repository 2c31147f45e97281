namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// The kind of a scheduled task.
    /// </summary>
    public enum TASK_TYPE
    {
    }
}
