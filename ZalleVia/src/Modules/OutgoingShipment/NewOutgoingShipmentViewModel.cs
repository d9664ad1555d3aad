/*
 * Drives the form for creating or editing one outgoing shipment. The constructors choose create or
 * edit mode. Init then loads the lookup lists, plus the shipment itself in edit mode, through
 * LoadData. The Selected* setters copy each picker choice into the shipment's Internal*Id values.
 * Picking a sender, either from the SearchUser modal or after an existing shipment loads, reloads
 * that sender's apartments. Saving fills post values, validates, then posts or puts through
 * IOutgoingShipmentService; deleting goes through a confirmation popup, and each success returns
 * to the root and opens OutgoingShipmentsPage.
 */
using ZalleVia.Globalization;
using ZalleVia.Modules.IncomingShipment;
using ZalleVia.Modules.IncomingShipment.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using Autofac;
using ZalleVia.Core.View;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System;
using Rg.Plugins.Popup.Extensions;
using MvvmHelpers;
using ZalleVia.Core.Service;
using Xamarin.Forms;
using ZalleVia.Entities;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Helper;
using ZalleVia.Modules.Debit;
using ZalleVia.Modules.Ticket;
using ZalleVia.Modules.OutgoingShipment.Models;

namespace ZalleVia.Modules.OutgoingShipment
{
	public class NewOutgoingShipmentViewModel : BaseViewModel
	{

		#region Fields

		private bool _isUpdate;
		private string _title;
		private string _currency;
		private bool _hasDelivered;
		private List<KeyValueDto> _shipmentTypes;
		private List<ShipmentCompanyDto> _shipmentCompanies;
		private List<KeyValueDto> _shipmentStatuses;
		private KeyValueDto _selectedShipmentType;
		private ShipmentCompanyDto _selectedShipmentCompany;
		private KeyValueDto _selectedShipmentStatus;
		private OutgoingShipmentDetailDto _outgoingShipment;
		private PersonListDto _selectedSender;
		private ObservableRangeCollection<KeyValueDto> _apartments;
		private KeyValueDto _selectedApartment;
		private bool _hasApartment;
		private bool _canUpdate;

		private readonly IOutgoingShipmentService Service;
		private readonly IDebitService DebitService;
		private readonly IIncomingShipmentService IncomingShipmentService;
		private readonly ITicketService TicketService;

		#endregion

		#region Properties

		/// <summary>
		/// True only when the constructor that takes an id ran; it picks the edit branch in Init
		/// and an update instead of a create in SaveCommand.
		/// </summary>
		public bool IsUpdate
		{
			get => _isUpdate;
			set => SetProperty(ref _isUpdate, value);
		}

		public string Title
		{
			get => _title;
			set => SetProperty(ref _title, value);
		}

		public string Currency
		{
			get => _currency;
			set => SetProperty(ref _currency, value);
		}

		public bool HasDelivered
		{
			get => _hasDelivered;
			set => SetProperty(ref _hasDelivered, value);
		}

		public List<KeyValueDto> ShipmentTypes
		{
			get => _shipmentTypes;
			set => SetProperty(ref _shipmentTypes, value);
		}

		public List<ShipmentCompanyDto> ShipmentCompanies
		{
			get => _shipmentCompanies;
			set => SetProperty(ref _shipmentCompanies, value);
		}

		public List<KeyValueDto> ShipmentStatuses
		{
			get => _shipmentStatuses;
			set => SetProperty(ref _shipmentStatuses, value);
		}

		public KeyValueDto SelectedShipmentType
		{
			get => _selectedShipmentType;
			set
			{
				SetProperty(ref _selectedShipmentType, value);

				// Update property only when a valid value is selected
				// Otherwise value is changed to null as it is unbound
				if (value != null)
				{
					OutgoingShipment.InternalTypeId.Value = value.Id;
				}
			}
		}

		public ShipmentCompanyDto SelectedShipmentCompany
		{
			get => _selectedShipmentCompany;
			set
			{
				SetProperty(ref _selectedShipmentCompany, value);

				if (value != null)
				{
					// Stores the company's ExternalId rather than an Id, matching how Init finds
					// the company by CompanyExternalId.
					OutgoingShipment.InternalCompanyId.Value = value.ExternalId;
				}
			}
		}

