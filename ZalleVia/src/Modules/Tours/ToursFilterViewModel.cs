/*
 * Edits a tour filter object supplied by the caller from inside a modal page. The constructor
 * wires the date validation and commands, then starts an asynchronous load of tour statuses. Once
 * the statuses are loaded, the filter's current values are copied into the bindable properties.
 * Each selection setter and each date callback writes straight into the shared filter. Changes
 * therefore reach the caller's object as soon as they are made. The filter and reset commands then
 * pass that same object to the callback and close the modal.
 */
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Tours
{
    public class ToursFilterViewModel : BaseViewModel
    {
        /// <summary>
        /// Receives the Filter object after a reset or a successful filter. It is invoked with
        /// null-conditional calls, so passing null just skips the notification.
        /// </summary>
        private readonly Action<object> OnFiltered;
        #region Private Variable Decleration
        private List<KeyValueDto> _tourStatuses;
        private KeyValueDto _selectedStatus;
        private TourRoutes.Models.ControlPointDto _selectedControlPoint;
        private Personnel.PersonnelDto _selectedPersonnel;
        #endregion
        private readonly IToursService Service;
        /// <summary>
        /// StartDate and EndDate must exist before AddValidations attaches callbacks to them. Init
        /// is async void and is not awaited, so the constructor returns before the statuses finish
        /// loading.
        /// </summary>
        public ToursFilterViewModel(Page currentPage, TourFilterDto filter, Action<object> onFiltered, IToursService service) : base(currentPage)
        {
            Service = service;
            Filter = filter;
            OnFiltered = onFiltered;
            StartDate = new Core.Validation.ValidatableProperty<DateTime?>();
            EndDate = new Core.Validation.ValidatableProperty<DateTime?>();
            AddValidations();
            InitCommands();
            Init();
        }

        #region Public Property
        /// <summary>
        /// This is the caller's instance, not a copy. Every setter below mutates it directly.
        /// </summary>
        TourFilterDto Filter { get; set; }
        public Core.Validation.ValidatableProperty<DateTime?> StartDate { get; set; }
        public Core.Validation.ValidatableProperty<DateTime?> EndDate { get; set; }

        public List<KeyValueDto> TourStatuses { get { return _tourStatuses; } set { _tourStatuses = value; OnPropertyChanged(nameof(TourStatuses)); } }
        public KeyValueDto SelectedStatus { get { return _selectedStatus; }
            set { _selectedStatus = value; Filter.Status = _selectedStatus; OnPropertyChanged(nameof(SelectedStatus)); }
        }
        public TourRoutes.Models.ControlPointDto SelectedControlPoint { get { return _selectedControlPoint; } 
            set { _selectedControlPoint = value; Filter.ControlPoint = _selectedControlPoint;  OnPropertyChanged(nameof(SelectedControlPoint)); }
        }
        public Personnel.PersonnelDto SelectedPersonnel
        {
            get { return _selectedPersonnel; }
            set { _selectedPersonnel = value; Filter.Personnel = _selectedPersonnel; OnPropertyChanged(nameof(SelectedPersonnel)); }
        }

        #endregion

        #region Commands
        public ICommand CloseCommand { get; set; }
        public ICommand ResetFilterCommand { get; set; }
        public ICommand SearchTourRouteCommand { get; set; }
        public ICommand SearchPersonnelCommand { get; set; }
        public ICommand FilterCommand { get; set; }
        /// <summary>
        /// FillInternalValues runs only after LoadData completes. The selected status is therefore
        /// assigned after TourStatuses has been filled.
        /// </summary>
        public async void Init()
        {
            await LoadData(usePartialLoading: true, usePageLoading: true, GetTourStatus);
            FillInternalValues();
        }
        public override void InitCommands()
        {
            CloseCommand = new Core.Base.CustomCommand(async () =>
            {
                await NavigationManager.PopModalAsync();
            });

            // Clears both the properties and the filter, reports the emptied filter to the caller
            // and closes the modal.
            ResetFilterCommand = new Core.Base.CustomCommand(async (e) =>
            {
                ClearFilters();
                OnFiltered?.Invoke(Filter);
                await NavigationManager.PopModalAsync();
            });

            FilterCommand = new Core.Base.CustomCommand(async () =>
            {
                // If either date fails validation, the modal stays open and the caller is not
                // notified.
                if (!ValidateFields())
                    return;

                OnFiltered?.Invoke(Filter);
                await NavigationManager.PopModalAsync();
            });
            SearchTourRouteCommand = new Core.Base.CustomCommand(async () =>
            {
                // The search modal's result is accepted only when it is a ControlPointDto. Any
                // other object leaves the current selection unchanged.
                await NavigationManager.PushModalAsync(new SearchTourRoute((e) =>
                {
                    if (e is TourRoutes.Models.ControlPointDto controlPoint)
                    {
                        SelectedControlPoint = controlPoint;
                    }
                }), true);
            });
            SearchPersonnelCommand = new Core.Base.CustomCommand(async () =>
            {
                // The chosen personnel comes back through OnPersonnelSelect.
                await NavigationManager.NavigateToPersonnel(OnPersonnelSelect, isFromTourPage: true);
            });
            base.InitCommands();
        }

        public void OnPersonnelSelect(object e)
        {
            if(e is Personnel.PersonnelDto personnel)
            {
                SelectedPersonnel = personnel;
            }
        }
        #endregion

        #region Private Methods

        private void AddValidations()
        {
            // The rule is attached only to EndDate. Its CompareValue is refreshed from StartDate's
            // callback, so EndDate is always checked against the latest start date.
            var startDateCompareRule = new DateTimeCompareRule<DateTime?>()
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = StartDate.Value
            };

            // Keeps the rule's comparison value and Filter.StartDate in step with the start date
            // whenever it changes.
            StartDate.ValueChangedCallBack = new Action<DateTime?>((e) => 
            {
                startDateCompareRule.CompareValue = e; 
                Filter.StartDate = e;
            });

            EndDate.ValueChangedCallBack = new Action<DateTime?>((e) =>
            {
                Filter.EndDate = e;
            });

            EndDate.Validations.Add(startDateCompareRule);
        }

        private bool ValidateFields()
        {
            // Both dates are validated before the result is combined, so each one updates its own
            // state even if the other one fails.
            StartDate.Validate();
            EndDate.Validate();
            return StartDate.IsValid && EndDate.IsValid;
        }

        private void ClearFilters()
        {
            // These assignments go through the setters, which also null the matching fields on
            // Filter before Filter.Clear runs.
            SelectedPersonnel = null;
            SelectedControlPoint = null;
            SelectedStatus = null;
            StartDate.Value = null;
            EndDate.Value = null;
            Filter.Clear();
        }

        private void FillInternalValues()
        {
            // Copies any values the filter already holds back into the properties, so a reopened
            // modal shows the earlier choices.
            SelectedPersonnel = Filter?.Personnel;
            SelectedControlPoint = Filter?.ControlPoint;
            SelectedStatus = Filter?.Status;
            StartDate.Value = Filter?.StartDate;
            EndDate.Value = Filter?.EndDate;
        }
        #endregion

        #region Calls

        public async Task GetTourStatus()
        {
            ServiceResult<List<KeyValueDto>> result = await Service.GetTourStatuses();
            await ControlServiceResult(result);
            // On failure TourStatuses keeps its previous value, which is null before the first
            // successful load.
            if (result.Success)
            {
                TourStatuses = result.Data;
            }
        }

        #endregion
    }
}
