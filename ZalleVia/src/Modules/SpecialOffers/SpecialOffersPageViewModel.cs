/*
 * Drives the special offers page by loading three campaign types from the service and exposing
 * them for binding. Campaigns of the month become tappable CampaignListItemTemplate views appended
 * to TabContents. Slider campaigns and insurances get their images adjusted and are published as
 * lists. The commands open a campaign's detail page by ExternalId, an insurance's PromoUrl in a
 * web view, or the campaigns page filtered by marketing type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.SpecialOffers.Models;
using ZalleVia.Modules.SpecialOffers.Templates;
using ZalleVia.Modules.WebView;
using ZalleVia.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.SpecialOffers
{
    public class SpecialOffersPageViewModel : BaseViewModel
    {
        private List<CampaignDto> _campaigns;
        private List<CampaignDto> _campaignsOfTheMonth;
        private List<CampaignDto> _insurances;
        private bool _isIndicatorVisible;
        private ObservableCollection<View> _tabContents;
        private bool _hasInsurancePermission;

        private readonly ISpecialOfferService Service;

        public List<CampaignDto> Campaigns
        {
            get => _campaigns;
            set
            {
                _campaigns = value;
                OnPropertyChanged("Campaigns");
            }
        }
        public List<CampaignDto> CampaignsOfTheMonth
        {
            get => _campaignsOfTheMonth;
            set
            {
                _campaignsOfTheMonth = value;
                OnPropertyChanged("CampaignsOfTheMonth");
            }
        }
        public List<CampaignDto> Insurances
        {
            get => _insurances;
            set
            {
                _insurances = value;
                OnPropertyChanged("Insurances");
            }
        }
        /// <summary>
        /// Set by GetCampaignsOfTheMonth; true only when more than one campaign of the month came
        /// back.
        /// </summary>
        public bool IsIndicatorVisible
        {
            get => _isIndicatorVisible;
            set
            {
                _isIndicatorVisible = value;
                OnPropertyChanged("IsIndicatorVisible");
            }
        }
        public ObservableCollection<View> TabContents
        {
            get => _tabContents;
            set
            {
                _tabContents = value;
                OnPropertyChanged("TabContents");
            }
        }
        /// <summary>
        /// True when the insurance call returned at least one item; left unchanged when the call
        /// does not succeed.
        /// </summary>
        public bool HasInsurancePermission
        {
            get => _hasInsurancePermission;
            set
            {
                _hasInsurancePermission = value;
                OnPropertyChanged("HasInsurancePermission");
            }
        }

        /// <summary>
        /// Init is async void, so the constructor returns before the loaders finish.
        /// </summary>
        public SpecialOffersPageViewModel(Page currentPage, ISpecialOfferService service) : base(currentPage)
        {
            Service = service;
            Init();
        }

        public async void Init()
        {
            // Commands are built first because the month loader attaches
            // CampaignOfTheMonthDetailCommand to each template it creates.
            InitCommands();

            // TabContents must exist before loading, since GetCampaignsOfTheMonth adds views to it
            // rather than assigning a new collection.
            TabContents = new ObservableCollection<View>();

            await LoadData(true, true, GetCampaignsOfTheMonth, GetCampaigns, GetInsurances);
        }

        public ICommand CampaignDetailCommand { get; set; }
        public ICommand CampaignOfTheMonthDetailCommand { get; set; }
        public ICommand InsuranceDetailCommand { get; set; }
        public ICommand CampaignsCommand { get; set; }
        public ICommand InsurancesCommand { get; set; }

        public override void InitCommands()
        {
            // Both detail commands ignore any parameter that is not a CampaignDto and open
            // CampaignDetailPage with that campaign's ExternalId.
            CampaignDetailCommand = new CustomCommand(async e =>
            {
                if (e is CampaignDto campaign)
                {
                    await NavigationManager.NavigateTo(new CampaignDetailPage(campaign.ExternalId));
                }
            });

            CampaignOfTheMonthDetailCommand = new CustomCommand(async e =>
            {
                if (e is CampaignDto campaign)
                {
                    await NavigationManager.NavigateTo(new CampaignDetailPage(campaign.ExternalId));
                }
            });

            // Opens PromoUrl in a WebViewPage; a null or empty URL shows an error popup instead of
            // navigating.
            InsuranceDetailCommand = new CustomCommand(async e =>
            {
                if (e is CampaignDto campaign)
                {
                    if (!string.IsNullOrEmpty(campaign.PromoUrl))
                    {
                        await NavigationManager.NavigateTo(new WebViewPage(campaign.PromoUrl, AppResources.CampaignsPageViewModel_Sigorta));
                    }
                    else
                    {
                        await ShowErrorInformationPopup(AppResources.SpecialOffersPageViewModel_SigortaDetayinaUlasilamadi);
                    }
                }
            });

            // Opens the campaigns page for CampaignMarketingType.All; InsurancesCommand below
            // opens the same page for the Insurance type only.
            CampaignsCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new CampaignsPage(CampaignMarketingType.All));
            });

            InsurancesCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new CampaignsPage(CampaignMarketingType.Insurance));
            });
        }

        public async Task GetCampaignsOfTheMonth()
        {
            var result = await Service.GetCampaignsByType(CampaignMarketingType.CampaignOfTheMonth);
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                // For example, three campaigns turn the indicator on, while a single campaign
                // turns it off.
                IsIndicatorVisible = result.Data.Count > 1;
                CampaignsOfTheMonth = result.Data;
                // Each campaign gets its own template and tap recognizer, with that campaign as
                // the command parameter; views are appended without clearing TabContents first.
                foreach (var campaign in CampaignsOfTheMonth)
                {
                    var template = new CampaignListItemTemplate
                    {
                        BindingContext = campaign,
                    };
                    template.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = CampaignOfTheMonthDetailCommand,
                        CommandParameter = campaign
                    });

                    TabContents.Add(template);
                }
            }
        }

        public async Task GetCampaigns()
        {
            var result = await Service.GetCampaignsByType(CampaignMarketingType.SliderCampaign);
            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                // Each Image is replaced with the result of CalculateDimensionsBasedOnHeight(120)
                // before Campaigns is assigned, so the change notification is raised only after
                // every image has been adjusted.
                foreach (var item in result.Data)
                {
                    item.Image = item.Image.CalculateDimensionsBasedOnHeight(120);
                }
                Campaigns = result.Data;
            }
        }

        public async Task GetInsurances()
        {
            var result = await Service.GetCampaignsByType(CampaignMarketingType.Insurance);
            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                HasInsurancePermission = result.Data.Any();
                foreach (var item in result.Data)
                {
                    // Same image adjustment as in GetCampaigns, done before Insurances is
                    // assigned.
                    item.Image = item.Image.CalculateDimensionsBasedOnHeight(120);
                }

                Insurances = result.Data;
            }
        }
    }
}