		public KeyValueDto SelectedShipmentStatus
		{
			get => _selectedShipmentStatus;
			set
			{
				SetProperty(ref _selectedShipmentStatus, value);

				if (value != null)
				{
					OutgoingShipment.InternalStatusId.Value = value.Id;
					// Clearing the status to null leaves HasDelivered at its last value, since it
					// is recomputed only inside this branch.
					HasDelivered = OutgoingShipment.InternalStatusId.Value == 2; // Delivered
				}
			}
		}

		public OutgoingShipmentDetailDto OutgoingShipment
		{
			get => _outgoingShipment;
			set => SetProperty(ref _outgoingShipment, value);
		}

		public PersonListDto SelectedSender
		{
			get => _selectedSender;
			// Both value and OutgoingShipment are dereferenced here, so a sender can only be set
			// once a shipment exists and the value is not null.
			set
			{
				SetProperty(ref _selectedSender, value);

				// The id goes into both the posted and the internal field, and the apartment is
				// cleared so one from a previous sender is not saved; the apartment list itself is
				// reloaded by OnSenderSelect, not here.
				OutgoingShipment.SenderExternalId = _selectedSender.ExternalId;
				OutgoingShipment.InternalSenderExternalId.Value = _selectedSender.ExternalId;
				SelectedApartment = null; // Reset apartment
			}
		}

		public ObservableRangeCollection<KeyValueDto> Apartments
		{
			get => _apartments;
			set => SetProperty(ref _apartments, value);
		}

		public KeyValueDto SelectedApartment
		{
			get => _selectedApartment;
			set => SetProperty(ref _selectedApartment, value);
		}

		public bool HasApartment
		{
			get => _hasApartment;
			set => SetProperty(ref _hasApartment, value);
		}

		public bool CanUpdate
		{
			get => _canUpdate;
			set => SetProperty(ref _canUpdate, value);
		}
		#endregion

		#region Commands

		public ICommand SaveCommand { get; set; }

		public ICommand DeleteCommand { get; set; }

		public ICommand ShowDeleteCommand { get; set; }

		public ICommand CancelCommand { get; set; }

		public ICommand SearchSenderCommand { get; set; }
		#endregion

		#region Constructors

		/// <summary>
		/// Create mode: IsUpdate stays false, so Init builds a fresh shipment.
		/// </summary>
		public NewOutgoingShipmentViewModel(Page currentPage, IOutgoingShipmentService service, IDebitService debitService, IIncomingShipmentService incomingShipmentService, ITicketService ticketService) : base(currentPage)
		{
			Service = service;
			DebitService = debitService;
			IncomingShipmentService = incomingShipmentService;
			TicketService = ticketService;

			Init();
		}

