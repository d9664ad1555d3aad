/*
 * Works out the app's active language from an explicit code, a saved preference or the device
 * language. It matches the part before the hyphen against three supported entries and falls back
 * to tr-TR when nothing matches. A lazily created singleton holds the supported list, the language
 * service and the cached current language. SetCurrentLanguage resolves a language, applies its
 * culture on the main thread, then caches it, saves its CultureCode and sends its
 * ExternalCultureCode in the HTTP header. The other getters all go through GetCurrentLanguage, so
 * they share the cache.
 */
using ZalleVia.DS;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Helper
{
    public class LanguageProvider
    {
        public const string DefaultCultureCode = "tr-TR";
        /// <summary>
        /// Lazy&lt;T&gt; delays building the instance until Instance is first read, and by default
        /// it builds the instance only once across threads.
        /// </summary>
        private static readonly Lazy<LanguageProvider> lazy = new Lazy<LanguageProvider>(() => new LanguageProvider());
        public static LanguageProvider Instance { get { return lazy.Value; } }
        private readonly ILanguageService LanguageService;
        public List<LanguageDto> SupportedLanguages { get; }
        /// <summary>
        /// Any call to GetCurrentLanguage with a non-empty code overwrites this cache, not only
        /// SetCurrentLanguage.
        /// </summary>
        private LanguageDto CurrentLanguage { get; set; }

        private LanguageProvider()
        {
            SupportedLanguages = new List<LanguageDto>()
            {
                new LanguageDto
                {
                    CultureCode = DefaultCultureCode,
                    ExternalCultureCode = DefaultCultureCode,
                    Id = 1,
                    Name = "Türkçe",
                },
                new LanguageDto
                {
                    CultureCode = "en-US",
                    ExternalCultureCode = "en-US",
                    Id = 2,
                    Name = "English",
                },

                new LanguageDto
                {
                    CultureCode = "uz-Latn",
                    ExternalCultureCode = "uz-UZ",
                    Id = 6,
                    Name = "Uzbek",
                }
            };

            // The device language is only asked for when no code is passed, nothing is cached and
            // no preference has been saved.
            LanguageService = DependencyService.Get<ILanguageService>();
        }
        public static void SetCurrentLanguage(string externalCultureCode)
        {

            // A null or empty code returns the cached language if there is one, rather than
            // resolving a new one.
            var language = GetCurrentLanguage(externalCultureCode);

            // The culture change is queued to the main thread, so it may take effect after this
            // method returns, while the cache, preference and header below are set at once.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    Thread.CurrentThread.CurrentUICulture = language.CultureInfo;
                    Thread.CurrentThread.CurrentCulture = language.CultureInfo;
                }
                else
                {
                    CultureInfo.CurrentUICulture = language.CultureInfo;
                    CultureInfo.CurrentCulture = language.CultureInfo;
                }
                AppResources.Culture = language.CultureInfo;
            });
            Instance.CurrentLanguage = language;
            // The internal CultureCode is stored, e.g. "uz-Latn". GetCurrentLanguage later reads
            // it back and matches it by its "uz" prefix.
            Preferences.Set(CacheKeys.CurrentCulture, language.CultureCode);

            CustomHttpClient.Instance.AddCultureCodeToHeader(language.ExternalCultureCode);
        }
        public static LanguageDto GetCurrentLanguage(string cultureCode = null)
        {
            if (string.IsNullOrEmpty(cultureCode))
            {
                if (Instance.CurrentLanguage != null)
                    return Instance.CurrentLanguage;
                // Fallback order: the saved preference, then the device language.
                cultureCode = Preferences.Get(CacheKeys.CurrentCulture, null) ?? Instance.LanguageService.GetDeviceLanguage();
            }
            // Only the part before the first hyphen is kept. "uz-UZ" becomes "uz" and matches
            // Uzbek, and "en-GB" becomes "en" and matches the en-US entry.
            if (cultureCode.Contains("-"))
                cultureCode = cultureCode.Split('-')[0];

            Instance.CurrentLanguage = Instance.SupportedLanguages.FirstOrDefault(x => x.CultureCode.StartsWith(cultureCode) || x.ExternalCultureCode.StartsWith(cultureCode));

            // An unmatched code such as "de-DE" falls back to Turkish. First cannot throw here
            // because the constructor always adds the tr-TR entry.
            if (Instance.CurrentLanguage == null)
                Instance.CurrentLanguage = Instance.SupportedLanguages.First(x => x.CultureCode == DefaultCultureCode);

            return Instance.CurrentLanguage;
        }

        public static CultureInfo GetCurrentCultureInfo()
        {
            return GetCurrentLanguage().CultureInfo;
        }

        public static string GetManagerLogo()
        {
            // Of the supported entries, only the Turkish CultureCode contains "tr-TR", so Turkish
            // gets the first logo and every other language gets the second.
            if (GetCurrentCultureCode().Contains(DefaultCultureCode))
                return "VelledorYonetici.svg";
            return "ZalleVia.svg";
        }


        public static string GetCurrentCultureCode()
        {
            return GetCurrentLanguage().CultureCode;
        }

    }
}
