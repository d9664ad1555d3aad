/*
 * A view model for a paged task list that loads tasks from ITaskService, filtered by a date range,
 * a status and a search text, and shows a filter popup bound to itself. The constructor subscribes
 * to a refresh event, builds the commands and starts Init, which loads the first page and the
 * status list before attaching the date validation. Search, apply, reset and refresh each reset
 * pagination and reload through LoadListItems. The IsSearchRunning and IsFilterRunning flags make
 * that reload replace the list instead of appending to it, and IsFiltered decides whether
 * cancelling the popup discards its edits.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Tasks.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tasks
{
    public class TaskListViewModel : BaseViewModel, IListPagination
    {
        /// <summary>
        /// Created on first show and then reused, so the popup keeps its field values between
        /// openings. Reset, and cancel without an applied filter, replace it with a new instance.
        /// </summary>
        private TaskFilterPopup FilterPopup = null;

        private ObservableRangeCollection<TaskDto> _tasks;

        private ObservableRangeCollection<KeyValueDto> _stasuses;
        private KeyValueDto _selectedStatus;
        /// <summary>
        /// Set by ApplyFilterCommand and cleared by ResetFilterCommand. CancelPopupCommand reads it
        /// to decide whether to clear the popup's values.
        /// </summary>
        private bool IsFiltered { get; set; }
        /// <summary>
        /// While true, LoadListItems clears Tasks before adding the loaded page instead of
        /// appending it.
        /// </summary>
        private bool IsFilterRunning { get; set; }
        /// <summary>
        /// Holds the last text given to SearchCommand and is sent with every later load, including
        /// filter and refresh loads.
        /// </summary>
        private string SearchText { get; set; }
        private readonly ITaskService Service;

        public ValidatableProperty<DateTime?> StartDate { get; set; }
        public ValidatableProperty<DateTime?> EndDate { get; set; }

        public ObservableRangeCollection<TaskDto> Tasks
        {
            get { return _tasks; }
            set
            {
                _tasks = value;
                OnPropertyChanged(nameof(Tasks));
            }
        }

        public ObservableRangeCollection<KeyValueDto> Statuses
        {
            get { return _stasuses; }
            set
            {
                _stasuses = value;
                OnPropertyChanged(nameof(Statuses));
            }
        }

        public KeyValueDto SelectedStatus
        {
            get { return _selectedStatus; }
            set
            {
                _selectedStatus = value;
                OnPropertyChanged(nameof(SelectedStatus));
            }
        }

        #region Commands

        public ICommand SearchCommand { get; set; }
        public ICommand DetailCommand { get; set; }
        public ICommand NewTaskCommand { get; set; }
        public ICommand ShowFilterPopupCommand { get; set; }
        public ICommand ResetFilterCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand ApplyFilterCommand { get; set; }
        #endregion

        public TaskListViewModel(Page currentPage, ITaskService service) : base(currentPage)
        {
            Service = service;
            Tasks = new ObservableRangeCollection<TaskDto>();

            StartDate = new ValidatableProperty<DateTime?>(false, false);
            EndDate = new ValidatableProperty<DateTime?>(false, false);

            // Marks the reload as a filter run so the first page replaces the current list rather
            // than being added to it.
            Event.Subscribe("TaskListRefresh", async () =>
            {
                IsFilterRunning = true;
                ResetPagination();
                await LoadData(true, true, LoadListItems);
                IsFilterRunning = false;
            });


            InitCommands();
            Init();
        }

        /// <summary>
        /// The constructor can't await this work. The compare rule is attached only after LoadData
        /// returns for the initial tasks and statuses.
        /// </summary>
        private async void Init()
        {
            await LoadData(false, true, LoadListItems, GetStatus);

            AddValidations();

        }

        public override void InitCommands()
        {
            base.InitCommands();
            // Only a string parameter starts a search. The text is stored before pagination is
            // reset, so the first-page load already uses it.
            SearchCommand = new CustomCommand(async e => 
            {
                if (e is string text)
                {
                    StartSearch();
                    SearchText = text;
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });

            DetailCommand = new CustomCommand(async e => {

                if (e is TaskDto task)
                {
                    await NavigationManager.NavigateTo(new TaskPage(task.ExternalId), true);
                }
            });

            NewTaskCommand = new CustomCommand(async e =>
            {
                await NavigationManager.NavigateTo(new TaskPage(), true);
            });

            ShowFilterPopupCommand = new CustomCommand(async e => {

                if (FilterPopup == null)
                {
                    FilterPopup = new TaskFilterPopup() { BindingContext = this };
                }

                // Closes any open popups first so the filter popup is not stacked on another one.
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(FilterPopup);

            });

            // A true bool parameter also closes open popups. Any other parameter only clears the
            // filter values and reloads. A new popup is created after the reload, so the next show
            // starts from empty fields.
            ResetFilterCommand = new CustomCommand(async e => 
            {
                if (e is bool resetFilter && resetFilter)
                    await CurrentPage.Navigation.PopAllPopupCustom();

                IsFilterRunning = true;
                IsFiltered = false;

                StartDate.Value = null;
                EndDate.Value = null;
                SelectedStatus = null;

                ResetPagination();
                await LoadData(false, false, LoadListItems);
                FilterPopup = new TaskFilterPopup() { BindingContext = this };
                IsFilterRunning = false;
            });

            // With no filter applied, the values edited in the popup are thrown away. With a
            // filter applied, the fields keep their current values.
            CancelPopupCommand = new CustomCommand(async () => 
            {
                if (!IsFiltered)
                {
                    StartDate.Value = null;
                    EndDate.Value = null;
                    SelectedStatus = null;

                    FilterPopup = new TaskFilterPopup() { BindingContext = this };
                }

                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            ApplyFilterCommand = new CustomCommand(async () => 
            {
                // If validation fails nothing is loaded and the popup stays open, so its messages
                // can be seen.
                if (ValidateFields())
                {
                    IsFilterRunning = true;
                    IsFiltered = true;
                    ResetPagination();
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await LoadData(false, false, LoadListItems);
                    IsFilterRunning = false;
                }
            });

            
        }

        private void AddValidations()
        {
            // The rule checks EndDate against StartDate. CompareValue starts as the current start
            // value and is then updated through the callback on each StartDate change, so the
            // check uses the newest start.
            DateTimeCompareRule<DateTime?> compareRule = new DateTimeCompareRule<DateTime?>
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = StartDate.Value 
            };

            StartDate.ValueChangedCallBack = (e) =>
            {
                compareRule.CompareValue = e;
            };

            EndDate.Validations.Add(compareRule);
        }

        public bool ValidateFields()
        {
            // Both properties are validated before the result is combined, so each one gets its
            // own messages even when the first is invalid.
            StartDate.Validate();
            EndDate.Validate();

            return StartDate.IsValid && EndDate.IsValid;
        }

        public async Task LoadListItems()
        {
            // Sends all current filter values together with PageNumber. A null SelectedStatus
            // sends a null id.
            var result = await Service.GetTasks(StartDate.Value, EndDate.Value, SelectedStatus?.Id, SearchText, PageNumber);

            await ControlServiceResult(result);

            // A failed result or null data leaves Tasks and EndOfPage unchanged.
            if (result.Success && result.Data != null)
            {
                result.CheckIsLastPage(ref EndOfPage);

                // Outside a search or filter run, this is a next-page load, so the items are
                // appended to what is already shown.
                if (IsSearchRunning || IsFilterRunning)
                    Tasks.Clear();

                Tasks.AddRange(result.Data);
            }
        }

        public async Task GetStatus()
        {
            ServiceResult<List<KeyValueDto>> result = await Service.GetStatuses();

            await ControlServiceResult(result);

            // On failure, Statuses keeps its previous collection, which is null before the first
            // successful load.
            if (result.Success)
            {
                Statuses = new ObservableRangeCollection<KeyValueDto>(result.Data);
            }
        }

    }
}
