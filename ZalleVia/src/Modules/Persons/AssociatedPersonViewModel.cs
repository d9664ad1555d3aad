/*
 * Runs a screen that approves a person for the current profile. Each pick of a person, an
 * apartment or a user type is written straight into PersonApproveDto. Person picks come from the
 * search modal's callbacks and pass through UserSelectedCommand. Apartment picks come back as an
 * "ApartmentSelected" event and pass through ApartmentSelectedCommand. ApproveCommand validates
 * the DTO, posts it through the person service and, on success, broadcasts refresh events and
 * leaves the page.
 */
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace ZalleVia.Modules.Persons
{
    public class AssociatedPersonViewModel : Core.ViewModel.BaseViewModel
    {
        public string CurrentProfileExternalId { get; set; }
        public PersonApproveDto PersonApprove { get; set; }
        public ObservableCollection<KeyValueDto> UserTypeList { get; set; }
        public bool ShowApartmentInputs
        {
            set
            {
                _showApartmentInputs = value;
                OnPropertyChanged(nameof(ShowApartmentInputs));
            }
            get
            {
                return _showApartmentInputs;
            }
        }
        bool _showApartmentInputs;
        /// <summary>
        /// The setter reads value.ExternalId, so it needs a non-null value.
        /// ApartmentSelectedCommand only assigns after its null check.
        /// </summary>
        public SearchApartmentDto SelectedApartment
        {
            set
            {
                _selectedApartment = value;
                PersonApprove.InternalApartmentSearchId.Value = _selectedApartment.ExternalId;
                OnPropertyChanged(nameof(SelectedApartment));
            }
            get
            {
                return _selectedApartment;
            }
        }
        SearchApartmentDto _selectedApartment;

        /// <summary>
        /// Like SelectedApartment, the setter needs a non-null value, because it copies ExternalId
        /// into InternalUserSearchId.
        /// </summary>
        public PersonListDto SelectedUser 
        { 
            set
            {
                _selectedUser = value;
                PersonApprove.InternalUserSearchId.Value = _selectedUser.ExternalId;
                OnPropertyChanged(nameof(SelectedUser));
            }
            get
            {
                return _selectedUser;
            }
        }
        PersonListDto _selectedUser;

        /// <summary>
        /// The DTO gets the entry's Id, not its list position. For example, picking the fourth
        /// entry stores 5.
        /// </summary>
        public KeyValueDto SelectedUserType
        {
            set
            {
                _selectedUserType = value;
                PersonApprove.InternalUserTypeId.Value = value.Id;
            }
            get
            {
                return _selectedUserType;
            }
        }
        KeyValueDto _selectedUserType;

        public System.Windows.Input.ICommand NavigateToUserCommand { get; set; }
        public System.Windows.Input.ICommand NavigateToApartmentCommand { get; set; }
        public System.Windows.Input.ICommand UserSelectedCommand { get; set; }
        public System.Windows.Input.ICommand ApartmentSelectedCommand { get; set; }
        public System.Windows.Input.ICommand ApproveCommand { get; set; }
        public AssociatedPersonViewModel(Page currentPage, string currentProfileExternalId, IPersonService personService) : base(currentPage)
        {
            this.CurrentProfileExternalId = currentProfileExternalId;
            this.PersonService = personService;
            PersonApprove = new PersonApproveDto();

            // The Ids are 0, 1, 2 and 5, not contiguous, so code that maps a stored Id back to an
            // entry must look it up by Id.
            this.UserTypeList = new ObservableCollection<KeyValueDto>
            {
                new KeyValueDto {Id=0, Value = AppResources.AssociatedPersonViewModel_DaireSakini },
                new KeyValueDto {Id=1, Value = AppResources.AssociatedPersonViewModel_Kiraci },
                new KeyValueDto {Id=2, Value = AppResources.AssociatedPersonViewModel_KatMaliki },
                new KeyValueDto {Id=5, Value = AppResources.AssociatedPersonViewModel_Calisan }
            };

            // The apartment modal is opened without a callback, so its result arrives through this
            // event. The ?. skips the call if the command has not been created yet, since Init
            // runs only after this subscription.
            Event.Subscribe<SearchApartmentDto>("ApartmentSelected", (apartment) => 
            {
                ApartmentSelectedCommand?.Execute(apartment);
            });

            Init();
        }



        public void Init()
        {
            InitCommands();
        }
        public void OnPersonSelect(object e)
        {
            PersonListDto person = e as PersonListDto;
            if (person != null)
            {
                // For an existing person, the apartment rules and inputs are dropped, so
                // ValidateFields will not require an apartment.
                PersonApprove.RemoveApartmentValidations();
                this.ShowApartmentInputs = false;
                UserSelectedCommand?.Execute(person);
            }
        }
        public void OnNewUserSelect(object e)
        {
            //Eger yeni bir kisiyse secilen, Daire alanlarini gosteriyoruz...
            PersonListDto person = e as PersonListDto;
            if (person != null)
            {
                // For a new person, apartment rules are added and the inputs shown, so approval
                // requires an apartment.
                PersonApprove.AddApartmentValidations();
                this.ShowApartmentInputs = true;
                // This overwrites the passed object's ExternalId with the profile's id.
                // InternalUserSearchId therefore ends up holding the current profile id for new
                // users.
                person.ExternalId = CurrentProfileExternalId;
                UserSelectedCommand?.Execute(person);
            }
        }

        public override void InitCommands()
        {
            NavigateToUserCommand = new CustomCommand(async () =>
            {
                // OnPersonSelect goes in as the normal selection callback, and OnNewUserSelect as
                // the last argument.
                await NavigationManager.PushModalAsync(new SearchUser(OnPersonSelect, true, false, true, false, false, false, OnNewUserSelect), true);
            });
            NavigateToApartmentCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SearchApartment(""), true);
            });
            UserSelectedCommand = new CustomCommand(e =>
            {
                PersonListDto person = e as PersonListDto;
                if (person != null)
                {
                    this.SelectedUser = person;
                }
            });
            ApartmentSelectedCommand = new CustomCommand(e =>
            {
                SearchApartmentDto person = e as SearchApartmentDto;
                if (person != null)
                {
                    SelectedApartment = person;
                }
            });
            ApproveCommand = new CustomCommand(async e=> 
            {
                // LoadData and the network call only run when ValidateFields passes. Otherwise
                // nothing is sent.
                if(PersonApprove.ValidateFields())
                {
                    await LoadData(true, true, ApproveUser);
                }
            });

            base.InitCommands();
        }
        /// <summary>
        /// Builds the post body from the DTO and stamps it with the profile id.
        /// ControlServiceResult handles the response before Success is checked. Only on success are
        /// the three events sent, in this order, and the page popped.
        /// </summary>
        public async Task ApproveUser()
        {
            var request = PersonApprove.GetPersonApproveForPost();
            request.CurrentProfileExternalId = CurrentProfileExternalId;
            var response = await PersonService.ApproveUser(request);
            await ControlServiceResult(response);
            if(response.Success)
            {
                Event.Send("PendingPersonRemove", request);
                Event.Send("ConnectedPersonDetailApprove", request);
                Event.Send("DashboardRefresh");
                await NavigationManager.PopAsync();
            }
        }

        /// <summary>
        /// Assigned once in the constructor and used only by ApproveUser.
        /// </summary>
        private readonly IPersonService PersonService;
    }
}
