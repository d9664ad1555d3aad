/*
 * Backs a form that builds one new vehicle record: each owner, apartment, type, model year, brand,
 * model and fuel-type selection copies the chosen item's id into both a plain field and an
 * Internal…Value field of the shared VehicleCreateDto. On construction it creates that dto,
 * subscribes to the "ApartmentSelected" event, builds the commands and loads the type, model-year
 * and fuel-type lists from IVehicleService. Brand and model are picked through search modals, and
 * the model search needs a brand first. Saving fills post values, validates, puts empty GUIDs in
 * place of missing brand, model and apartment ids, creates the vehicle, and on success shows a
 * fresh vehicle list page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Vehicles.Models;
using ZalleVia.Utility;
using Xamarin.Forms;

namespace ZalleVia.Modules.Vehicles
{
    public class NewVehicleViewModel:BaseViewModel
    {
        /// <summary>
        /// Every Selected… setter writes into this dto, so it must exist before any selection is
        /// made; the constructor assigns it first.
        /// </summary>
        private VehicleCreateDto _vehicle;

        public VehicleCreateDto Vehicle
        {
            get
            {
                return _vehicle;
            }
            set
            {
                _vehicle = value;
                OnPropertyChanged(nameof(Vehicle));
            }
        }

        private PersonListDto _selectedOwner;

        public PersonListDto SelectedOwner
        {
            get
            {
                return _selectedOwner;
            }
            set
            {
                // The setter reads ExternalId right away, so callers pass a non-null person;
                // OnOwnerSelect only passes PersonListDto instances.
                _selectedOwner = value;
                Vehicle.OwnerExternalId = _selectedOwner.ExternalId;
                Vehicle.InternalOwnerExternalId.Value =_selectedOwner.ExternalId;
                // For an employee owner the apartment is replaced by a freshly built
                // SearchApartmentDto, whose ExternalId then overwrites both apartment id fields
                // through the SelectedApartment setter.
                if (_selectedOwner.IsEmployee)
                {
                    SelectedApartment=new SearchApartmentDto();
                }
                OnPropertyChanged(nameof(SelectedOwner));
            }
        }

        private SearchApartmentDto _selectedApartment;

        public SearchApartmentDto SelectedApartment
        {
            get
            {
                return _selectedApartment;
            }
            set
            {
                _selectedApartment = value;
                // Set either from the "ApartmentSelected" event through ApartmentSelectedCommand,
                // or reset by the SelectedOwner setter for employees.
                Vehicle.InternalApartmentExternalId.Value = _selectedApartment.ExternalId;
                Vehicle.ApartmentExternalId = _selectedApartment.ExternalId;
                OnPropertyChanged(nameof(SelectedApartment));
            }
        }
        private List<KeyValueDto> _vehicleTypes;

        public List<KeyValueDto> VehicleTypes
        {
            get
            {
                return _vehicleTypes;
            }
            set
            {
                _vehicleTypes = value;
                OnPropertyChanged(nameof(VehicleTypes));
            }
        }

        private KeyValueDto _selectedVehicleType;
        public KeyValueDto SelectedVehicleType
        {
            get
            {
                return _selectedVehicleType;
            }
            set 
            { 
                _selectedVehicleType = value;
                Vehicle.InternalVehicleTypeId.Value = _selectedVehicleType.Id;
                Vehicle.TypeId = _selectedVehicleType.Id;
                OnPropertyChanged(nameof(SelectedVehicleType));
            }
        }

        private List<KeyValueDto> _vehicleModelYears;

        public List<KeyValueDto> VehicleModelYears
        {
            get
            {
                return _vehicleModelYears;
            }
            set
            {
                _vehicleModelYears = value;
                OnPropertyChanged(nameof(VehicleModelYears));
            }
        }

        private KeyValueDto _selectedVehicleModelYear;

        public KeyValueDto SelectedVehicleModelYear
        {
            get
            {
                return _selectedVehicleModelYear;
            }
            set
            {
                _selectedVehicleModelYear = value;
                // The year arrives as a string and is parsed twice; a Value of "2018" stores 2018
                // in both InternalModelYear.Value and ModelYear, while a non-numeric Value makes
                // int.Parse throw.
                Vehicle.InternalModelYear.Value = int.Parse(_selectedVehicleModelYear.Value);
                Vehicle.ModelYear = int.Parse(_selectedVehicleModelYear.Value);
                OnPropertyChanged(nameof(SelectedVehicleModelYear));
            }
        }

        private KeyValueDto _selectedVehicleBrand;

        public KeyValueDto SelectedVehicleBrand
        {
            get
            {
                return _selectedVehicleBrand;
            }
            set
            {
                _selectedVehicleBrand = value;
                Vehicle.InternalVehicleBrandExternalId.Value = _selectedVehicleBrand.ExternalId;
                Vehicle.BrandExternalId = _selectedVehicleBrand.ExternalId;
                OnPropertyChanged(nameof(SelectedVehicleBrand));
            }
        }

        private KeyValueDto _selectedVehicleModel;

        public KeyValueDto SelectedVehicleModel
        {
            get
            {
                return _selectedVehicleModel;
            }
            set
            {
                _selectedVehicleModel = value;
                // Set only from the SearchVehicleModel modal callback, which is opened only after
                // a brand with an ExternalId has been chosen.
                Vehicle.InternalVehicleModelExternalId.Value = _selectedVehicleModel.ExternalId;
                Vehicle.ModelExternalId = _selectedVehicleModel.ExternalId;
                
                OnPropertyChanged(nameof(SelectedVehicleModel));
            }
        }
        private List<KeyValueDto> _vehicleFuelTypes;

        public List<KeyValueDto> VehicleFuelTypes
        {
            get
            {
                return _vehicleFuelTypes;
            }
            set
            {
                _vehicleFuelTypes = value;
                OnPropertyChanged(nameof(VehicleFuelTypes));
            }
        }

        private KeyValueDto _selectedVehicleFuelType;

        public KeyValueDto SelectedVehicleFuelType
        {
            get
            {
                return _selectedVehicleFuelType;
            }
            set
            {
                _selectedVehicleFuelType = value;
                Vehicle.InternalVehicleFuelTypeId.Value = _selectedVehicleFuelType.Id;
                Vehicle.FuelTypeId = _selectedVehicleFuelType.Id;
                OnPropertyChanged(nameof(SelectedVehicleFuelType));
            }
        }


        public ICommand SaveCommand { get; set; }

        public ICommand SelectApartmentCommand { get; set; }

        public ICommand SearchOwnerCommand { get; set; }

        public ICommand ApartmentSelectedCommand { get; set; }
        public ICommand SearchVehicleBrandCommand { get; set; }
        public ICommand SearchVehicleModelCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        private readonly IVehicleService Service;
        public NewVehicleViewModel(Page currentPage, IVehicleService service) : base(currentPage)
        {
            Service = service;    


            Vehicle = new VehicleCreateDto();

            // The null-conditional call means an event that arrives before InitCommands has built
            // the command is ignored instead of throwing.
            Event.Subscribe<SearchApartmentDto>("ApartmentSelected", apartment =>
            {
                ApartmentSelectedCommand?.Execute(apartment);
            });          

            // Init is async void and is not awaited, so the constructor returns before the lists
            // are loaded.
            Init();
        }

        private async void Init()
        {
            InitCommands();
            // Each loader fills its list only when the service result succeeds and carries data;
            // otherwise the list keeps its earlier value.
            await LoadData(false, true, new Func<Task>(GetVehicleTypes),
                         new Func<Task>(GetVehicleModelYears), new Func<Task>(GetVehicleFuelTypes));
        }


        public override void InitCommands()
        {
            SelectApartmentCommand = new CustomCommand(async () =>
            {
                // This modal gets no callback; the chosen apartment comes back through the
                // "ApartmentSelected" event subscribed in the constructor.
                await NavigationManager.PushModalAsync(new SearchApartment(""));
            });

            SearchOwnerCommand = new CustomCommand(async () =>
            {
                // The search is limited to users with an apartment profile, and the pick is
                // returned through OnOwnerSelect.
                await NavigationManager.PushModalAsync(new SearchUser(OnOwnerSelect, onlyHasApartmentProfile: true));
            });

            SaveCommand = new CustomCommand(async () =>
            {
                // Post values are filled before validation so that IsValid checks what will be
                // sent; on failure the command returns without saving.
                Vehicle.FillPostValues();
                if (!Vehicle.IsValid()) return;
                await LoadData(true, true, new Func<Task>[] { SaveVehicle });
            });

            // Any argument that is not a SearchApartmentDto is ignored, so the current apartment
            // stays as it is.
            ApartmentSelectedCommand = new CustomCommand(e =>
            {
                if (e is SearchApartmentDto selectedApartment)
                {
                    SelectedApartment = selectedApartment;
                }
            });


            SearchVehicleBrandCommand = new CustomCommand(async () =>
            {
                // The callback sets the brand only when the modal returns a KeyValueDto.
                await NavigationManager.PushModalAsync(new SearchVehicleBrand(e =>
                {
                    if (e is KeyValueDto value)
                    {
                        SelectedVehicleBrand = value;   
                    }
                }), true);

            });

            SearchVehicleModelCommand = new CustomCommand(async () =>
            {
                // Models are searched by brand id, so with no brand, or a brand with an empty
                // ExternalId, an error popup is shown instead of the modal.
                if (SelectedVehicleBrand != null && !string.IsNullOrEmpty(SelectedVehicleBrand.ExternalId))
                {
                    await NavigationManager.PushModalAsync(new SearchVehicleModel(SelectedVehicleBrand.ExternalId,e =>
                    {
                        if (e is KeyValueDto value)
                        {
                            SelectedVehicleModel = value;
                        }
                    }), true);
                }
                else {
                    await ShowErrorInformationPopup(AppResources.VehicleDetailViewModel_OnceMarkaSecmelisiniz);
                }
            });

            CancelCommand = new CustomCommand(async () =>
            {
                await NavigationManager.GoBack();
            });

            // The base setup runs after this view model's commands have been assigned.
            base.InitCommands();
        }

        /// <summary>
        /// Callback for the owner search modal; results of any other type are dropped.
        /// </summary>
        public void OnOwnerSelect(object e)
        {
            if (e is PersonListDto value)
            {
                SelectedOwner = value;
            }
        }

        public async Task GetVehicleTypes()
        {
            var result = await Service.GetVehicleTypes();

            // The result is handed to ControlServiceResult before Success is checked, so failures
            // are reported there while the list stays unchanged.
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                VehicleTypes = result.Data;
            }
        }

        public async Task GetVehicleModelYears()
        {
            var result = await Service.GetVehicleModelYears();

            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                VehicleModelYears = result.Data;
            }
        }

        public async Task GetVehicleFuelTypes()
        {
            var result = await Service.GetVehicleFuelTypes();

            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                VehicleFuelTypes = result.Data;
            }
        }

        public async Task SaveVehicle()
        {
            // A null or empty brand, model or apartment id is sent as
            // "00000000-0000-0000-0000-000000000000"; the owner id gets no such substitute.
            Vehicle.BrandExternalId = !string.IsNullOrEmpty(Vehicle.BrandExternalId)? Vehicle.BrandExternalId : Guid.Empty.ToString();
            Vehicle.ModelExternalId = !string.IsNullOrEmpty(Vehicle.ModelExternalId) ? Vehicle.ModelExternalId : Guid.Empty.ToString();
            Vehicle.ApartmentExternalId = !string.IsNullOrEmpty(Vehicle.ApartmentExternalId) ? Vehicle.ApartmentExternalId : Guid.Empty.ToString();

            var result = await Service.CreateVehicle(Vehicle);

            await ControlServiceResult(result);

            // On failure the user stays on the form with the entered values kept.
            if (result.Success)
            {
                // The stack is reset to a new VehiclesPage before the success popup is shown, so
                // the popup appears over the list and not over the form.
                await NavigationManager.PopToRootAndPushAsync(new VehiclesPage(), false);
                await ShowInformationPopup("SuccessControlPointPopupIcon.svg", AppResources.NewVehicleViewModel_AracKaydiBasariylaOlusturuldu, null, null, "");
            }
        }

    }
}