		/// <summary>
		/// Edit mode: seeds OutgoingShipment with only its id so GetOutgoingShipment can fetch the
		/// rest; an empty id still falls into the create branch of Init.
		/// </summary>
		public NewOutgoingShipmentViewModel(Page currentPage, IOutgoingShipmentService service, IDebitService debitService, IIncomingShipmentService incomingShipmentService, ITicketService ticketService, string incomingShipmentId) : base(currentPage)
		{
			Service = service;
			DebitService = debitService;
			IncomingShipmentService = incomingShipmentService;
			TicketService = ticketService;

			IsUpdate = true;

			OutgoingShipment = new OutgoingShipmentDetailDto
			{
				ExternalId = incomingShipmentId,
			};

			Init();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called from the constructors as async void, so construction finishes before any data
		/// arrives and the properties fill in as each load completes.
		/// </summary>
		private async void Init()
		{
			InitCommands();

			Apartments = new ObservableRangeCollection<KeyValueDto>();

			if (IsUpdate && !string.IsNullOrEmpty(OutgoingShipment.ExternalId))
			{
				// GetOutgoingShipment replaces OutgoingShipment, so the lookups below must run
				// after this await; they match TypeId, CompanyExternalId and StatusId against the
				// loaded lists, and the setters copy the matches back into the Internal*Id values.
				await LoadData(true, true, GetOutgoingShipment, GetShipmentTypes, GetShipmentCompanies, GetShipmentStatuses);

				// Editing depends on HasFullAccess, while create mode always allows it.
				CanUpdate = HasFullAccess;

				Title = AppResources.NewOutgoingShipmentViewModel_GidenGonderiDetayi;
				Currency = OutgoingShipment.Currency;
				// A missing list or an id with no match gives null, which the setters store
				// without touching the shipment.
				SelectedShipmentType = ShipmentTypes?.FirstOrDefault(x => x.Id == OutgoingShipment?.TypeId);
				SelectedShipmentCompany = ShipmentCompanies?.FirstOrDefault(x => x.ExternalId == OutgoingShipment?.CompanyExternalId);
				SelectedShipmentStatus = ShipmentStatuses?.FirstOrDefault(x => x.Id == OutgoingShipment?.StatusId);
			}
			else
			{
				CanUpdate = true;

				Title = AppResources.NewOutgoingShipmentViewModel_GidenGonderiOlustur;

				// A new shipment gets a client-generated GUID as ExternalId and the current time
				// as both dates; it must exist before GetCurrency, which writes into it.
				OutgoingShipment = new OutgoingShipmentDetailDto
				{
					ExternalId = Guid.NewGuid().ToString(),
					OutgoingDate = DateTime.Now,
					DeliveryDate = DateTime.Now
				};

				await LoadData(true, true, GetShipmentTypes, GetShipmentCompanies, GetShipmentStatuses, GetCurrency);
			}
		}

		public override void InitCommands()
		{
			SearchSenderCommand = new CustomCommand(async () =>
			{
				// The chosen person comes back through the OnSenderSelect callback.
				await NavigationManager.PushModalAsync(new SearchUser(OnSenderSelect, false, false, false, false, false, true, null), false);
			});

			SaveCommand = new CustomCommand(async () =>
			{
				// FillPostValues is called before IsValid; when IsValid returns false nothing is
				// sent.
				OutgoingShipment.FillPostValues();

				if (OutgoingShipment.IsValid())
				{
					if (IsUpdate)
					{
						await LoadData(true, true, UpdateIncomingShipment);
					}
					else
					{
						await LoadData(true, true, SaveIncomingShipment);
					}
				}
			});

			DeleteCommand = new CustomCommand(async () =>
			{
				// Wired as the confirm action of the popup opened by ShowDeleteCommand.
				await LoadData(true, true, DeleteIncomingShipment);
			});

			CancelCommand = new CustomCommand(async () =>
			{
				// Also serves as the cancel action of the delete confirmation popup.
				await CurrentPage.Navigation.PopAllPopupCustom();
			});

			ShowDeleteCommand = new CustomCommand(async () =>
			{
				await ShowActionPopup(AppResources.NewOutgoingShipmentViewModel_GidenGonderiyiSilmekIstediginize, AppResources.ImageGallery_Vazgec, AppResources.NewTourRouteViewModel_Sil,
										"RemoveControlPointPopupIcon.svg", CancelCommand, DeleteCommand);
			});

			// The base commands are set up after this class's own commands are assigned.
			base.InitCommands();
		}

		/// <summary>
		/// Callback for SearchUser and for GetOutgoingShipment; anything other than a PersonListDto
		/// is ignored. SelectedSender is set first because GetApartments returns early while it is
		/// null.
		/// </summary>
		public async void OnSenderSelect(object e)
		{
			if (e is PersonListDto person)
			{
				SelectedSender = person;

				await LoadData(true, false, GetApartments);
			}
		}

		public async Task GetOutgoingShipment()
		{
			// Uses the id seeded by the edit constructor.
			var result = await Service.GetOutgoingShipment(OutgoingShipment.ExternalId);
			await ControlServiceResult(result);

			if (result.Success && result.Data != null)
			{
				OutgoingShipment = result.Data;

				// The internal values are filled on the freshly loaded DTO before the sender
				// setter writes into it.
				OutgoingShipment.FillInternalValues();

				// Since above section did not update the picker, we do it explicitly
				SelectedSender = new PersonListDto
				{
					ExternalId = OutgoingShipment.SenderExternalId,
					FullName = OutgoingShipment.SenderName
				};
				// Not awaited, so the apartments may finish loading after GetOutgoingShipment has
				// returned.
				OnSenderSelect(SelectedSender);
			}
		}

		public async Task GetApartments()
		{
			if (SelectedSender == null)
				return;

			// Cleared before the call, so a null or failed result leaves the list empty and
			// HasApartment false.
			Apartments.Clear();

			var result = await TicketService.GetApartments(SelectedSender.ExternalId);

			if (result != null && result.Success)
			{
				Apartments.AddRange(result.Data);
			}

			HasApartment = Apartments.Any();

			// Restores the stored apartment when editing; for a new shipment, or an id not in the
			// list, this gives null.
			SelectedApartment = Apartments.FirstOrDefault(x => x.ExternalId == OutgoingShipment.SenderApartmentExternalId);
		}

		public async Task GetShipmentTypes()
		{
			var result = await IncomingShipmentService.GetShipmentTypes();
			// The list is replaced only when data comes back; otherwise the previous list stays.
			await ControlServiceResult(result);

			if (result.Success && result.Data != null)
			{
				ShipmentTypes = result.Data;
			}
		}

		public async Task GetShipmentCompanies()
		{
			var result = await IncomingShipmentService.GetShipmentCompanies();
			await ControlServiceResult(result);

			if (result.Success && result.Data != null)
			{
				ShipmentCompanies = result.Data;
			}
		}

		public async Task GetShipmentStatuses()
		{
			var result = await Service.GetOutgoingShipmentStatuses();
			await ControlServiceResult(result);

			if (result.Success && result.Data != null)
			{
				ShipmentStatuses = result.Data;
			}
		}

		public async Task SaveIncomingShipment()
		{
			// The apartment choice is copied at save time; with no selection, null is sent.
			OutgoingShipment.SenderApartmentExternalId = SelectedApartment?.ExternalId;

			var result = await Service.CreateOutgoingShipment(OutgoingShipment);

			if (result.Success)
			{
				// The page stack is reset and the list page pushed before the success popup shows.
				await NavigationManager.PopToRootAndPushAsync(new OutgoingShipmentsPage());

				await ShowInformationPopup("SuccessControlPointPopupIcon.svg", AppResources.NewOutgoingShipmentViewModel_GonderiOlusturuldu);
			}
			else if (!result.Success && !string.IsNullOrEmpty(result.Message))
			{
				await ShowInformationPopup("InformationIcon.svg", result.Message);
			}
		}

		public async Task UpdateIncomingShipment()
		{
			OutgoingShipment.SenderApartmentExternalId = SelectedApartment?.ExternalId;

			var result = await Service.UpdateOutgoingShipment(OutgoingShipment);

			if (result.Success)
			{
				await NavigationManager.PopToRootAndPushAsync(new OutgoingShipmentsPage());

				await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewOutgoingShipmentViewModel_GonderiBasariylaGuncellendi);
			}
			else
			{
				await ShowInformationPopup("InformationIcon.svg", result.Message);
			}
		}

		public async Task DeleteIncomingShipment()
		{
			// Closes the confirmation popup before the service call.
			await CurrentPage.Navigation.PopAllPopupCustom();

			var result = await Service.DeleteOutgoingShipment(OutgoingShipment.ExternalId);

			await ControlServiceResult(result);

			// A failed delete stays on this page, with only ControlServiceResult reacting to it.
			if (result.Success)
			{
				await NavigationManager.PopToRootAndPushAsync(new OutgoingShipmentsPage());

				await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewOutgoingShipmentViewModel_GonderiBasariylaSilindi);
			}
		}

		public async Task GetCurrency()
		{
			var data = await DebitService.GetSiteVatInfo();
			await ControlServiceResult(data);

			if (data.Success && data.Data != null)
			{
				Currency = data.Data.Currency;
				// Kept both for display and on the DTO that will be posted.
				OutgoingShipment.Currency = Currency;
			}
		}
		#endregion
	}
}
