namespace ZalleVia.Entities
{
    /// <summary>
    /// State of a site profile.
    /// </summary>
    public enum State
    {
    }
}
