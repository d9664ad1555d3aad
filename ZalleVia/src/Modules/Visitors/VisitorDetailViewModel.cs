/*
 * Backs the detail screen for one visitor record. It loads the record and its pick lists from the
 * visitors service, copies the record's references into the Selected properties that pickers bind
 * to, and builds an update DTO from those selections when saving. The constructor fills the fixed
 * exit-warning list, seeds Visitor with only the external id, builds the commands and starts
 * loading. Entrance cards and authority groups load before the visitor, so GetVisitor can match
 * the visitor's references against them. Choosing a related person triggers an apartment lookup
 * through the ticket service, and delete and QR sending each go through a confirmation popup.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Ticket;
using ZalleVia.Modules.Visitors.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Visitors
{
    public class VisitorDetailViewModel : BaseViewModel
    {
        private VisitorDetailDto _visitor;
        private PersonListDto _selectedRelatedPerson;
        private ObservableRangeCollection<KeyValueDto> _apartments;
        private KeyValueDto _selectedApartment;
        private bool _hasApartment;
        private ObservableRangeCollection<KeyValueDto> _exitWarnings;
        private KeyValueDto _selectedExitWarning;
        private List<KeyValueDto> _authorityGroups;
        private KeyValueDto _selectedAuthorityGroup;
        private List<KeyValueDto> _entranceCards;
        private KeyValueDto _selectedEntranceCard;
        private KeyValueDto _selectedVehicleBrand;
        private KeyValueDto _selectedVehicleModel;
        private bool _canUseQr;
        /// <summary>
        /// Phone number as GetVisitor loaded it. SendQrCommand compares the current number against
        /// it to decide whether to save before sending.
        /// </summary>
        private string InitialPhoneNumber { get; set; }

        private readonly IVisitorsService Service;
        private readonly ITicketService TicketService;

        public VisitorDetailDto Visitor
        {
            get { return _visitor; }
            set { SetProperty(ref _visitor, value); }
        }

        public PersonListDto SelectedRelatedPerson
        {
            get { return _selectedRelatedPerson; }
            // Besides storing the person, this writes the person's external id into the visitor's
            // internal field and clears the apartment, because the apartment list is fetched per
            // person. GetApartments reselects the saved apartment after reloading. Visitor must
            // already be set, and the constructor does that before anything can assign this
            // property.
            set
            {
                SetProperty(ref _selectedRelatedPerson, value);
                Visitor.InternalRelatedPersonExternalId.Value = _selectedRelatedPerson?.ExternalId;
                SelectedApartment = null;
            }
        }

        public ObservableRangeCollection<KeyValueDto> Apartments
        {
            get { return _apartments; }
            set { SetProperty(ref _apartments, value); }
        }

        public KeyValueDto SelectedApartment
        {
            get { return _selectedApartment; }
            set { SetProperty(ref _selectedApartment, value); }
        }

        /// <summary>
        /// True when the last GetApartments call left at least one apartment in the list.
        /// </summary>
        public bool HasApartment
        {
            get { return _hasApartment; }
            set { SetProperty(ref _hasApartment, value); }
        }

        public ObservableRangeCollection<KeyValueDto> ExitWarnings
        {
            get { return _exitWarnings; }
            set { SetProperty(ref _exitWarnings, value); }
        }

        public KeyValueDto SelectedExitWarning
        {
            get { return _selectedExitWarning; }
            set { SetProperty(ref _selectedExitWarning, value); }
        }

        public List<KeyValueDto> AuthorityGroups
        {
            get { return _authorityGroups; }
            set { SetProperty(ref _authorityGroups, value); }
        }

        public KeyValueDto SelectedAuthorityGroup
        {
            get { return _selectedAuthorityGroup; }
            set { SetProperty(ref _selectedAuthorityGroup, value); }
        }

        public List<KeyValueDto> EntranceCards
        {
            get { return _entranceCards; }
            set { SetProperty(ref _entranceCards, value); }
        }

        public KeyValueDto SelectedEntranceCard
        {
            get { return _selectedEntranceCard; }
            set { SetProperty(ref _selectedEntranceCard, value); }
        }

        public KeyValueDto SelectedVehicleBrand
        {
            get { return _selectedVehicleBrand; }
            // Changing the brand clears the model, because models are searched by brand. Code that
            // restores both must set the brand first.
            set
            {
                SetProperty(ref _selectedVehicleBrand, value);
                SelectedVehicleModel = null;
            }
        }

        public KeyValueDto SelectedVehicleModel
        {
            get { return _selectedVehicleModel; }
            set { SetProperty(ref _selectedVehicleModel, value); }
        }


        /// <summary>
        /// True only when the loaded visitor reports that QR is available and the second item of
        /// the Visitors insert/update access result is true.
        /// </summary>
        public bool CanUseQr
        {
            get { return _canUseQr; }
            set { SetProperty(ref _canUseQr, value); }
        }

        public ICommand SearchRelatedPersonCommand { get; set; }
        public ICommand SearchVehicleBrandCommand { get; set; }
        public ICommand SearchVehicleModelCommand { get; set; }
        public ICommand UpdateCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand ShowDeleteCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand SendQrCommand { get; set; }
        public ICommand ShowQrSendCommand { get; set; }

        /// <summary>
        /// Init is not awaited, so the constructor returns before any data arrives.
        /// </summary>
        public VisitorDetailViewModel(Page currentPage, IVisitorsService service, ITicketService ticketService, string visitorExternalId) : base(currentPage)
        {
            Service = service;
            TicketService = ticketService;

            ExitWarnings = new ObservableRangeCollection<KeyValueDto>
                                {
                                    new KeyValueDto
                                    {
                                        // Each Id is the reminder delay in minutes: 60 shows as "1
                                        // hour" and 1440 as "1 day". Id 0 is the entry with no
                                        // limit, and it is also what UpdateVisitor sends when
                                        // nothing is selected.
                                        Id = 0,
                                        Value = AppResources.VisitorDetailViewModel_Suresiz
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 15,
                                        Value = $"15 {AppResources.VisitorDetailViewModel_Dakika}"
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 30,
                                        Value = $"30 {AppResources.VisitorDetailViewModel_Dakika}"
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 45,
                                        Value = $"45 {AppResources.VisitorDetailViewModel_Dakika}"
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 60,
                                        Value = $"1 {AppResources.VisitorDetailViewModel_Saat}"
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 120,
                                        Value = $"2 {AppResources.VisitorDetailViewModel_Saat}"
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 180,
                                        Value = $"3 {AppResources.VisitorDetailViewModel_Saat}"
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 360,
                                        Value = $"6 {AppResources.VisitorDetailViewModel_Saat}"
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 720,
                                        Value = $"12 {AppResources.VisitorDetailViewModel_Saat}"
                                    },
                                    new KeyValueDto
                                    {
                                        Id = 1440,
                                        Value = $"1 {AppResources.VisitorDetailViewModel_Gun}"
                                    }
                                };
            // Only the external id is known here. GetVisitor replaces this object with the loaded
            // record.
            Visitor = new VisitorDetailDto
            {
                ExternalId = visitorExternalId
            };
            Apartments = new ObservableRangeCollection<KeyValueDto>();
            InitCommands();
            Init();
        }

        /// <summary>
        /// Entrance cards and authority groups are loaded together and awaited before GetVisitor,
        /// so the lookups in its selection step find filled lists. In the reverse order, the
        /// visitor's card and group would stay unselected, because those lookups return null on a
        /// null list.
        /// </summary>
        private async void Init()
        {
            await LoadData(false, true,
                    GetEntranceCards,
                    GetAuthorityGroups);

            await LoadData(false, true, GetVisitor);
        }

        public override void InitCommands()
        {
            SearchRelatedPersonCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SearchUser(OnPersonSelect), false);
            });

            SearchVehicleBrandCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SearchVehicleBrand(e =>
                                                        {
                                                            if (e is KeyValueDto keyValueDto)
                                                            {
                                                                SelectedVehicleBrand = keyValueDto;
                                                            }
                                                        }), true);
            });

            SearchVehicleModelCommand = new CustomCommand(async () =>
            {
                // Models are fetched by the brand's external id. If no brand with an id is chosen,
                // the user gets an error popup instead of the search.
                if (SelectedVehicleBrand != null && !string.IsNullOrEmpty(SelectedVehicleBrand.ExternalId))
                {
                    await NavigationManager.PushModalAsync(new SearchVehicleModel(SelectedVehicleBrand.ExternalId, e =>
                                                            {
                                                                if (e is KeyValueDto keyValueDto)
                                                                {
                                                                    SelectedVehicleModel = keyValueDto;
                                                                }
                                                            }), true);
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.VehicleDetailViewModel_OnceMarkaSecmelisiniz);
                }
            });

            UpdateCommand = new CustomCommand(async e =>
            {
                if (!Visitor.IsValid())
                    return;

                // Any argument that is not a bool counts as true. Only an explicit false saves
                // without navigating away.
                bool shouldGoBack = !(e is bool) || (e is bool goBackStatus && goBackStatus);

                await LoadData(true, false, () => UpdateVisitor(shouldGoBack));
            });

            DeleteCommand = new CustomCommand(async () =>
            {
                await LoadData(true, false, DeleteVisitor);
            });

            SendQrCommand = new CustomCommand(async () =>
            {
                // Without a phone number there is nothing to send to, so the service is not
                // called.
                if (string.IsNullOrEmpty(Visitor.PhoneNumber))
                {
                    await ShowErrorInformationPopup(AppResources.VisitorDetailViewModel_TelefonNumarasiGirmelisiniz);
                    return;
                }

                // An edited phone number is saved first so the QR goes to the new number. The save
                // is awaited before the send starts.
                if (Visitor.PhoneNumber != InitialPhoneNumber)
                {
                    // Only a valid record is saved, and the send below runs either way. Passing
                    // false keeps the screen open and shows no save result.
                    if (Visitor.IsValid())
                        await LoadData(true, false, () => UpdateVisitor(false));
                }

                await LoadData(true, false, VisitorSendQr);
            });

            CancelCommand = new CustomCommand(async () =>
            {
                // Closes every open popup. Both confirmation popups below use this as their
                // dismiss action.
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            ShowDeleteCommand = new CustomCommand(async () =>
            {
                // The labels and the two commands are given in matching order, cancel before
                // delete.
                await ShowActionPopup(AppResources.VisitorDetailViewModel_ZiyaretciKaydiniSilmekIstediginize, AppResources.ImageGallery_Vazgec, AppResources.NewTourRouteViewModel_Sil, "RemoveControlPointPopupIcon.svg", CancelCommand, DeleteCommand);
            });

            ShowQrSendCommand = new CustomCommand(async () =>
            {
                // Here the confirming command comes first, matching the order of its labels.
                await ShowActionPopup(AppResources.VisitorDetailViewModel_QrKodGondermekIstediginize, AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "InformationIcon.svg", SendQrCommand, CancelCommand);
            });

            base.InitCommands();
        }

        /// <summary>
        /// Called by the person search modal and by GetVisitor. Any argument that is not a
        /// PersonListDto, null included, leaves the selection and the apartment list unchanged.
        /// </summary>
        public async void OnPersonSelect(object e)
        {
            if (e is PersonListDto person)
            {
                SelectedRelatedPerson = person;
                await LoadData(true, false, GetApartments);
            }
        }

        public async Task GetVisitor()
        {
            var result = await Service.GetVisitor(Visitor.ExternalId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                Visitor = result.Data;
                var authorityResult = await ZalleVia.Authorization.AuthorizationManager.GetInsertUpdateAccesses("Visitors");
                CanUseQr = Visitor.IsQrAvailable && authorityResult.Item2;
                InitialPhoneNumber = Visitor.PhoneNumber;

                // Runs after Visitor is replaced and before the setters below, which write into
                // the new object's internal fields.
                Visitor.FillInternalValues();

                // This call is not awaited, so the apartment lookup may finish after the remaining
                // selections are set.
                OnPersonSelect(Visitor.RelatedPerson);

                SelectedAuthorityGroup = AuthorityGroups?.FirstOrDefault(x => x.ExternalId == Visitor.AuthorityGroup?.ExternalId);
                SelectedEntranceCard = EntranceCards?.FirstOrDefault(x => x.ExternalId == Visitor.EntranceCard?.ExternalId);
                // Exit warnings are matched by Id, because the fixed list has no external ids. An
                // Id outside that list leaves nothing selected.
                SelectedExitWarning = ExitWarnings.FirstOrDefault(x => x.Id == Visitor.ExitWarning.Id);
                // The brand is set before the model because the brand setter clears the model.
                SelectedVehicleBrand = Visitor.VehicleBrand;
                SelectedVehicleModel = Visitor.VehicleModel;
            }
        }

        public async Task GetEntranceCards()
        {
            var result = await Service.GetEntranceCads();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                EntranceCards = result.Data;
            }
        }

        public async Task GetAuthorityGroups()
        {
            var result = await Service.GetAuthorityGroups();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                AuthorityGroups = result.Data;
            }
        }

        public async Task GetApartments()
        {
            // Without a person there is nothing to look up, and the current list is left as it is.
            if (SelectedRelatedPerson == null)
                return;

            // The list is cleared before the call, so a null or failed result ends with an empty
            // list and HasApartment false.
            Apartments.Clear();

            var result = await TicketService.GetApartments(SelectedRelatedPerson.ExternalId);
            if (result != null && result.Success)
            {
                Apartments.AddRange(result.Data);
            }

            HasApartment = Apartments.Any();
            // Restores the visitor's saved apartment if it is among the new person's apartments.
            // Otherwise no apartment stays selected.
            SelectedApartment = Apartments.FirstOrDefault(x => x.ExternalId == Visitor.RelatedApartment?.ExternalId);
        }

        public async Task UpdateVisitor(bool shouldGoBack = true)
        {
            // Each unselected reference is sent as the Guid.Empty string, and an unselected exit
            // warning is sent as 0, so these ids are never null. Each date is built by lifted
            // nullable addition of the picked day's date part and the picked time, so a missing
            // date or a missing time gives null. For example, a time of 14:30 is added to midnight
            // of the picked day.
            VisitorUpdateDto update = new VisitorUpdateDto
            {
                ExternalId = Visitor.ExternalId ?? Guid.Empty.ToString(),
                FullName = Visitor.InternalFullName.Value,
                IsForbiddenUser = Visitor.IsForbiddenUser,
                EntranceCardExternalId = SelectedEntranceCard?.ExternalId ?? Guid.Empty.ToString(),
                RelatedPersonExternalId = SelectedRelatedPerson?.ExternalId ?? Guid.Empty.ToString(),
                RelatedApartmentExternalId = SelectedApartment?.ExternalId ?? Guid.Empty.ToString(),
                ExitWarningId = SelectedExitWarning?.Id ?? 0,
                AuthorityGroupExternalId = SelectedAuthorityGroup?.ExternalId ?? Guid.Empty.ToString(),
                Description = Visitor.Description,
                DrivingLicenseNumber = Visitor.DrivingLicenceNumber,
                IdentificationNumber = Visitor.IdentificationNumber,
                PhoneNumber = Visitor.PhoneNumber,
                EntranceDate = Visitor.InternalEntranceDate?.Value?.Date + Visitor.InternalEntranceTime?.Value,
                ExitDate = Visitor.InternalExitDate?.Value?.Date + Visitor.InternalExitTime?.Value,
                PlateNumber = Visitor.PlateNumber,
                VehicleBrandExternalId = SelectedVehicleBrand?.ExternalId ?? Guid.Empty.ToString(),
                VehicleModelExternalId = SelectedVehicleModel?.ExternalId ?? Guid.Empty.ToString()
            };

            var result = await Service.UpdateVisitor(update);

            // With shouldGoBack false the result is not inspected and nothing is shown.
            // UpdateCommand(false) and SendQrCommand use this to save silently.
            if (!shouldGoBack)
                return;

            // A successful result that still carries a message takes the else branch, and its
            // message is shown without navigating.
            if (result.Success && string.IsNullOrEmpty(result.Message))
            {
                await NavigationManager.PopToRootAndPushAsync(new VisitorsPage(), animated: false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.VisitorDetailViewModel_ZiyaretciKaydiBasariylaGuncellendi);
            }
            else
            {
                await ShowInformationPopup("InformationIcon.svg", result.Message);
            }
        }

        public async Task DeleteVisitor()
        {
            // Closes the confirmation popup before the request is made.
            await CurrentPage.Navigation.PopAllPopupCustom();

            var result = await Service.DeleteVisitor(Visitor.ExternalId);

            await ControlServiceResult(result);

            // On failure, nothing is shown here beyond what ControlServiceResult does.
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new VisitorsPage(), animated: false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.VisitorDetailViewModel_ZiyaretciKaydiBasariylaSilindi);
            }
        }
        public async Task VisitorSendQr()
        {
            // Closes the confirmation popup. Unlike update and delete, this result does not go
            // through ControlServiceResult, and the screen stays open.
            await CurrentPage.Navigation.PopAllPopupCustom();

            var result = await Service.VisitorSendQr(Visitor.ExternalId);
            // Shows the fixed sent text on success and the service's message otherwise.
            await ShowInformationPopup("ApprovedIcon.svg", result.Success ? AppResources.VisitorDetailViewModel_QrKodGonderildi : result.Message);
        }
    }
}
