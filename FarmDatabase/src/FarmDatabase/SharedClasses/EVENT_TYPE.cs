namespace FarmDatabase.SharedClasses
{
    /// <summary>
    /// Outcome of a sync event. SUCCES is spelled as it stands.
    /// </summary>
    public enum EVENT_TYPE { SUCCES, FAILED };
}
