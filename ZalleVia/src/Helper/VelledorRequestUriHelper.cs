/*
 * Supplies the manager API's base addresses for the alpha, beta and release environments through
 * the shared IRequestUriHelper lookup. Callers reach its single instance through Instance.
 */
using System;

namespace ZalleVia.Helper
{
    public class VelledorRequestUriHelper : IRequestUriHelper
    {
        private static readonly Lazy<VelledorRequestUriHelper> lazy = new Lazy<VelledorRequestUriHelper>(() => new VelledorRequestUriHelper());
        private static VelledorRequestUriHelper _instance;

        public static VelledorRequestUriHelper Instance
        {
            get
            {
                // The Lazy creates the instance on first access, and the result is then cached in
                // _instance and returned directly afterwards.
                return _instance == null ? (_instance = lazy.Value) : _instance;
            }
        }

        private VelledorRequestUriHelper()
        {
        }

        protected override string BASE_URL_ALPHA => "http://alpha.managerapi.example/";
        protected override string BASE_URL_BETA => "https://beta.managerapi.example/";
        protected override string BASE_URL_RELEASE => "https://managerapi.example/";
    }
}
