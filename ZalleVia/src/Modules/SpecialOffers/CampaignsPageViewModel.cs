/*
 * Drives a paged list of campaigns filtered by marketing type, or only the campaigns already
 * applied. The constructor stores the mode and calls Init, which builds commands, loads categories
 * and selects the first one. That selection raises PropertyChanged, and the handler sets the
 * category filter, resets paging and loads campaigns through LoadListItems. The handler and
 * LoadListItems share the paging state in PageNumber and EndOfPage.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.SpecialOffers.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.SpecialOffers
{
    public class CampaignsPageViewModel : BaseViewModel, IListPagination
    {
        private ObservableRangeCollection<Models.CampaignDto> _campaigns;
        private readonly ISpecialOfferService Service;
        public string CurrentCategoryId { get; set; }
        private CampaignMarketingType CurrentCampaignType { get; set; }
        public string PageTitle { get; set; }
        public bool IsConcierge { get; set; }
        public bool IsOnlyApplied { get; set; }

        public ObservableRangeCollection<Models.CampaignDto> Campaigns
        {
            get => _campaigns;
            set
            {
                _campaigns = value;
                OnPropertyChanged(nameof(Campaigns));
            }
        }

        private bool _hasCategory;
        public bool HasCategory
        {
            get => _hasCategory;
            set
            {
                _hasCategory = value;
                OnPropertyChanged(nameof(HasCategory));
            }
        }

        public List<Models.CampaignCategoryDto> _categories;
        public List<Models.CampaignCategoryDto> Categories
        {
            get => _categories;
            set 
            {
                _categories = value;
                OnPropertyChanged(nameof(Categories));
            }
        }

        public Models.CampaignCategoryDto _selectedCategory;
        public Models.CampaignCategoryDto SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                _selectedCategory = value;
                OnPropertyChanged(nameof(SelectedCategory));
            }
        }

        public ICommand DetailCommand { get; set; }
        public ICommand AppliedCampaignCommand { get; set; }
        public ICommand AppliedConciergeCommand { get; set; }

        public CampaignsPageViewModel(CampaignMarketingType campaignType, bool isOnlyApplied, Page currentPage, ISpecialOfferService service) : base(currentPage)
        {
            Service = service;
            Campaigns = new ObservableRangeCollection<Models.CampaignDto>();
            CurrentCampaignType = campaignType;
            IsOnlyApplied = isOnlyApplied;
            // Categories apply only to the full, unfiltered list; for any specific type or
            // applied-only view the handler leaves the category filter null.
            HasCategory = !IsOnlyApplied && CurrentCampaignType == CampaignMarketingType.All;
            // The handler is attached before Init runs, so the first SelectedCategory assignment
            // in Init triggers the first list load.
            PropertyChanged += CampaignsPageViewModel_PropertyChanged;
            Init();
        }

        private async void CampaignsPageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to a non-null category with a new ExternalId reloads. For example,
            // CurrentCategoryId starts null, so selecting category "A" loads, but reselecting "A"
            // does nothing.
            if (e.PropertyName == nameof(SelectedCategory) && SelectedCategory != null && SelectedCategory.ExternalId != CurrentCategoryId)
            {
                CurrentCategoryId = HasCategory ? SelectedCategory.ExternalId : null;
                // Paging is reset before reloading so the new category's results start from the
                // beginning rather than continuing the old sequence.
                ResetPagination();
                await LoadData(usePartialLoading: true, usePageLoading: true, tasks: LoadListItems);
            }
        }

        /// <summary>
        /// Init is async void and is started from the constructor, so the constructor returns
        /// before categories arrive.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            PageTitle = GetPageTitle();
            await LoadData(usePartialLoading: true, usePageLoading: true, tasks: GetCampaignCategories);
            // If the category request failed, Categories is null, SelectedCategory becomes null
            // and the handler loads no campaigns.
            SelectedCategory = Categories?.FirstOrDefault();
            InitToolbarItems();
        }

        public override void InitCommands()
        {
            DetailCommand = new CustomCommand(async e =>
            {
                if (e is CampaignDto campaign)
                {
                    // Insurance campaigns that carry a PromoUrl open in a web view; all others
                    // open the detail page by ExternalId.
                    if (CurrentCampaignType == CampaignMarketingType.Insurance && !string.IsNullOrEmpty(campaign.PromoUrl))
                        await NavigationManager.NavigateTo(new WebView.WebViewPage(campaign.PromoUrl, AppResources.CampaignsPageViewModel_Sigorta, true));
                    else
                        await NavigationManager.NavigateTo(new CampaignDetailPage(campaign.ExternalId));
                }
            });

            AppliedCampaignCommand = new CustomCommand(async () =>
            {
                // The new page is applied-only, so InitToolbarItems adds no icon there and the
                // navigation cannot nest.
                await NavigationManager.NavigateTo(new CampaignsPage(CampaignMarketingType.All, true));
            });
        }

        public void InitToolbarItems()
        {
            if (CurrentCampaignType == CampaignMarketingType.All && !IsOnlyApplied)
            {
                    // The applied-campaigns icon appears only on the full, non-applied list.
                    CurrentPage.ToolbarItems.Add(new ToolbarItem()
                {
                    IconImageSource = ImageSource.FromFile("applied_campaign_icon.png"),
                    Command = AppliedCampaignCommand
                });
            }
        }


        public string GetPageTitle()
        {
            switch (CurrentCampaignType)
            {
                case CampaignMarketingType.All:
                    // The applied-only title exists only for the All type; other types fall
                    // through to their own titles.
                    if (IsOnlyApplied)
                        return AppResources.CampaignsPageViewModel_YararlandigimKampanyalar;
                    else
                        return AppResources.CampaignsPageViewModel_Kampanyalar;
               
                case CampaignMarketingType.Insurance:
                    return AppResources.CampaignsPageViewModel_Sigortalar;
                default:
                    return AppResources.CampaignsPageViewModel_Kampanyalar;
            }
        }

        public async Task LoadListItems()
        {
            ServiceResult<List<CampaignDto>> result;
            if (IsOnlyApplied)
            {
                // The applied-only request takes neither PageNumber nor CurrentCategoryId.
                result = await Service.GetAppliedCampaigns();
            }
            else
            {
                result = await Service.GetCampaignsByType(CurrentCampaignType, PageNumber, CurrentCategoryId);

            }
            // The result goes to ControlServiceResult before Success is checked, so failures are
            // handled there and the list is left unchanged.
            await ControlServiceResult(result);

            if (result.Success)
            {
                // EndOfPage is updated in place from the result so further pagination can stop at
                // the last page.
                result.CheckIsLastPage(ref EndOfPage);
                // Page 0 replaces the list and later pages append. For example, two pages of 10
                // campaigns give 10 items, then 20.
                if (PageNumber == 0) Campaigns.Clear();
                Campaigns.AddRange(result.Data);
            }
        }

        public async Task GetCampaignCategories()
        {
            ServiceResult<List<CampaignCategoryDto>> result = await Service.GetCampaignCategories();
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Categories is replaced only on success; on failure it keeps its previous value,
                // null on the first load.
                Categories = result.Data;
            }
        }
    }
}
