/*
 * Backs a modal filter screen shared by the incoming and outgoing shipment lists. The
 * isOutgoingShipment flag picks the page title and the service the status list comes from. The
 * ShipmentFilterDto passed in is edited in place: the status and person setters and the date
 * callbacks write into it as the user changes them. The constructor builds the date properties,
 * attaches rules, creates the commands and starts Init, which loads the statuses and then copies
 * the filter into the bound fields. Applying validates the dates, reports the filter and closes;
 * resetting clears everything first.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.IncomingShipment.Models;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using IOutgoingShipmentService = ZalleVia.Modules.OutgoingShipment.IOutgoingShipmentService;

namespace ZalleVia.Modules.IncomingShipment
{
    public class ShipmentFilterViewModel : BaseViewModel
    {
        /// <summary>
        /// Called with the Filter object when the user applies or resets; the close command does
        /// not call it.
        /// </summary>
        private readonly Action<object> OnFiltered;
        private ShipmentFilterDto Filter { get; set; }
        private List<KeyValueDto> _shipmentStatuses;
        private KeyValueDto _selectedStatus;
        private PersonListDto _selectedPerson;
        private readonly IIncomingShipmentService Service;
        private bool IsOutgoingShipment { get; set; }
        private readonly IOutgoingShipmentService OutgoingShipmentService;
        private string _pageTitle;

        public ValidatableProperty<DateTime?> StartDate { get; set; }
        public ValidatableProperty<DateTime?> EndDate { get; set; }
        public List<KeyValueDto> ShipmentStatuses
        {
            get => _shipmentStatuses;
            set
            {
                _shipmentStatuses = value;
                OnPropertyChanged(nameof(ShipmentStatuses));
            }
        }
        public KeyValueDto SelectedStatus
        {
            get => _selectedStatus;
            set
            {
                _selectedStatus = value;
                Filter.Status = _selectedStatus;
                OnPropertyChanged(nameof(SelectedStatus));
            }
        }
        public PersonListDto SelectedPerson
        {
            get => _selectedPerson;
            set
            {
                _selectedPerson = value;
                Filter.Person = _selectedPerson;
                OnPropertyChanged(nameof(SelectedPerson));
            }
        }
        public string PageTitle
        {
            get => _pageTitle;
            set
            {
                _pageTitle = value;
                OnPropertyChanged(nameof(PageTitle));
            }
        }
        public ICommand CloseCommand { get; set; }
        public ICommand ResetFilterCommand { get; set; }
        public ICommand SearchPersonCommand { get; set; }
        public ICommand FilterCommand { get; set; }

        /// <summary>
        /// StartDate and EndDate must exist before AddValidations, which reads StartDate.Value and
        /// sets their callbacks. Filter must be assigned before any setter writes into it.
        /// </summary>
        public ShipmentFilterViewModel(Page currentPage, ShipmentFilterDto filter, Action<object> onFiltered, bool isOutgoingShipment, IIncomingShipmentService service, IOutgoingShipmentService outgoingShipmentService) : base(currentPage)
        {
            Service = service;
            OutgoingShipmentService = outgoingShipmentService;
            Filter = filter;
            OnFiltered = onFiltered;
            IsOutgoingShipment = isOutgoingShipment;

            PageTitle = IsOutgoingShipment ? AppResources.OutgoingShipmentsPage_GidenGonderiler : AppResources.ShipmentFilterPage_GelenGonderiler;

            StartDate = new ValidatableProperty<DateTime?>();
            EndDate = new ValidatableProperty<DateTime?>();

            AddValidations();
            InitCommands();
            Init();
        }

        /// <summary>
        /// Runs as async void from the constructor, so the constructor returns before the statuses
        /// arrive. FillInternalValues waits for the load, so SelectedStatus is set after
        /// ShipmentStatuses is filled.
        /// </summary>
        public async void Init()
        {
            if (!IsOutgoingShipment)
                await LoadData(true, true, GetShipmentStatus);
            else
                await LoadData(true, true, GetOutgoingShipmentStatus);

            FillInternalValues();
        }

        public override void InitCommands()
        {
            CloseCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PopModalAsync();
            });

            // Clears the fields and Filter, then still invokes the callback, so the caller
            // receives the emptied filter.
            ResetFilterCommand = new CustomCommand(async (e) =>
            {
                ClearFilters();
                OnFiltered?.Invoke(Filter);
                await NavigationManager.PopModalAsync();
            });

            // If the date check fails, the command returns early and leaves the modal open.
            FilterCommand = new CustomCommand(async () =>
            {
                if (!ValidateFields())
                    return;

                OnFiltered?.Invoke(Filter);
                await NavigationManager.PopModalAsync();
            });

            SearchPersonCommand = new CustomCommand(async () =>
            {
                // The person picker reports back through OnPersonSelect.
                await NavigationManager.PushModalAsync(new SearchUser(OnPersonSelect, false, false, false, false, false, true, null), false);
            });

            base.InitCommands();
        }

        /// <summary>
        /// Any result that is not a PersonListDto, including null, is ignored, and the current
        /// person is kept.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            if (e is PersonListDto person)
            {
                SelectedPerson = person;
            }
        }

        private void AddValidations()
        {
            // This single rule object is shared with the StartDate callback, so its CompareValue
            // follows the start date. At construction StartDate.Value is still unset, so the
            // compare value stays null until StartDate changes.
            var dateTimeCompareRule = new DateTimeCompareRule<DateTime?>()
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = StartDate.Value
            };

            StartDate.ValueChangedCallBack = (e) =>
            {
                dateTimeCompareRule.CompareValue = e;
                Filter.StartDate = e;
            };

            EndDate.ValueChangedCallBack = (e) =>
            {
                Filter.EndDate = e;
            };
            
            // Only EndDate is given a rule; StartDate has none attached here.
            EndDate.Validations.Add(dateTimeCompareRule);
        }

        private bool ValidateFields()
        {
            StartDate.Validate();
            EndDate.Validate();

            return StartDate.IsValid && EndDate.IsValid;
        }

        /// <summary>
        /// The SelectedPerson and SelectedStatus setters already write null into Filter;
        /// Filter.Clear also resets the dates and IsFiltered.
        /// </summary>
        private void ClearFilters()
        {
            SelectedPerson = null;
            SelectedStatus = null;
            StartDate.Value = null;
            EndDate.Value = null;
            Filter.Clear();
        }

        /// <summary>
        /// Restores the previously applied criteria into the bound fields, so reopening the screen
        /// shows them.
        /// </summary>
        private void FillInternalValues()
        {
            SelectedPerson = Filter?.Person;
            SelectedStatus = Filter?.Status;
            StartDate.Value = Filter?.StartDate;
            EndDate.Value = Filter?.EndDate;
        }

        /// <summary>
        /// ControlServiceResult gets every result first. On failure, ShipmentStatuses keeps its
        /// earlier value.
        /// </summary>
        public async Task GetShipmentStatus()
        {
            var result = await Service.GetIncomingShipmentStatuses();
            await ControlServiceResult(result);

            if (result.Success)
            {
                ShipmentStatuses = result.Data;
            }
        }

        /// <summary>
        /// Same flow as GetShipmentStatus, but against the outgoing shipment service.
        /// </summary>
        public async Task GetOutgoingShipmentStatus()
        {
            var result = await OutgoingShipmentService.GetOutgoingShipmentStatuses();
            await ControlServiceResult(result);

            if (result.Success)
            {
                ShipmentStatuses = result.Data;
            }
        }
    }
}
