/*
 * Drives the form that creates or edits an incoming shipment. The constructor chosen decides the
 * mode: the one taking an id sets IsUpdate and a stub IncomingShipment holding only that id, and
 * Init then loads the record and the lookup lists, or it builds a fresh record with a new GUID and
 * the current dates. Picker setters copy each choice into IncomingShipment's Internal fields, so
 * IncomingShipment must exist before any selection is set. SaveCommand prepares and validates the
 * record, then creates or updates it. Service calls run through LoadData, and a successful save or
 * delete returns to IncomingShipmentsPage and shows a popup.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Debit;
using ZalleVia.Modules.IncomingShipment.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Ticket;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.IncomingShipment
{
    public class NewIncomingShipmentViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only by the id-taking constructor; Init uses it to pick loading over creating, and
        /// SaveCommand uses it to pick update over create.
        /// </summary>
        public bool IsUpdate { get; set; }

        string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        string _currency;
        public string Currency
        {
            get { return _currency; }
            set { SetProperty(ref _currency, value); }
        }

        bool _hasDelivered;
        public bool HasDelivered
        {
            get { return _hasDelivered; }
            set { SetProperty(ref _hasDelivered, value); }
        }

        List<KeyValueDto> _shipmentTypes;
        public List<KeyValueDto> ShipmentTypes
        {
            get { return _shipmentTypes; }
            set { SetProperty(ref _shipmentTypes, value); }
        }

        List<ShipmentCompanyDto> _shipmentCompanies;
        public List<ShipmentCompanyDto> ShipmentCompanies
        {
            get { return _shipmentCompanies; }
            set { SetProperty(ref _shipmentCompanies, value); }
        }

        List<KeyValueDto> _shipmentStatuses;
        public List<KeyValueDto> ShipmentStatuses
        {
            get { return _shipmentStatuses; }
            set { SetProperty(ref _shipmentStatuses, value); }
        }

        KeyValueDto _selectedShipmentType;
        public KeyValueDto SelectedShipmentType
        {
            get { return _selectedShipmentType; }
            set
            {
                SetProperty(ref _selectedShipmentType, value);
                // A null selection leaves InternalTypeId at its last value; a non-null one needs
                // IncomingShipment to exist, because it is written straight away.
                if (value != null)
                {
                    IncomingShipment.InternalTypeId.Value = value.Id;
                }
            }
        }

        ShipmentCompanyDto _selectedShipmentCompany;
        public ShipmentCompanyDto SelectedShipmentCompany
        {
            get { return _selectedShipmentCompany; }
            set
            {
                SetProperty(ref _selectedShipmentCompany, value);
                if (value != null)
                {
                    // The company picker stores the company's ExternalId, while the type and
                    // status pickers store an Id.
                    IncomingShipment.InternalCompanyId.Value = value.ExternalId;
                }
            }
        }

        KeyValueDto _selectedShipmentStatus;
        public KeyValueDto SelectedShipmentStatus
        {
            get { return _selectedShipmentStatus; }
            set
            {
                SetProperty(ref _selectedShipmentStatus, value);
                if (value != null)
                {
                    // InternalStatusId is written first because the HasDelivered test on the next
                    // line reads it back.
                    IncomingShipment.InternalStatusId.Value = value.Id;
                    // Only the delivered status sets HasDelivered.
                    HasDelivered = IncomingShipment.InternalStatusId.Value == (int)ShipmentStatus.Delivered;
                }
            }
        }

        IncomingShipmentDetailDto _incomingShipment;
        public IncomingShipmentDetailDto IncomingShipment
        {
            get { return _incomingShipment; }
            set { SetProperty(ref _incomingShipment, value); }
        }

        PersonListDto _selectedReceiver;
        public PersonListDto SelectedReceiver
        {
            get { return _selectedReceiver; }
            // Both value and IncomingShipment are dereferenced here, so this setter expects a
            // non-null person and an existing record.
            set
            {
                SetProperty(ref _selectedReceiver, value);
                IncomingShipment.ReceiverExternalId = _selectedReceiver.ExternalId;
                IncomingShipment.InternalReceiverExternalId.Value = _selectedReceiver.ExternalId;
                // The apartment belongs to the previous receiver, so it is cleared;
                // OnReceiverSelect then reloads Apartments for the new receiver.
                SelectedApartment = null;
            }
        }

        ObservableRangeCollection<KeyValueDto> _apartments;
        public ObservableRangeCollection<KeyValueDto> Apartments
        {
            get { return _apartments; }
            set { SetProperty(ref _apartments, value); }
        }

        KeyValueDto _selectedApartment;
        public KeyValueDto SelectedApartment
        {
            get { return _selectedApartment; }
            set { SetProperty(ref _selectedApartment, value); }
        }

        bool _hasApartment;
        /// <summary>
        /// Set by GetApartments to whether the receiver's apartment list has any entries.
        /// </summary>
        public bool HasApartment
        {
            get { return _hasApartment; }
            set { SetProperty(ref _hasApartment, value); }
        }

        PersonListDto _selectedRecipient;
        public PersonListDto SelectedRecipient
        {
            get { return _selectedRecipient; }
            // Unlike the receiver setter, this one also copies FullName into RecipientName on the
            // record; value must be non-null.
            set
            {
                SetProperty(ref _selectedRecipient, value);
                IncomingShipment.RecipientExternalId = _selectedRecipient.ExternalId;
                IncomingShipment.InternalRecipientId.Value = _selectedRecipient.ExternalId;
                IncomingShipment.RecipientName = _selectedRecipient.FullName;
            }
        }

        public ICommand SaveCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand ShowDeleteCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        public ICommand SearchReceiverCommand { get; set; }
        public ICommand SearchRecipientCommand { get; set; }

        readonly IIncomingShipmentService Service;
        readonly IDebitService DebitService;
        readonly ITicketService TicketService;

        /// <summary>
        /// Create mode: IsUpdate stays false, so Init builds a new record.
        /// </summary>
        public NewIncomingShipmentViewModel(Page currentPage, IIncomingShipmentService service, IDebitService debitService, ITicketService ticketService) : base(currentPage)
        {
            this.Service = service;
            this.DebitService = debitService;
            this.TicketService = ticketService;
            Init();
        }

        /// <summary>
        /// Edit mode: the stub record carries only the id that GetIncomingShipment uses to fetch
        /// the full record.
        /// </summary>
        public NewIncomingShipmentViewModel(Page currentPage, IIncomingShipmentService service, IDebitService debitService, ITicketService ticketService, string incomingShipmentId) : base(currentPage)
        {
            this.Service = service;
            this.DebitService = debitService;
            this.TicketService = ticketService;
            this.IsUpdate = true;
            this.IncomingShipment = new IncomingShipmentDetailDto
            {
                ExternalId = incomingShipmentId
            };
            Init();
        }



        /// <summary>
        /// async void, so the constructor returns before loading ends; InitCommands runs first so
        /// the commands exist as soon as the page binds.
        /// </summary>
        private async void Init()
        {
            InitCommands();
            this.Apartments = new ObservableRangeCollection<KeyValueDto>();
            // Edit mode also needs a non-empty id; an empty id falls through to the create branch.
            if (this.IsUpdate && !string.IsNullOrEmpty(this.IncomingShipment.ExternalId))
            {
                await LoadData(true, true, GetIncomingShipment, GetShipmentTypes, GetShipmentCompanies, GetShipmentStatuses);
                Title = AppResources.NewIncomingShipmentViewModel_GelenGonderiDetayi;
                Currency = IncomingShipment.Currency;
                // These replace the first-item default that GetShipmentTypes picks. A lookup with
                // no match yields null, which the setters accept without touching the Internal
                // ids.
                SelectedShipmentType = ShipmentTypes?.FirstOrDefault(x => x.Id == IncomingShipment?.TypeId);
                SelectedShipmentCompany = ShipmentCompanies?.FirstOrDefault(x => x.ExternalId == IncomingShipment?.CompanyExternalId);
                SelectedShipmentStatus = ShipmentStatuses?.FirstOrDefault(x => x.Id == IncomingShipment?.StatusId);
            }
            else
            {
                Title = AppResources.NewIncomingShipmentViewModel_GelenGonderiOlustur;
                // The client generates the ExternalId itself, so the create request already
                // carries the record's id.
                this.IncomingShipment = new IncomingShipmentDetailDto
                {
                    ExternalId = Guid.NewGuid().ToString(),
                    IncomingDate = DateTime.Now,
                    DeliveryDate = DateTime.Now
                };
                // Only create mode asks for the currency; edit mode takes Currency from the loaded
                // record.
                await LoadData(true, true, GetShipmentTypes, GetShipmentCompanies, GetShipmentStatuses, GetCurrency);
            }
        }

        public override void InitCommands()
        {
            SearchReceiverCommand = new CustomCommand(async () =>
            {
                // SearchUser calls OnReceiverSelect with the chosen item once the user picks
                // someone.
                var popup = new SearchUser(OnReceiverSelect);
                await NavigationManager.PushModalAsync(popup);
            });

            SearchRecipientCommand = new CustomCommand(async () =>
            {
                var popup = new SearchUser(OnRecipientSelect);
                await NavigationManager.PushModalAsync(popup);
            });

            SaveCommand = new CustomCommand(async () =>
            {
                // FillPostValues runs before IsValid so validation sees the prepared values; an
                // invalid record returns here without calling the service.
                IncomingShipment.FillPostValues();

                if (!IncomingShipment.IsValid())
                {
                    return;
                }
                if (IsUpdate)
                {
                    await LoadData(true, true, UpdateIncomingShipment);
                }
                else
                {
                    await LoadData(true, true, SaveIncomingShipment);
                }
            });

            DeleteCommand = new CustomCommand(async () =>
            {
                // DeleteIncomingShipment closes the confirmation popup itself before calling the
                // service.
                await LoadData(true, true, DeleteIncomingShipment);
            });

            CancelCommand = new CustomCommand(async () =>
            {
                // Serves both as the form's cancel button and as the cancel action of the delete
                // confirmation.
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            ShowDeleteCommand = new CustomCommand(async () =>
               {
                   // The confirmation popup wires CancelCommand and DeleteCommand as its two
                   // actions, so deleting always passes through this prompt first.
                   await ShowActionPopup(AppResources.NewIncomingShipmentViewModel_GelenGonderiyiSilmekIstediginize, AppResources.ImageGallery_Vazgec, AppResources.NewTourRouteViewModel_Sil, "RemoveControlPointPopupIcon.svg", CancelCommand, DeleteCommand, "", "", false, false);
               });

            base.InitCommands();
        }

        /// <summary>
        /// Items that are not a PersonListDto are ignored. Setting SelectedReceiver clears the
        /// apartment before GetApartments reloads the list for this person.
        /// </summary>
        public async void OnReceiverSelect(object e)
        {
            if (e is PersonListDto person)
            {
                SelectedReceiver = person;
                await LoadData(true, false, GetApartments);
            }
        }

        public void OnRecipientSelect(object e)
        {
            if (e is PersonListDto person)
            {
                SelectedRecipient = person;
            }
        }

        /// <summary>
        /// Replaces the stub with the server record, then rebuilds the receiver and recipient from
        /// the stored ids and names so their setters write them back into the Internal fields.
        /// </summary>
        public async Task GetIncomingShipment()
        {
            var result = await Service.GetIncomingShipment(this.IncomingShipment.ExternalId);

            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                this.IncomingShipment = result.Data;
                // FillInternalValues runs before the selections below, because the setters write
                // into the Internal fields it prepares.
                this.IncomingShipment.FillInternalValues();
                SelectedReceiver = new PersonListDto
                {
                    ExternalId = IncomingShipment.ReceiverExternalId,
                    FullName = IncomingShipment.ReceiverName
                };

                SelectedRecipient = new PersonListDto
                {
                    ExternalId = IncomingShipment.RecipientExternalId,
                    FullName = IncomingShipment.RecipientName
                };

                // Not awaited, since OnReceiverSelect is async void; it sets the receiver again
                // and loads apartments, and GetApartments preselects the stored
                // ReceiverApartmentExternalId.
                OnReceiverSelect(SelectedReceiver);
            }
        }

        public async Task GetShipmentTypes()
        {
            var result = await Service.GetShipmentTypes();
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                ShipmentTypes = result.Data;
                // Defaults to the first type so a new shipment has a type even if the picker is
                // never touched; an empty list gives null.
                SelectedShipmentType = ShipmentTypes.FirstOrDefault();
            }
        }

        public async Task GetShipmentCompanies()
        {
            var result = await Service.GetShipmentCompanies();
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                ShipmentCompanies = result.Data;
            }
        }

        public async Task GetShipmentStatuses()
        {
            var result = await Service.GetIncomingShipmentStatuses();
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                ShipmentStatuses = result.Data;
            }
        }

        /// <summary>
        /// Runs without ControlServiceResult and checks the result for null, unlike the other
        /// loaders.
        /// </summary>
        public async Task GetApartments()
        {
            if (SelectedReceiver == null)
            {
                return;
            }

            // The list is cleared before the request, so a failed call leaves it empty rather than
            // showing the previous receiver's apartments.
            this.Apartments.Clear();

            var result = await TicketService.GetApartments(SelectedReceiver.ExternalId);

            if (result != null && result.Success)
            {
                this.Apartments.AddRange(result.Data);
            }

            // False both when the receiver has no apartments and when the request fails.
            HasApartment = Apartments.Any();

            // Preselects the apartment stored on the record; when none matches, SelectedApartment
            // becomes null.
            SelectedApartment = Apartments.FirstOrDefault(x => x.ExternalId == IncomingShipment.ReceiverApartmentExternalId);
        }

        public async Task SaveIncomingShipment()
        {
            // The apartment lives only in SelectedApartment, so it is copied onto the record just
            // before sending; with no selection the field is set to null.
            IncomingShipment.ReceiverApartmentExternalId = SelectedApartment?.ExternalId;
			var result = await Service.CreateIncomingShipment(this.IncomingShipment);

            if (result.Success)
            {
                // On success the stack is reset to the shipments list before the confirmation
                // popup shows.
                await NavigationManager.PopToRootAndPushAsync(new IncomingShipmentsPage());
                await ShowInformationPopup("SuccessControlPointPopupIcon.svg", AppResources.NewOutgoingShipmentViewModel_GonderiOlusturuldu, null, null, "");
            }
            else if (!result.Success && !string.IsNullOrEmpty(result.Message))
            {
                await ShowInformationPopup("InformationIcon.svg", result.Message, null, null, "");
            }
        }

        /// <summary>
        /// Mirrors SaveIncomingShipment, but on failure it shows result.Message even when that
        /// message is empty.
        /// </summary>
        public async Task UpdateIncomingShipment()
        {
            IncomingShipment.ReceiverApartmentExternalId = SelectedApartment?.ExternalId;
            var result = await Service.UpdateIncomingShipment(this.IncomingShipment);

            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new IncomingShipmentsPage());
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewOutgoingShipmentViewModel_GonderiBasariylaGuncellendi, null, null, "");
            }
            else
            {
                await ShowInformationPopup("InformationIcon.svg", result.Message, null, null, "");
            }
        }

        public async Task DeleteIncomingShipment()
        {
            // Closes the confirmation popup before the request, so the popup is gone whether or
            // not the delete succeeds.
            await CurrentPage.Navigation.PopAllPopupCustom();
            var result = await Service.DeleteIncomingShipment(this.IncomingShipment.ExternalId);

            await ControlServiceResult(result);

            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new IncomingShipmentsPage());
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewOutgoingShipmentViewModel_GonderiBasariylaSilindi, null, null, "");
            }
        }

        /// <summary>
        /// The currency comes from the site VAT info and is copied to both the displayed Currency
        /// and the record being created.
        /// </summary>
        public async Task GetCurrency()
        {
            var result = await DebitService.GetSiteVatInfo();
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                Currency = result.Data.Currency;
                IncomingShipment.Currency = Currency;
            }
        }
    }
}
