/*
 * Loads site information for a settings detail page through ISettingsService and exposes it as a
 * bindable property. The constructor stores the service, sets up commands and starts Init, which
 * passes GetSiteInformation to the base LoadData. A successful result with non-null data replaces
 * SiteInformation and raises its change notification.
 */
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Modules.Settings
{
    public class SiteDetailViewModel : BaseViewModel
    {
        private SiteInformationDto siteInformation;

        public SiteInformationDto SiteInformation
        {
            get { return siteInformation; }
            set
            {
                siteInformation = value;
                OnPropertyChanged(nameof(SiteInformation));
            }
        }

        private readonly ISettingsService SettingsService;

        public SiteDetailViewModel(Page currentPage, ISettingsService service) : base(currentPage)
        {
            this.SettingsService = service;
            InitCommands();
            // Init is not awaited, so the constructor returns before the site information arrives.
            Init();
        }

        public async void Init()
        {
            await LoadData(true, true,
               new Func<Task>(GetSiteInformation));
        }

        public override void InitCommands()
        {

        }

        public async Task GetSiteInformation()
        {
            ServiceResult<SiteInformationDto> result = await SettingsService.GetSiteInformation();
            await ControlServiceResult(result);
            // A failed call or null data leaves the previous SiteInformation in place.
            if (result.Success && result.Data != null)
            {
                SiteInformation = result.Data;
            }
        }
    }
}
