namespace ZalleVia.Entities
{
    /// <summary>
    /// Kind of a site profile.
    /// </summary>
    public enum UserProfileType
    {
    }
}
