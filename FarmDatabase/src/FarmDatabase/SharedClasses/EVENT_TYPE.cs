namespace FarmDatabase.SharedClasses
{
    /// <summary>
    /// Outcome of a sync event.
    /// </summary>
    public enum EVENT_TYPE { SUCCES, FAILED };
}
