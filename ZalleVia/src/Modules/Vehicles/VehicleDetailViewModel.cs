/*
 * Backs a Xamarin.Forms screen that edits one vehicle record. The constructor stores the id, then
 * Init loads the model-year, type and fuel-type lists before it fetches the vehicle, so the saved
 * year can be matched against the loaded years. Each Selected* setter copies the picked item's id
 * into the shared Vehicle object, and UpdateVehicle later reads those ids to build the update
 * request. Owners, brands and models come back from modal search pages through callbacks, while
 * apartments come back through the "ApartmentSelected" event. Saving runs FillPostValues and
 * IsValid before the service call, and deleting goes through a confirmation popup whose confirm
 * action runs DeleteCommand.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Vehicles.Models;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Vehicles
{
    public class VehicleDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// GetVehicle replaces this object wholesale, and each Selected* setter writes into
        /// whichever instance is current when it runs.
        /// </summary>
        private VehicleDetailDto _vehicle;
        public VehicleDetailDto Vehicle
        {
            get => _vehicle;
            set
            {
                _vehicle = value;
                OnPropertyChanged("Vehicle");
            }
        }

        private PersonListDto _selectedOwner;
        public PersonListDto SelectedOwner
        {
            get => _selectedOwner;
            set
            {
                _selectedOwner = value;
                // IsEmployee is false when no owner is set. For an employee owner the apartment is
                // reset to a blank SearchApartmentDto; if that blank item has no ExternalId,
                // UpdateVehicle sends the all-zero GUID string in its place.
                IsEmployee = _selectedOwner != null && _selectedOwner.IsEmployee;
                if (IsEmployee)
                {
                    SelectedApartment = new SearchApartmentDto();
                }
                // A null owner clears IsEmployee but leaves the owner id already stored in Vehicle
                // unchanged.
                if (_selectedOwner != null)
                {
                    Vehicle.InternalOwnerExternalId.Value = _selectedOwner.ExternalId;
                }
                OnPropertyChanged("SelectedOwner");
            }
        }

        private SearchApartmentDto _selectedApartment;
        public SearchApartmentDto SelectedApartment
        {
            get => _selectedApartment;
            set
            {
                _selectedApartment = value;
                // As with the owner, a null apartment leaves the stored apartment id as it was.
                if (value != null)
                {
                    Vehicle.InternalApartmentExternalId.Value = value.ExternalId;
                }
                OnPropertyChanged("SelectedApartment");
            }
        }

        private List<KeyValueDto> _vehicleTypes;
        public List<KeyValueDto> VehicleTypes
        {
            get => _vehicleTypes;
            set
            {
                _vehicleTypes = value;
                OnPropertyChanged("VehicleTypes");
            }
        }

        private KeyValueDto _selectedVehicleType;
        public KeyValueDto SelectedVehicleType
        {
            get => _selectedVehicleType;
            set
            {
                _selectedVehicleType = value;
                // The id is written to both InternalVehicleTypeId and Type.Id. UpdateVehicle reads
                // Type.Id, so that copy is what the request carries. The setter dereferences the
                // value, so it expects a non-null item.
                Vehicle.InternalVehicleTypeId.Value = _selectedVehicleType.Id;
                Vehicle.Type.Id = _selectedVehicleType.Id;
                OnPropertyChanged("SelectedVehicleType");
            }
        }

        private List<KeyValueDto> _vehicleModelYears;
        public List<KeyValueDto> VehicleModelYears
        {
            get => _vehicleModelYears;
            set
            {
                _vehicleModelYears = value;
                OnPropertyChanged("VehicleModelYears");
            }
        }

        private KeyValueDto _selectedVehicleModelYear;
        public KeyValueDto SelectedVehicleModelYear
        {
            get => _selectedVehicleModelYear;
            set
            {
                _selectedVehicleModelYear = value;
                // Value holds a year string from GetVehicleModelYears, such as "2015". It is
                // parsed to 2015 for InternalModelYear and also kept as text in ModelYear, which
                // UpdateVehicle parses again. Text that is not a number makes int.Parse throw.
                Vehicle.InternalModelYear.Value = int.Parse(_selectedVehicleModelYear.Value);
                Vehicle.ModelYear = _selectedVehicleModelYear.Value;
                OnPropertyChanged("SelectedVehicleModelYear");
            }
        }

        private KeyValueDto _selectedVehicleBrand;
        public KeyValueDto SelectedVehicleBrand
        {
            get => _selectedVehicleBrand;
            set
            {
                _selectedVehicleBrand = value;
                // Brands and models are keyed by ExternalId, while type and fuel type use Id.
                // UpdateVehicle sends Brand.ExternalId.
                Vehicle.InternalVehicleBrandId.Value = _selectedVehicleBrand.ExternalId;
                Vehicle.Brand.ExternalId = _selectedVehicleBrand.ExternalId;
                OnPropertyChanged("SelectedVehicleBrand");
            }
        }

        private KeyValueDto _selectedVehicleModel;
        public KeyValueDto SelectedVehicleModel
        {
            get => _selectedVehicleModel;
            set
            {
                _selectedVehicleModel = value;
                Vehicle.InternalVehicleModelId.Value = _selectedVehicleModel.ExternalId;
                Vehicle.Model.ExternalId = _selectedVehicleModel.ExternalId;
                OnPropertyChanged("SelectedVehicleModel");
            }
        }

        private List<KeyValueDto> _vehicleFuelTypes;
        public List<KeyValueDto> VehicleFuelTypes
        {
            get => _vehicleFuelTypes;
            set
            {
                _vehicleFuelTypes = value;
                OnPropertyChanged("VehicleFuelTypes");
            }
        }

        private KeyValueDto _selectedVehicleFuelType;
        public KeyValueDto SelectedVehicleFuelType
        {
            get => _selectedVehicleFuelType;
            set
            {
                _selectedVehicleFuelType = value;
                // Fuel type follows the same Id-based pattern as vehicle type, and UpdateVehicle
                // reads FuelType.Id.
                Vehicle.InternalVehicleFuelTypeId.Value = _selectedVehicleFuelType.Id;
                Vehicle.FuelType.Id = _selectedVehicleFuelType.Id;
                OnPropertyChanged("SelectedVehicleFuelType");
            }
        }

        private bool _isEmployee;
        public bool IsEmployee
        {
            get => _isEmployee;
            set
            {
                _isEmployee = value;
                OnPropertyChanged("IsEmployee");
            }
        }

        /// <summary>
        /// Serves every load, update and delete made by this view model.
        /// </summary>
        private readonly IVehicleService Service;

        public ICommand SelectApartmentCommand { get; set; }
        public ICommand SearchOwnerCommand { get; set; }
        public ICommand UpdateCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand ShowDeleteCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand ApartmentSelectedCommand { get; set; }
        public ICommand SearchVehicleBrandCommand { get; set; }
        public ICommand SearchVehicleModelCommand { get; set; }

        public VehicleDetailViewModel(Page currentPage, IVehicleService service, string vehicleExternalId) : base(currentPage)
        {
            Service = service;
            // Only the ExternalId is known at this point. Vehicle is set before Init runs so the
            // setters have an object to write into, and GetVehicle later swaps this placeholder
            // for the server copy.
            Vehicle = new VehicleDetailDto() { ExternalId = vehicleExternalId };

            // The apartment search opened by SelectApartmentCommand reports its choice through
            // this named event instead of a callback. The null-conditional call covers an event
            // that arrives before InitCommands has created the command.
            Event.Subscribe<SearchApartmentDto>("ApartmentSelected", (apartment) =>
            {
                ApartmentSelectedCommand?.Execute(apartment);
            });

            // Init is async void, so the constructor returns before loading finishes and the page
            // first binds to the placeholder Vehicle.
            Init();
        }

        private async void Init()
        {
            InitCommands();
            // The lists load in an earlier call than GetVehicle because GetVehicle searches
            // VehicleModelYears for the saved year.
            await LoadData(false, true, GetVehicleModelYears, GetVehicleTypes, GetVehicleFuelTypes);
            await LoadData(false, true, GetVehicle);
        }

        public override void InitCommands()
        {
            SelectApartmentCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SearchApartment(""));
            });

            SearchOwnerCommand = new CustomCommand(async () =>
            {
                // The chosen owner comes back through OnOwnerSelect.
                await NavigationManager.PushModalAsync(new SearchUser(OnOwnerSelect, false, false, false, false, false, true));
            });

            ApartmentSelectedCommand = new CustomCommand((e) =>
            {
                // Payloads that are not a SearchApartmentDto are ignored.
                if (e is SearchApartmentDto apartment)
                {
                    SelectedApartment = apartment;
                }
            });

            SearchVehicleBrandCommand = new CustomCommand(async () =>
            {
                // The picked brand goes through SelectedVehicleBrand, which also writes its id
                // into Vehicle.
                await NavigationManager.PushModalAsync(new SearchVehicleBrand(e =>
                {
                    if (e is KeyValueDto brand)
                    {
                        SelectedVehicleBrand = brand;
                    }
                }), true);
            });

            SearchVehicleModelCommand = new CustomCommand(async () =>
            {
                // The model search is scoped to the chosen brand's ExternalId. With no brand, or a
                // brand whose id is empty, an error popup appears instead of the modal.
                if (SelectedVehicleBrand is not null && !string.IsNullOrEmpty(SelectedVehicleBrand.ExternalId))
                {
                    await NavigationManager.PushModalAsync(new SearchVehicleModel(SelectedVehicleBrand.ExternalId, e =>
                    {
                        if (e is KeyValueDto model)
                        {
                            SelectedVehicleModel = model;
                        }
                    }), true);
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.VehicleDetailViewModel_OnceMarkaSecmelisiniz);
                }

            });

            UpdateCommand = new CustomCommand(async () =>
            {
                // FillPostValues runs first so that IsValid checks the values it prepares. When
                // IsValid returns false the command returns without calling the service.
                Vehicle.FillPostValues();

                if (!Vehicle.IsValid()) return;

                await LoadData(true, true, UpdateVehicle);
            });

            DeleteCommand = new CustomCommand(async () =>
            {
                await LoadData(true, true, DeleteVehicle);
            });

            CancelCommand = new CustomCommand(async () =>
            {
                // Closes all open popups. It also serves as the cancel action of the delete
                // confirmation.
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            ShowDeleteCommand = new CustomCommand(async () =>
            {
                // The confirmation popup is wired with CancelCommand and DeleteCommand, so
                // deletion happens only through the popup's confirm action.
                await ShowActionPopup(AppResources.VehicleDetailViewModel_AraciSilmekIstediginizeEmin, AppResources.ImageGallery_Vazgec, AppResources.NewTourRouteViewModel_Sil, "RemoveControlPointPopupIcon.svg", CancelCommand, DeleteCommand);
            });

            // The base commands are set up after this class's own commands exist.
            base.InitCommands();
        }

        /// <summary>
        /// Callback handed to SearchUser. Anything that is not a PersonListDto is ignored.
        /// </summary>
        public void OnOwnerSelect(object e)
        {
            if (e is PersonListDto owner)
            {
                SelectedOwner = owner;
            }
        }

        public async Task GetVehicle()
        {
            var result = await Service.GetVehicle(Vehicle.ExternalId);

            // ControlServiceResult sees every result, whether it succeeded or not. On failure, or
            // when Data is null, the placeholder Vehicle stays in place.
            await ControlServiceResult(result);

            if (result.Success && result.Data is not null)
            {
                Vehicle = result.Data;

                // FillInternalValues runs before the selections are rebuilt, and the setters below
                // then write the same ids back into the new Vehicle.
                Vehicle.FillInternalValues();
                                  
                // The owner is set before the apartment. For an employee owner the owner setter
                // blanks the apartment, and the assignment that follows restores the saved
                // apartment.
                SelectedOwner = new PersonListDto()
                {
                    ExternalId = Vehicle.Owner.ExternalId,
                    FullName = Vehicle.Owner.FullName,
                    IsEmployee = Vehicle.Owner.IsEmployee
                };
                
                SelectedApartment = new SearchApartmentDto()
                {
                    ExternalId = Vehicle.Apartment.ExternalId,
                    ApartmentName = Vehicle.Apartment.ApartmentName
                };

                SelectedVehicleType = new KeyValueDto()
                {
                    Id = Vehicle.Type.Id,
                    Value = Vehicle.Type.Value
                };

                SelectedVehicleBrand = new KeyValueDto()
                {
                    ExternalId = Vehicle.Brand.ExternalId,
                    Value = Vehicle.Brand.Value
                };

                SelectedVehicleModel = new KeyValueDto()
                {
                    ExternalId = Vehicle.Model.ExternalId,
                    Value = Vehicle.Model.Value
                };

                SelectedVehicleFuelType = new KeyValueDto()
                {
                    Id = Vehicle.FuelType.Id,
                    Value = Vehicle.FuelType.Value
                };

                // The year is matched as text. A saved "2015", for example, is matched against the
                // Value strings of the generated list.
                if (!string.IsNullOrEmpty(Vehicle.ModelYear))
                {
                    // If the saved year is not in the generated list, FirstOrDefault gives null
                    // and the selection is left unset.
                    var modelYear = VehicleModelYears.FirstOrDefault(x => x.Value == Vehicle.ModelYear);
                    if (modelYear != null)
                    {
                        SelectedVehicleModelYear = modelYear;
                    }
                }
            }
                        
        }

        public async Task GetVehicleTypes()
        {
            var result = await Service.GetVehicleTypes();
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

        public async Task UpdateVehicle()
        {
            // Owner and apartment ids come from the current selections, and the other ids come
            // from Vehicle, where the Selected* setters stored them. A missing or empty model year
            // is sent as 0.
            var model = new VehicleUpdateDto
            {
                ExternalId = Vehicle.ExternalId,
                IsActive = Vehicle.IsActive,
                PlateNumber = Vehicle.PlateNumber,
                OwnerExternalId = SelectedOwner.ExternalId,
                ApartmentExternalId = SelectedApartment.ExternalId,
                TypeId = Vehicle.Type.Id,
                ModelYear = string.IsNullOrEmpty(Vehicle.ModelYear) ? 0 : int.Parse(Vehicle.ModelYear),
                BrandExternalId = Vehicle.Brand.ExternalId,
                ModelExternalId = Vehicle.Model.ExternalId,
                FuelTypeId = Vehicle.FuelType.Id,
                ImageUrls = Vehicle.ImageUrls,
                ImageBytes = Vehicle.Images,
                Description = Vehicle.Description
            };

            // Empty or null brand, model and apartment ids are replaced with
            // Guid.Empty.ToString(), the all-zero GUID string, so these fields never go out empty.
            model.BrandExternalId = !string.IsNullOrEmpty(model.BrandExternalId) ? model.BrandExternalId : Guid.Empty.ToString();
            model.ModelExternalId = !string.IsNullOrEmpty(model.ModelExternalId) ? model.ModelExternalId : Guid.Empty.ToString();
            model.ApartmentExternalId = !string.IsNullOrEmpty(model.ApartmentExternalId) ? model.ApartmentExternalId : Guid.Empty.ToString();

            var result = await Service.UpdateVehicle(model);

            // Success requires both the Success flag and an empty Message. A successful result
            // that carries a message takes the else branch and shows that message. This method
            // shows results itself rather than passing them to ControlServiceResult.
            if (result.Success && string.IsNullOrEmpty(result.Message))
            {
                // The navigation stack returns to its root and a fresh VehiclesPage is pushed
                // before the confirmation popup appears.
                await NavigationManager.PopToRootAndPushAsync(new VehiclesPage());
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.VehicleDetailViewModel_AracBasariylaGuncellendi);
            }
            else
            {
                await ShowInformationPopup("InformationIcon.svg", result.Message);
            }
        }

        public async Task DeleteVehicle()
        {
            // The confirmation popup closes before the service call, so it is gone whether or not
            // the deletion succeeds.
            await CurrentPage.Navigation.PopAllPopupCustom();

            var result = await Service.DeleteVehicle(Vehicle.ExternalId);

            await ControlServiceResult(result);

            // On failure no popup is shown here, and the user stays on this page after
            // ControlServiceResult has handled the result.
            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new VehiclesPage());
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.VehicleDetailViewModel_AracBasariylaSilindi);
            }
        }
    }
}
