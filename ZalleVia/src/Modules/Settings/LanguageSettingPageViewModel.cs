/*
 * Backs the language settings page: it lists the supported languages, marks the one matching the
 * logged-in user's locale, and sends a newly picked language to the settings service. Construction
 * fills the list and builds the command, then starts loading the current language through LoadData
 * without awaiting it. Picking a language sets SelectedLanguage and runs SaveCurrentLanguage
 * through LoadData; on success the main page is replaced with a new startup page.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Settings
{
    public class LanguageSettingPageViewModel : BaseViewModel
    {
        private LanguageDto _selectedLanguage;
        private ObservableRangeCollection<LanguageDto> _languages;
        private readonly ISettingsService Service;

        public LanguageDto SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                _selectedLanguage = value;
                OnPropertyChanged(nameof(SelectedLanguage));
            }
        }

        public ObservableRangeCollection<LanguageDto> Languages { get => _languages; set { _languages = value; OnPropertyChanged(nameof(Languages)); } }
        public ICommand ChangeLanguageCommand { get; set; }
        /// <summary>
        /// Languages is filled before Init runs because GetCurrentLanguage loops over it to set
        /// each item's IsSelected flag.
        /// </summary>
        public LanguageSettingPageViewModel(Page currentPage, ISettingsService settingsService) : base(currentPage)
        {
            Service = settingsService;
            Languages = new ObservableRangeCollection<LanguageDto>(LanguageProvider.Instance.SupportedLanguages);

            InitCommands();
            Init();
        }

        public async void Init()
        {
            await LoadData(true, true, GetCurrentLanguage);
        }

        public override void InitCommands()
        {
            ChangeLanguageCommand = new CustomCommand(async (e) =>
            {
                // Command parameters that are not a LanguageDto, null included, are ignored.
                if (e is LanguageDto language)
                {
                    await ChangeLanguage(language);
                }
            });
        }

        private async Task ChangeLanguage(LanguageDto language)
        {
            SelectedLanguage = language;
            await LoadData(true, false, SaveCurrentLanguage);
        }

        public async Task GetCurrentLanguage()
        {
            var user = LoginProvider.GetUser();
            SelectedLanguage = LanguageProvider.GetCurrentLanguage(user?.Locale);

            foreach (var item in Languages)
            {
                item.IsSelected = item.CultureCode == SelectedLanguage.CultureCode;
            }

            // The object casts make this a reference comparison: when the instance for the user's
            // locale is not the same object returned for a null locale, the page waits one second
            // and then resets to a startup page.
            if ((object)SelectedLanguage != (object)LanguageProvider.GetCurrentLanguage(null))
            {
                await Task.Delay(1000);
                NavigationManager.SetToMainPage(new AppStartupPage(null), false);
            }
        }

        public async Task SaveCurrentLanguage()
        {
            var result = await Service.UpdateCulture(SelectedLanguage.ExternalCultureCode);
            await ControlServiceResult(result);

            // ControlServiceResult receives the result whether or not it succeeded; navigation
            // happens only on success.
            if (result.Success)
            {
                NavigationManager.SetToMainPage(new AppStartupPage(null), false);
            }
        }
    }
}
