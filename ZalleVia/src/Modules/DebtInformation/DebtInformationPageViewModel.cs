/*
 * View model for a page that loads the user's sites and lets them switch the active one. Init
 * builds commands, reads the user and loads sites through GetSites, which fills Sites and picks
 * the stored current site. A PropertyChanged handler on the view model itself watches
 * SelectedSite, saves a differing choice and restarts from the startup page. A failed or empty
 * site list logs the user out.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Modules.Settings;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.DebtInformation
{
    public class DebtInformationPageViewModel : BaseViewModel
    {
        #region private fields

        private Entities.User _user;
        private ObservableRangeCollection<SiteItem> _sites;
        private SiteItem selectedSite;
        private bool _hasMultipleSites;
        private readonly ISettingsService SettingsService;

        #endregion

        #region properties
        /// <summary>
        /// Site picked at load time. It is set only in SetSelectedSite, and the change handler
        /// compares new selections against it.
        /// </summary>
        private SiteItem CurrentSite { get; set; }
        public Entities.User User
        {
            get { return _user; }
            set
            {
                _user = value;
                OnPropertyChanged("User");
            }
        }

        public ObservableRangeCollection<SiteItem> Sites
        {
            get => _sites;
            set
            {
                _sites = value;
                OnPropertyChanged("Sites");
            }
        }
        public SiteItem SelectedSite
        {
            get => selectedSite;
            set
            {
                selectedSite = value;
                OnPropertyChanged("SelectedSite");
            }
        }
        public bool HasMultipleSites
        {
            get => _hasMultipleSites;
            set
            {
                _hasMultipleSites = value;
                OnPropertyChanged("HasMultipleSites");
            }
        }

        public ICommand SettingsCommand { get; set; }

        #endregion

        #region constructors

        public DebtInformationPageViewModel(Page currentPage, ISettingsService settingsService) : base(currentPage)
        {
            SettingsService = settingsService;
            Sites = new ObservableRangeCollection<SiteItem>();
            Init();
            // Init is async void, so loading may still be running when this subscription is added.
            PropertyChanged += DebtInformationPageViewModel_PropertyChanged;
        }
        #endregion

        #region EventHandlers
        private async void DebtInformationPageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignores null selections and reselecting the site already in use.
            if (e.PropertyName == nameof(SelectedSite) && SelectedSite != null && CurrentSite != null && !SelectedSite.Equals(CurrentSite))
            {
                await LoginProvider.SetCurrentSite(SelectedSite);
                // Resets navigation to a new AppStartupPage once the chosen site has been saved.
                NavigationManager.SetToMainPage(new AppStartupPage(null), false);
            }
        }

        #endregion
        public async void Init()
        {
            InitCommands();
            User = LoginProvider.GetUser();
            await LoadData(true, true, GetSites);
        }
        public override void InitCommands()
        {
            SettingsCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new GeneralSettingsView(), true);
            });

            base.InitCommands();
        }
        private void SetSelectedSite()
        {
            int siteId = LoginProvider.GetCurrentSiteId();
            // Falls back to the first site when the stored id is absent; for example, stored id 7
            // with sites 3 and 5 selects site 3.
            SelectedSite = Sites.FirstOrDefault(x => x.SiteId == siteId) ?? Sites.FirstOrDefault();
            // Set after SelectedSite, so on the first assignment the change handler still sees a
            // null CurrentSite and skips the switch.
            CurrentSite = SelectedSite;
        }
        private async Task GetSites()
        {
            var result = await SettingsService.GetSites();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null && result.Data.Any())
            {
                // AddRange appends to the collection created in the constructor; HasMultipleSites
                // becomes true only with two or more sites.
                Sites.AddRange(result.Data);
                HasMultipleSites = Sites.Count > 1;
                SetSelectedSite();
            }
            else
            {
                // A failed call, null data or an empty list all log the user out and show a
                // three-second toast.
                await LoginProvider.Logout();
                ShowSuccessToast(AppResources.DebtInformationPageViewModel_SecilecekSiteBulunamadi, TimeSpan.FromSeconds(3));
            }
        }
    }
}
