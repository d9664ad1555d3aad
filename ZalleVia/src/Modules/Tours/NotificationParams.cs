namespace ZalleVia.Modules.Tours
{
    /// <summary>
    /// MessagingCenter keys of the running tour.
    /// </summary>
    public static class NotificationParams
    {
        public const string RunAnimation = "RunAnimation";
    }
}
