/*
 * Backs a form that registers a new visitor. The constructor builds a fixed list of exit-warning
 * choices and a visitor draft whose entrance date is five minutes ahead, then starts loading
 * entrance cards and authority groups without waiting. Choosing a related person in a search modal
 * loads that person's apartments, and choosing a vehicle brand clears the model; models can be
 * searched only once a brand with an external id is chosen. Saving copies each selection onto the
 * draft, with a fallback for each missing one, sends it, and on success returns to a fresh
 * visitors list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using MvvmHelpers;
using ZalleVia.Modules.Ticket;
using Xamarin.Forms;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using ZalleVia.Core.Service;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Visitors.Models;
using ZalleVia.Modules.Persons.Models;

namespace ZalleVia.Modules.Visitors
{
    public class NewVisitorViewModel : BaseViewModel
    {
        private VisitorCreateDto _visitor;
        public VisitorCreateDto Visitor
        {
            get { return _visitor; }
            set { SetProperty(ref _visitor, value); }
        }

        private PersonListDto _selectedRelatedPerson;
        public PersonListDto SelectedRelatedPerson
        {
            get { return _selectedRelatedPerson; }
            set
            {
                SetProperty(ref _selectedRelatedPerson, value);
                // Visitor must already be set, or this line throws; the constructor assigns it
                // before anything can set a person. Clearing the person writes null here.
                Visitor.InternalRelatedPersonExternalId.Value = _selectedRelatedPerson?.ExternalId;
                // An apartment picked for the earlier person no longer applies, so it is cleared
                // on every set, even when the same person is chosen again.
                SelectedApartment = null;
            }
        }

        private ObservableRangeCollection<Entities.KeyValueDto> _apartments;
        public ObservableRangeCollection<Entities.KeyValueDto> Apartments
        {
            get { return _apartments; }
            set { SetProperty(ref _apartments, value); }
        }

        private Entities.KeyValueDto _selectedApartment;
        public Entities.KeyValueDto SelectedApartment
        {
            get { return _selectedApartment; }
            set { SetProperty(ref _selectedApartment, value); }
        }

        /// <summary>
        /// Set only by GetApartments, after each apartment load.
        /// </summary>
        private bool _hasApartment;
        public bool HasApartment
        {
            get { return _hasApartment; }
            set { SetProperty(ref _hasApartment, value); }
        }

        private ObservableRangeCollection<Entities.KeyValueDto> _exitWarnings;
        public ObservableRangeCollection<Entities.KeyValueDto> ExitWarnings
        {
            get { return _exitWarnings; }
            set { SetProperty(ref _exitWarnings, value); }
        }

        private Entities.KeyValueDto _selectedExitWarning;
        public Entities.KeyValueDto SelectedExitWarning
        {
            get { return _selectedExitWarning; }
            set { SetProperty(ref _selectedExitWarning, value); }
        }

        private List<Entities.KeyValueDto> _authorityGroups;
        public List<Entities.KeyValueDto> AuthorityGroups
        {
            get { return _authorityGroups; }
            set { SetProperty(ref _authorityGroups, value); }
        }

        private Entities.KeyValueDto _selectedAuthorityGroup;
        public Entities.KeyValueDto SelectedAuthorityGroup
        {
            get { return _selectedAuthorityGroup; }
            set { SetProperty(ref _selectedAuthorityGroup, value); }
        }

        private List<Entities.KeyValueDto> _entranceCards;
        public List<Entities.KeyValueDto> EntranceCards 
        {
            get { return _entranceCards; }
            set { SetProperty(ref _entranceCards, value); }
        }

        private Entities.KeyValueDto _selectedEntranceCard;
        public Entities.KeyValueDto SelectedEntranceCard
        {
            get { return _selectedEntranceCard; }
            set { SetProperty(ref _selectedEntranceCard, value); }
        }

        public ICommand SaveCommand { get; set; }
        public ICommand SearchRelatedPersonCommand { get; set; }

        private Entities.KeyValueDto _selectedVehicleBrand;
        public Entities.KeyValueDto SelectedVehicleBrand
        {
            get { return _selectedVehicleBrand; }
            set
            {
                SetProperty(ref _selectedVehicleBrand, value);
                // The model list depends on the brand, so any brand change drops the chosen model.
                SelectedVehicleModel = null;
            }
        }
        private Entities.KeyValueDto _selectedVehicleModel;
        public Entities.KeyValueDto SelectedVehicleModel
        {
            get { return _selectedVehicleModel; }
            set { SetProperty(ref _selectedVehicleModel, value); }
        }
        public ICommand SearchVehicleBrandCommand { get; set; }
        public ICommand SearchVehicleModelCommand { get; set; }
        /// <summary>
        /// Service supplies entrance cards and authority groups and creates the visitor;
        /// TicketService supplies apartments.
        /// </summary>
        readonly IVisitorsService Service;
        readonly ITicketService TicketService;

        public NewVisitorViewModel(Page currentPage, IVisitorsService service, ITicketService ticketService) : base(currentPage)
        {
            Service = service;
            TicketService = ticketService;
            // Each entry pairs an Id, which SaveVisitor copies to ExitWarningId, with a label made
            // of a number and a localized unit resource. No entry starts selected, and an unset
            // choice also saves as 0, the same value as the first entry.
            ExitWarnings = new ObservableRangeCollection<Entities.KeyValueDto>()
            {
                new Entities.KeyValueDto()
                {
                    Id = 0,
                    Value = AppResources.VisitorDetailViewModel_Suresiz
                },
                new Entities.KeyValueDto()
                {
                    Id = 15,
                    Value = string.Concat("15 ", AppResources.VisitorDetailViewModel_Dakika)
                },
                new Entities.KeyValueDto()
                {
                    Id = 30,
                    Value = string.Concat("30 ", AppResources.VisitorDetailViewModel_Dakika)
                },
                new Entities.KeyValueDto()
                {
                    Id = 45,
                    Value = string.Concat("45 ", AppResources.VisitorDetailViewModel_Dakika)
                },
                new Entities.KeyValueDto()
                {
                    Id = 60,
                    Value = string.Concat("1 ", AppResources.VisitorDetailViewModel_Saat)
                },
                new Entities.KeyValueDto()
                {
                    Id = 120,
                    Value = string.Concat("2 ", AppResources.VisitorDetailViewModel_Saat)
                },
                new Entities.KeyValueDto()
                {
                    Id = 180,
                    Value = string.Concat("3 ", AppResources.VisitorDetailViewModel_Saat)
                },
                new Entities.KeyValueDto()
                {
                    Id = 360,
                    Value = string.Concat("6 ", AppResources.VisitorDetailViewModel_Saat)
                },
                new Entities.KeyValueDto()
                {
                    Id = 720,
                    Value = string.Concat("12 ", AppResources.VisitorDetailViewModel_Saat)
                },
                new Entities.KeyValueDto()
                {
                    Id = 1440,
                    Value = string.Concat("1 ", AppResources.VisitorDetailViewModel_Gun)
                }
            };
            // A draft created at 10:00 gets an entrance date of 10:05. The nested initializers set
            // Value on the exit date and time objects the DTO already holds, so those members must
            // be non-null after construction.
            Visitor = new VisitorCreateDto()
            {
                EntranceDate = DateTime.Now.AddMinutes(5),
                InternalExitDate = { Value = null },
                InternalExitTime = { Value = null },
            };
            // Created once and then changed in place by GetApartments, so bindings keep the same
            // instance.
            Apartments = new ObservableRangeCollection<Entities.KeyValueDto>();
            InitCommands();
            Init();
        }
        /// <summary>
        /// This is async void, so the constructor returns before either list has loaded.
        /// </summary>
        async void Init()
        {
            await LoadData(false, true, GetEntranceCards, GetAuthorityGroups);
        }
        public override void InitCommands()
        {
            SearchRelatedPersonCommand = new CustomCommand(async () =>
            {
                // OnPersonSelect receives whatever the modal returns.
                await NavigationManager.PushModalAsync(new SearchUser(OnPersonSelect, false, false, false, false, false, true));
            });
            SearchVehicleBrandCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SearchVehicleBrand((e) =>
                {
                    // Any result that is not a KeyValueDto is ignored and leaves the brand
                    // unchanged.
                    if (e is Entities.KeyValueDto keyValueDto)
                    {
                        SelectedVehicleBrand = keyValueDto;
                    }
                }), true);
            });
            SearchVehicleModelCommand = new CustomCommand(async () =>
            {
                // The model search is keyed by the brand's ExternalId, so a missing brand or empty
                // id shows an error popup instead.
                if (SelectedVehicleBrand != null && !string.IsNullOrEmpty(SelectedVehicleBrand.ExternalId))
                {
                    await NavigationManager.PushModalAsync(new SearchVehicleModel(SelectedVehicleBrand.ExternalId, (e) =>
                    {
                        if (e is Entities.KeyValueDto keyValueDto)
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
            SaveCommand = new CustomCommand(async () =>
            {
                // The draft is prepared with FillPostValues and then checked with IsValid, in that
                // order. A failing check ends the command without calling SaveVisitor.
                Visitor.FillPostValues();
                if (!Visitor.IsValid())
                {
                    return;
                }
                await LoadData(true, false, SaveVisitor);
            });
        }

        /// <summary>
        /// Setting the person first also clears the apartment and updates the draft, so
        /// GetApartments sees the new person. Other types are ignored.
        /// </summary>
        public async void OnPersonSelect(object e)
        {
            if (e is PersonListDto personListDto)
            {
                SelectedRelatedPerson = personListDto;
                await LoadData(true, false, GetApartments);
            }
        }
        public async Task GetEntranceCards()
        {
            var result = await Service.GetEntranceCads();
            // The result goes to ControlServiceResult before Success is checked. On failure or
            // null data, the earlier card list stays in place.
            await ControlServiceResult(result);
            if(result.Success && result.Data != null)
            {
                EntranceCards = result.Data;
            }
        }
        public async Task GetAuthorityGroups()
        {
            var result = await Service.GetAuthorityGroups();
            // As with entrance cards, the previous groups are kept when the call fails or returns
            // no data.
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                AuthorityGroups = result.Data;
            }
        }
        public async Task GetApartments()
        {
            // With no person there is nothing to query, and both the list and HasApartment stay as
            // they were.
            if (SelectedRelatedPerson == null)
            {
                return;
            }
            // Clearing before the request means a failed call leaves an empty list and sets
            // HasApartment to false.
            Apartments.Clear();
            var result = await TicketService.GetApartments(SelectedRelatedPerson.ExternalId);
            await ControlServiceResult(result);
            if (result != null && result.Success)
            {
                Apartments.AddRange(result.Data);
            }
            // True only when at least one apartment came back for this person.
            HasApartment = Apartments.Any();
        }
        public async Task SaveVisitor()
        {
            // Each missing selection is replaced by Guid.Empty.ToString(). For example, with no
            // entrance card chosen, EntranceCardExternalId is set to that text instead of null.
            Visitor.EntranceCardExternalId = SelectedEntranceCard?.ExternalId ?? Guid.Empty.ToString();
            Visitor.RelatedPersonExternalId = SelectedRelatedPerson?.ExternalId ?? Guid.Empty.ToString();
            Visitor.RelatedApartmentExternalId = SelectedApartment?.ExternalId ?? Guid.Empty.ToString();
            // A null exit warning gives 0, the same Id as the first list entry.
            Visitor.ExitWarningId = SelectedExitWarning?.Id ?? 0;
            Visitor.AuthorityGroupExternalId = SelectedAuthorityGroup?.ExternalId ?? Guid.Empty.ToString();
            Visitor.VehicleBrandExternalId = SelectedVehicleBrand?.ExternalId ?? Guid.Empty.ToString();
            Visitor.VehicleModelExternalId = SelectedVehicleModel?.ExternalId ?? Guid.Empty.ToString();

            // The whole draft is sent, including the values FillPostValues prepared in
            // SaveCommand.
            var result = await Service.CreateVisitor(Visitor);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // On success the stack is reset to the root with a new VisitorsPage before the
                // confirmation popup appears. On failure the form stays open with its values.
                await NavigationManager.PopToRootAndPushAsync(new VisitorsPage());
                await ShowInformationPopup("SuccessControlPointPopupIcon.svg", AppResources.NewVisitorViewModel_ZiyaretciKaydiBasariylaOlusturuldu, null);
            }
        }
    }
}
