namespace Lanrarex.Ixvario.PDBServer.BusinessEntities
{
    /// <summary>
    /// A yes or no setting.
    /// </summary>
    public enum YES_NO
    {
        NO,
        YES
    }
}
