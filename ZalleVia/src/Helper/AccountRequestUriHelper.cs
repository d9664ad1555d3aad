/*
 * Supplies the account service's base addresses for the alpha, beta and release environments
 * through the shared IRequestUriHelper lookup. Callers reach its single instance through Instance.
 */
using System;

namespace ZalleVia.Helper
{
    public class AccountRequestUriHelper : IRequestUriHelper
    {
        private static readonly Lazy<AccountRequestUriHelper> lazy = new Lazy<AccountRequestUriHelper>(() => new AccountRequestUriHelper());
        private static AccountRequestUriHelper _instance;

        public static AccountRequestUriHelper Instance
        {
            get
            {
                // The Lazy creates the instance on first access, and the result is then kept in
                // _instance and returned directly afterwards.
                return _instance == null ? (_instance = lazy.Value) : _instance;
            }
        }

        private AccountRequestUriHelper()
        {
        }

        protected override string BASE_URL_ALPHA => "http://alpha.account.example/";
        protected override string BASE_URL_BETA => "https://staging.account.example/";
        protected override string BASE_URL_RELEASE => "https://account.example/";
    }
}
