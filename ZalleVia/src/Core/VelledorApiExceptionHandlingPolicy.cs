namespace ZalleVia.Core
{
    public static class VelledorApiExceptionHandlingPolicy
    {
        /// <summary>
        /// Message of the result given when the refresh token has expired.
        /// </summary>
        public const string RefreshTokenExpiredErrorMessage = "RefreshTokenExpired";
    }
}
