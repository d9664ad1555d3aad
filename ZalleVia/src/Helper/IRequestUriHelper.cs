/*
 * Abstract base that maps a BaseUrlType to one of three environment URLs supplied by each
 * subclass, with GetBaseUrl as its only public entry point.
 */
namespace ZalleVia.Helper
{
    public abstract class IRequestUriHelper
    {
        protected abstract string BASE_URL_ALPHA { get; }
        protected abstract string BASE_URL_BETA { get; }
        protected abstract string BASE_URL_RELEASE { get; }

        public string GetBaseUrl(BaseUrlType type)
        {
            switch (type)
            {
                case BaseUrlType.Alpha:
                    return BASE_URL_ALPHA;
                case BaseUrlType.Beta:
                    return BASE_URL_BETA;
                case BaseUrlType.Release:
                    return BASE_URL_RELEASE;
                // Any value other than Alpha or Beta, including an undefined enum value, falls
                // back to the release URL.
                default:
                    return BASE_URL_RELEASE;
            }
        }
    }
}
