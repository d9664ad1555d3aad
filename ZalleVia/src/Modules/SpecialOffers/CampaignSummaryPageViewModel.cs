/*
 * Backs a campaign result page by holding a CampaignResultDto and exposing three commands. One
 * copies the promo code to the clipboard and shows a toast, one opens the campaigns list, and one
 * opens the promo URL in an in-app web view. The constructor assigns Campaign before Init builds
 * the commands, and each command reads Campaign when it runs.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.SpecialOffers.Models;
using ZalleVia.Utility;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZalleVia.Modules.SpecialOffers;
using ZalleVia.Globalization;
using ZalleVia.Modules.WebView;

namespace ZalleVia.Modules.SpecialOffers
{
    public class CampaignSummaryPageViewModel : BaseViewModel
    {
        private CampaignResultDto _campaign;
        public CampaignResultDto Campaign
        {
            get { return _campaign; }
            // Raises change notification on every assignment, without checking whether the value
            // actually differs.
            set
            {
                _campaign = value;
                OnPropertyChanged(nameof(Campaign));
            }
        }

        public CampaignSummaryPageViewModel(CampaignResultDto campaign, Page currentPage) : base(currentPage)
        {
            this.Campaign = campaign;
            Init();
        }

        public ICommand CopyCodeCommand { get; set; }
        public ICommand OtherCampaignsCommand { get; set; }
        public ICommand UseCodeCommand { get; set; }

        public override void InitCommands()
        {
            CopyCodeCommand = new CustomCommand(async () =>
            {
                await Clipboard.SetTextAsync(Campaign.PromoCode);
                // The toast appears only after the clipboard write finishes and stays for three
                // seconds.
                ShowSuccessToast(AppResources.CampaignDetailPageViewModel_PanoyaKopyalandi, TimeSpan.FromSeconds(3));
            });
            OtherCampaignsCommand = new CustomCommand(async () =>
            {
                // Opens the list unfiltered by passing CampaignMarketingType.All, with false for
                // the second constructor argument.
                await NavigationManager.NavigateTo(new CampaignsPage(CampaignMarketingType.All, false));
            });
            UseCodeCommand = new CustomCommand(async () =>
            {
                // When the campaign has no promo URL, the command returns quietly and gives the
                // user no feedback.
                if(Campaign.HasPromoUrl)
                {
                    await NavigationManager.NavigateTo(new WebViewPage(Campaign.PromoUrl, Campaign.Title, false));
                }
            });
        }

        public void Init()
        {
            InitCommands();
        }
    }
}
