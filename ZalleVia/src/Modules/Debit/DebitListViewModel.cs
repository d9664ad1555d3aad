/*
 * Drives the debit list screen: it loads debits page by page, together with the category list,
 * from IDebitService, and narrows the list by date, person and category chosen in a popup. The
 * chosen values live in bound properties, and a snapshot taken when a filter is applied lets
 * Cancel restore them. IsFilterRunning tells LoadListItems whether to replace the list (filter or
 * reset) or append to it (next page). Events from other screens either reset the list or remove
 * one deleted debit.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using Autofac;
using MvvmHelpers;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Debit
{
    public class DebitListViewModel : BaseViewModel, IListPagination
    {
        public DebitListViewModel(Page currentPage, IDebitService service) : base(currentPage)
        {
            Service = service;

            Debits = new ObservableRangeCollection<DebitDto>();

            FilterDate = new ValidatableProperty<DateTime?>();

            InternalUserId = new ValidatableProperty<string>();

            CategoryList = new ObservableRangeCollection<KeyValueDto>();

            // Clears every filter and reloads from the first page; an open popup (the print prompt) stays.
            Event.Subscribe<DebitDetailDto>("DebitListRefresh", (debit) =>
            {
                ResetFilterCommand?.Execute(false);
            });

            // Removes the deleted debit by matching ExternalId; if no loaded item matches, for
            // example because that page is not loaded yet, the list is left unchanged.
            Event.Subscribe<DebitDetailDto>("DebitListDebitDelete", (debit) =>
            {
                var dbtDelete = Debits.FirstOrDefault(c => c.ExternalId == debit.ExternalId);
                if (dbtDelete != null)
                {
                    Debits.Remove(dbtDelete);
                }
            });

            // Init is async void, so the constructor returns before the first page and the
            // categories have loaded.
            Init();
        }

        /// <summary>
        /// Reused while a filter is being edited, so a popup reopened after a person search keeps
        /// its pending values; it is rebuilt only on reset or on cancel with no applied filter.
        /// </summary>
        DebitFilterPopup FilterPopup;

        MvvmHelpers.ObservableRangeCollection<DebitDto> _debits;

        bool _isItemExist;

        bool _isCategoryExists;

        PersonListDto _selectedProfile;

        KeyValueDto _selectedCategory;

        /// <summary>
        /// Snapshot of the filter taken by FilterListCommand, so CancelPopupCommand can undo edits
        /// made after the last apply.
        /// </summary>
        DateTime? _appliedFilterDate;

        PersonListDto _appliedProfile;

        KeyValueDto _appliedCategory;

        readonly IDebitService Service;

        private bool IsFiltered { get; set; }

        /// <summary>
        /// When true, LoadListItems clears Debits before adding results, so a filter or reset
        /// replaces the list instead of appending to it.
        /// </summary>
        private bool IsFilterRunning { get; set; }

        public ValidatableProperty<DateTime?> FilterDate { get; set; }

        public ValidatableProperty<string> InternalUserId { get; set; }

        public MvvmHelpers.ObservableRangeCollection<DebitDto> Debits
        {
            get => _debits;
            set
            {
                _debits = value;
                OnPropertyChanged();
            }
        }

        public bool IsItemExist
        {
            get => _isItemExist;
            set
            {
                _isItemExist = value;
                OnPropertyChanged();
            }
        }

        public bool IsCategoryExists
        {
            get => _isCategoryExists;
            set
            {
                _isCategoryExists = value;
                OnPropertyChanged();
            }
        }

        public PersonListDto SelectedProfile
        {
            get => _selectedProfile;
            set
            {
                _selectedProfile = value;
                OnPropertyChanged();

                // Keeps InternalUserId in step with the profile; a null profile clears it as well.
                InternalUserId.Value = _selectedProfile?.ExternalId;
            }
        }

        public KeyValueDto SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                _selectedCategory = value;
                OnPropertyChanged();
            }
        }

        public ObservableRangeCollection<KeyValueDto> CategoryList { get; set; }

        public ICommand NavigateToUserCommand { get; set; }

        public ICommand UserSelectedCommand { get; set; }

        public ICommand NewCollectionCommand { get; set; }

        public ICommand ResetFilterCommand { get; set; }

        public ICommand ShowFilterPopupCommand { get; set; }

        public ICommand CancelPopupCommand { get; set; }

        public ICommand FilterListCommand { get; set; }

        public ICommand TabbedCommand { get; set; }

        public async void Init()
        {
            InitCommands();

            // Commands are created first so the bound commands exist before data arrives.
            await LoadData(false, true,
                            LoadListItems,
                            GetCategoryList);
        }

        /// <summary>
        /// Callback from the person search modal: it stores the picked person, then reopens the
        /// filter popup so the user can continue editing. Any other argument type is ignored.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            if (e is PersonListDto model)
            {
                UserSelectedCommand.Execute(model);

                ShowFilterPopupCommand.Execute(null);
            }
        }

        public override void InitCommands()
        {
            NavigateToUserCommand = new CustomCommand(async () =>
            {
                // Closes the filter popup before the modal search page opens.
                await CurrentPage.Navigation.PopAllPopupCustom();

                await NavigationManager.PushModalAsync(new SearchUser(new Action<object>(OnPersonSelect)));

            });

            UserSelectedCommand = new CustomCommand((e) =>
            {
                if (e is PersonListDto model)
                {
                    SelectedProfile = model;
                }
            });

            NewCollectionCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewDebitPage());
            });

            ResetFilterCommand = new CustomCommand(async (e) =>
            {
                // Popups are closed only when true is passed; the refresh event passes false.
                if (e is bool state && state == true)
                {
                    await CurrentPage.Navigation.PopAllPopupCustom();
                }

                IsFilterRunning = true;

                IsFiltered = false;

                FilterDate.Value = null;

                SelectedProfile = null;

                SelectedCategory = null;

                InternalUserId.Value = null;

                // Pagination is reset before loading so the request starts from the first page.
                ResetPagination();

                await LoadData(true, false, LoadListItems);

                FilterPopup = new DebitFilterPopup()
                {
                    BindingContext = this
                };

                IsFilterRunning = false;
            });

            ShowFilterPopupCommand = new CustomCommand(async () =>
            {
                if (FilterPopup == null)
                {
                    FilterPopup = new DebitFilterPopup()
                    {
                        BindingContext = this
                    };
                }

                await CurrentPage.Navigation.PopAllPopupCustom();

                await CurrentPage.Navigation.PushPopupAsync(FilterPopup);
            });

            CancelPopupCommand = new CustomCommand(async () =>
            {
                // With no filter applied, pending choices are dropped and a new popup is built;
                // otherwise the last applied values come back, so the popup matches the list
                // shown.
                if (!IsFiltered)
                {
                    FilterDate.Value = null;

                    SelectedProfile = null;

                    SelectedCategory = null;

                    FilterPopup = new DebitFilterPopup()
                    {
                        BindingContext = this
                    };
                }
                else
                {
                    FilterDate.Value = _appliedFilterDate;

                    SelectedProfile = _appliedProfile;

                    SelectedCategory = _appliedCategory;
                }

                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            FilterListCommand = new CustomCommand(async () =>
            {
                IsFilterRunning = true;

                IsFiltered = true;

                // The values applied here are what Cancel restores later.
                _appliedFilterDate = FilterDate.Value;

                _appliedProfile = SelectedProfile;

                _appliedCategory = SelectedCategory;

                ResetPagination();

                await CurrentPage.Navigation.PopAllPopupCustom();

                await LoadData(true, false, LoadListItems);

                IsFilterRunning = false;
            });

            TabbedCommand = new CustomCommand(async (e) =>
            {
                if (e is DebitDto model)
                {
                    await NavigationManager.NavigateTo(new DebitDetailView(model.ExternalId));
                }
            });

            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            // Reads the live filter properties, not the applied snapshot, together with the
            // current PageNumber.
            var result = await Service.GetDebits(FilterDate.Value, SelectedProfile?.ExternalId, SelectedCategory?.ExternalId, PageNumber);

            await ControlServiceResult(result);

            if (result.Success)
            {
                // Updates EndOfPage from the result so paging knows when to stop asking for more.
                result.CheckIsLastPage(ref EndOfPage);

                if (IsFilterRunning)
                    Debits.Clear();

                Debits.AddRange(result.Data);

                // Reflects the whole list after the append, not just this page.
                IsItemExist = Debits.Any();
            }
        }

        public async Task GetCategoryList()
        {
            var result = await Service.GetCategories();

            await ControlServiceResult(result);

            if (result.Success)
            {
                // False for both a null and an empty result.
                IsCategoryExists = result.Data != null && result.Data.Any();

                // Cleared first so repeated loads do not duplicate categories.
                CategoryList.Clear();
                if (result.Data != null)
                    CategoryList.AddRange(result.Data);
            }
        }
    }
}
