/*
 * Drives a paged list of collections that can be filtered by start date, end date and cash entry
 * through a popup. The constructor sets up the wrappers and commands, subscribes to a refresh
 * event, and starts loading the first page and the cash list. Filtering and resetting both restart
 * pagination and set IsFilterRunning, so LoadListItems replaces the list rather than appending a
 * page, while ordinary paging appends. The popup is built lazily and binds to this view model, so
 * it shares the date wrappers and SelectedCash, and the end-date compare rule is attached only on
 * the first show.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionListViewModel : BaseViewModel,IListPagination
    {
        //Variables
        private CollectionFilterPopup FilterPopup;
        private ObservableRangeCollection<CollectionDto> _collections;
        private  ObservableRangeCollection<KeyValueDto> _cashes;
        private KeyValueDto _selectedCash;
        private bool _isItemExist;
        private readonly ICollectionService Service;
        /// <summary>
        /// True once the filter values in the popup have been applied to the list;
        /// CancelPopupCommand uses it to decide whether the edited values are thrown away.
        /// </summary>
        private bool IsFiltered { get; set; }
        /// <summary>
        /// While this is true, LoadListItems clears Collections before adding results, so a filter
        /// or reset replaces the list instead of appending to it.
        /// </summary>
        private bool IsFilterRunning { get; set; }
        public ValidatableProperty<DateTime?> InternalStartDate { get; set; }
        public ValidatableProperty<DateTime?> InternalEndDate { get; set; }
        public ObservableRangeCollection<CollectionDto> Collections { get => _collections; set => SetProperty(ref _collections, value); }
        public ObservableRangeCollection<KeyValueDto> Cashes { get => _cashes; set => SetProperty(ref _cashes, value); }
        public KeyValueDto SelectedCash { get => _selectedCash; set => SetProperty(ref _selectedCash, value); }
        public bool IsItemExist { get => _isItemExist; set => SetProperty(ref _isItemExist, value); }
        //Commands
        public ICommand NewCollectionCommand { get; set; }
        public ICommand ResetFilterCommand { get; set; }
        public ICommand ShowFilterPopupCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand FilterListCommand { get; set; }
        public ICommand TabbedCommand { get; set; }

        //Constructors
        public CollectionListViewModel(Page currentPage, ICollectionService service) : base(currentPage)
        {

            Service = service;
            Collections = new ObservableRangeCollection<CollectionDto>();
            InternalStartDate = new ValidatableProperty<DateTime?>(true);
            InternalEndDate = new ValidatableProperty<DateTime?>();
            Cashes = new ObservableRangeCollection<KeyValueDto>();

            // An outside refresh resets the filter with false, so no popup is popped before
            // reloading.
            Event.Subscribe("CollectionListRefresh", () => { ResetFilterCommand?.Execute(false); });

            InitCommands();
            Init();
        }
        public async void Init()
        {
            await LoadData(true, true, LoadListItems, GetCashes);
        }


        //Methods
        public override void InitCommands()
        {
            NewCollectionCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewCollectionEntry());
            });
            // A true bool argument first closes any open popups, and any other argument skips that
            // step.
            ResetFilterCommand = new CustomCommand(async(e) =>
            {
                if (e is bool &&(bool)e)
                {
                    await CurrentPage.Navigation.PopAllPopupCustom();
                }
                    IsFilterRunning = true;

                    IsFiltered = false;
                    InternalStartDate.Value = null;
                    InternalEndDate.Value = null;

                    SelectedCash = null;
                    ResetPagination();

                    await LoadData(true, false, LoadListItems);
                    // A popup already shown is replaced rather than set to null, so AddValidations
                    // (run on the first show) never adds the compare rule twice.
                    if (FilterPopup != null)
                        FilterPopup = new CollectionFilterPopup { BindingContext = this };
                    ValidateFields();
                    IsFilterRunning = false;
                
            });
            ShowFilterPopupCommand = new CustomCommand(async () =>
            {
                // The popup and its compare rule are created together on the first show only,
                // which keeps the rule from being added twice to InternalEndDate.
                if (FilterPopup==null)
                {
                    FilterPopup = new CollectionFilterPopup { BindingContext = this };
                    AddValidations();
                }
                // Any open popup is closed first, so the filter popup is never stacked on top of
                // another one.
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(FilterPopup);
            });


            CancelPopupCommand = new CustomCommand(async () =>
            {
                // With no filter applied, the edited values are discarded and a fresh popup is
                // built. With a filter applied, the values are kept so they still match the listed
                // data.
                if (!IsFiltered)
                {
                    InternalStartDate.Value = null;
                    InternalEndDate.Value = null;

                    SelectedCash = null;
                    FilterPopup = new CollectionFilterPopup { BindingContext = this };
                    ValidateFields();
                }
               
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            
            FilterListCommand = new CustomCommand(async () =>
            {
                // If validation fails, the method returns early and the popup stays open, showing
                // the validation messages.
                if (!ValidateFields())
                    return;

                IsFilterRunning = true;

                IsFiltered = true;

                // The page number is reset before loading, so the filtered results start from the
                // first page.
                ResetPagination();

                await CurrentPage.Navigation.PopAllPopupCustom();

                await LoadData(true, false, LoadListItems);

                IsFilterRunning = false;
            });

            TabbedCommand = new CustomCommand(async (e) => 
            {
                // Only a CollectionDto argument opens the detail view; any other argument is
                // ignored.
                if(e is CollectionDto item)
                    await NavigationManager.NavigateTo(new CollectionDetailView(item.ExternalId));
            });

            base.InitCommands();
        }
        private void AddValidations()
        {
            // CompareValue starts as the start date at the moment of this call, and the callback
            // below keeps it in step with later changes to the start date.
            var compareRule = new DateTimeCompareRule<DateTime?>
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = InternalStartDate.Value
            };

            // Assigning the callback replaces any earlier one, and only InternalEndDate receives
            // the compare rule.
            InternalStartDate.ValueChangedCallBack = e =>
            {
                compareRule.CompareValue = e;
            };

            InternalEndDate.Validations.Add(compareRule);
        }
        public bool ValidateFields()
        {
            // Both dates are validated before the results are combined, so each field's messages
            // are refreshed.
            InternalStartDate.Validate();
            InternalEndDate.Validate();

            return InternalStartDate.IsValid && InternalEndDate.IsValid;
        }
        public async Task LoadListItems()
        {
            // The current filter values and PageNumber are passed to the service, and a null
            // SelectedCash sends a null cash ID.
            var result = await Service.GetCollections(InternalStartDate.Value, InternalEndDate.Value, SelectedCash?.ExternalId, PageNumber);

            await ControlServiceResult(result);

            if (result.Success)
            {
                // EndOfPage is updated by reference from the result, which tells the pagination
                // when no further pages are left.
                result.CheckIsLastPage(ref EndOfPage);

                if (IsFilterRunning)
                {
                    Collections.Clear();
                }
               
                
                // Outside a filter run, each page is appended to the list already loaded. On a
                // failed result the list is left unchanged.
                Collections.AddRange(result.Data);

                IsItemExist = Collections.Any();
            }
        }
        public async Task GetCashes()
        {
            var result = await Service.GetCashes(true);

            await ControlServiceResult(result);

            if (result.Success)
            {
                // The cash entries are appended rather than replaced; this method is only called
                // from Init here.
                Cashes.AddRange(result.Data);
            }
        }
       
    }
}
