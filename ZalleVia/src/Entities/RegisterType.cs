namespace ZalleVia.Entities
{
    /// <summary>
    /// Kind of registration, sent as an int when listing profiles.
    /// </summary>
    public enum RegisterType
    {
        Resident = 1
    }
}
