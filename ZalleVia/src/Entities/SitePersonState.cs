namespace ZalleVia.Entities
{
    /// <summary>
    /// State of a person's link to a site, sent as an int when listing profiles.
    /// </summary>
    public enum SitePersonState
    {
        Active = 1
    }
}
