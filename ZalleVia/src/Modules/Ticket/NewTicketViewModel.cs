/*
 * Backs the new-ticket form. At construction it loads the lookup lists through ITicketService into
 * observable collections that the view binds to. Most selection setters write the picked id
 * straight into NewTicket, while the fault-type selections are copied in only at save. A handler
 * on the view model's own PropertyChanged chains the three fault-type levels, so choosing a parent
 * reloads its children. Notes are written in a reused popup and kept in NewTicket.Notes. Saving
 * validates the form, posts it, broadcasts refresh events and pops the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.Personnel;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public class NewTicketViewModel : BaseViewModel
    {
        /// <summary>
        /// Created on first use by AddNotePopupCommand and reused afterwards; its BindingContext is
        /// this view model, so the popup binds to Note, AddNoteCommand and CancelPopupCommand here.
        /// </summary>
        private AddNotePopup AddNotePopup;
        public ObservableRangeCollection<KeyValueDto> Apartments { get; set; } = new ObservableRangeCollection<KeyValueDto>();
        public ObservableRangeCollection<KeyValueDto> TicketTypes { get; set; } = new ObservableRangeCollection<KeyValueDto>();
        public ObservableRangeCollection<KeyValueDto> TicketStatus { get; set; } = new ObservableRangeCollection<KeyValueDto>();
        public ObservableRangeCollection<KeyValueDto> Departments { get; set; } = new ObservableRangeCollection<KeyValueDto>();
        public ObservableRangeCollection<KeyValueDto> Sections { get; set; } = new ObservableRangeCollection<KeyValueDto>();
        public ObservableRangeCollection<KeyValueDto> FaultTypes { get; set; } = new ObservableRangeCollection<KeyValueDto>();
        /// <summary>
        /// Emptied and refilled by OnPropertyChanged each time a non-null fault type is chosen.
        /// </summary>
        public ObservableRangeCollection<KeyValueDto> SubFaultTypes { get; set; } = new ObservableRangeCollection<KeyValueDto>();
        /// <summary>
        /// Emptied whenever either parent fault level gets a new non-null selection, then refilled
        /// only from a sub fault type.
        /// </summary>
        public ObservableRangeCollection<KeyValueDto> SecondSubFaultTypes { get; set; } = new ObservableRangeCollection<KeyValueDto>();
        /// <summary>
        /// Filled in the constructor with fixed entries rather than loaded from the service.
        /// </summary>
        public ObservableRangeCollection<KeyValueDto> Priorities { get; set; }

        /// <summary>
        /// Accumulates the form's values; the selection setters write into it as the user picks,
        /// and SaveTicket sends this object.
        /// </summary>
        public TicketCreateDto NewTicket { get; set; } = new TicketCreateDto();
        /// <summary>
        /// Note currently open for editing in the popup; null means the popup adds a new note
        /// instead.
        /// </summary>
        private TicketNoteDto _editedNote;

        #region perperties

        private KeyValueDto selectedApartment;

        /// <summary>
        /// Raises no change notification; a null selection sets ApartmentExternalId to null.
        /// </summary>
        public KeyValueDto SelectedApartment
        {
            get => selectedApartment;
            set
            {
                selectedApartment = value;
                NewTicket.ApartmentExternalId = selectedApartment?.ExternalId;
            }
        }

        private PersonListDto _selectedUser;

        /// <summary>
        /// A non-null user's ExternalId goes into both UserExternalId and InternalUserId.Value.
        /// Clearing the user also blanks ApartmentExternalId, because apartments are loaded per
        /// user in GetApartments.
        /// </summary>
        public PersonListDto SelectedUser
        {
            get => _selectedUser;
            set
            {
                _selectedUser = value;
                if (value != null)
                {
                    NewTicket.UserExternalId = _selectedUser.ExternalId;
                    NewTicket.InternalUserId.Value = _selectedUser.ExternalId;
                }
                else
                {
                    NewTicket.ApartmentExternalId = string.Empty;
                    NewTicket.UserExternalId = string.Empty;
                    NewTicket.InternalUserId.Value = string.Empty;
                }

                OnPropertyChanged("SelectedUser");
            }
        }

        private bool _showNotes;

        public bool ShowNotes
        {
            get => _showNotes;
            set
            {
                _showNotes = value;
                OnPropertyChanged("ShowNotes");
            }
        }

        private bool showApartments;

        public bool ShowApartments
        {
            get => showApartments;
            set
            {
                showApartments = value;
                OnPropertyChanged("ShowApartments");
            }
        }

        private bool _showFaultTypes;

        public bool ShowFaultTypes
        {
            get => _showFaultTypes;
            set
            {
                _showFaultTypes = value;
                OnPropertyChanged("ShowFaultTypes");
            }
        }

        private bool showSubFaultTypes;

        public bool ShowSubFaultTypes
        {
            get => showSubFaultTypes;
            set
            {
                showSubFaultTypes = value;
                OnPropertyChanged("ShowSubFaultTypes");
            }
        }

        private bool showSecondSubFaultTypes;

        public bool ShowSecondSubFaultTypes
        {
            get => showSecondSubFaultTypes;
            set
            {
                showSecondSubFaultTypes = value;
                OnPropertyChanged("ShowSecondSubFaultTypes");
            }
        }

        private KeyValueDto selectedPriority;

        /// <summary>
        /// The value must be non-null because its Id is read directly; raises no change
        /// notification.
        /// </summary>
        public KeyValueDto SelectedPriority
        {
            get => selectedPriority;
            set
            {
                selectedPriority = value;
                NewTicket.InternalPriorityId.Value = selectedPriority.Id;
            }
        }

        private KeyValueDto selectedTicketType;

        /// <summary>
        /// Notifies before writing the Id, and the value must be non-null because its Id is read
        /// directly.
        /// </summary>
        public KeyValueDto SelectedTicketType
        {
            get => selectedTicketType;
            set
            {
                selectedTicketType = value;
                OnPropertyChanged("SelectedTicketType");
                NewTicket.InternalTicketTypeId.Value = selectedTicketType.Id;
            }
        }

        private KeyValueDto _selectedFaultType;

        /// <summary>
        /// Set through SetProperty so PropertyChanged reaches OnPropertyChanged, which resets and
        /// reloads the lower fault levels.
        /// </summary>
        public KeyValueDto SelectedFaultType
        {
            get => _selectedFaultType;
            set => SetProperty(ref _selectedFaultType, value);
        }

        private KeyValueDto _selectedSubFaultType;

        /// <summary>
        /// Also set through SetProperty; a non-null value makes OnPropertyChanged reload
        /// SecondSubFaultTypes.
        /// </summary>
        public KeyValueDto SelectedSubFaultType
        {
            get => _selectedSubFaultType;
            set => SetProperty(ref _selectedSubFaultType, value);
        }

        private KeyValueDto _selectedSecondSubFaultType;

        /// <summary>
        /// Lowest fault level; nothing else depends on it, and its ExternalId is copied into
        /// NewTicket only in SaveTicket.
        /// </summary>
        public KeyValueDto SelectedSecondSubFaultType
        {
            get => _selectedSecondSubFaultType;
            set => SetProperty(ref _selectedSecondSubFaultType, value);
        }

        private KeyValueDto selectedStatus;

        public KeyValueDto SelectedStatus
        {
            get => selectedStatus;
            set
            {
                selectedStatus = value;
                // Clearing the status stores 0 rather than leaving the previous Id.
                NewTicket.InternalTicketStatusId.Value = selectedStatus?.Id ?? 0;
                OnPropertyChanged("SelectedStatus");
            }
        }

        private KeyValueDto selectedDepartment;

        public KeyValueDto SelectedDepartment
        {
            get => selectedDepartment;
            set
            {
                selectedDepartment = value;
                NewTicket.DepartmentExternalId = selectedDepartment?.ExternalId;
            }
        }

        private KeyValueDto selectedSection;

        public KeyValueDto SelectedSection
        {
            get => selectedSection;
            set
            {
                selectedSection = value;
                // A null section maps to 0, as in SelectedStatus.
                NewTicket.SectionId = value?.Id ?? 0;
            }
        }

        private PersonnelDto _selectedPersonel;

        public PersonnelDto SelectedPersonel
        {
            get => _selectedPersonel;
            set
            {
                _selectedPersonel = value;
                NewTicket.PersonelExternalId = _selectedPersonel?.ExternalId;
                OnPropertyChanged("SelectedPersonel");
            }
        }

        private string _note;

        public string Note
        {
            get => _note;
            set
            {
                _note = value;
                OnPropertyChanged("Note");
            }
        }

        #endregion

        private readonly ITicketService TicketService;

        /// <summary>
        /// Order matters: InitCommands must run before the view can use the commands, and
        /// InitializeAsync starts the lookup loads without being awaited, so the constructor
        /// returns before the lists are filled. The cascade handler is attached last.
        /// </summary>
        public NewTicketViewModel(Page currentPage, ITicketService ticketService) : base(currentPage)
        {
            Priorities = new ObservableRangeCollection<KeyValueDto>
            {
                new KeyValueDto { Id = 5, Value = AppResources.NewTicketViewModel_CokDusuk },
                new KeyValueDto { Id = 4, Value = AppResources.NewTicketViewModel_Dusuk },
                new KeyValueDto { Id = 3, Value = AppResources.NewTicketViewModel_Orta },
                new KeyValueDto { Id = 2, Value = AppResources.NewTicketViewModel_Yuksek },
                new KeyValueDto { Id = 1, Value = AppResources.NewTicketViewModel_CokYuksek }
            };
            // Priorities holds Ids 5 down to 1, so index 2 is the entry with Id 3, the middle
            // level, which becomes the default for a new ticket.
            SelectedPriority = Priorities[2];
            TicketService = ticketService;
            InitCommands();
            InitializeAsync();
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Drives the fault-type cascade. A new fault type clears, deselects and hides both lower
        /// levels before loading sub types; a new sub type resets only the second level. Setting
        /// the child selections to null re-enters this handler, but the null checks make those
        /// calls do nothing.
        /// </summary>
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFaultType" && SelectedFaultType != null)
            {
                SubFaultTypes.Clear();
                SelectedSubFaultType = null;
                ShowSubFaultTypes = false;

                SecondSubFaultTypes.Clear();
                SelectedSecondSubFaultType = null;
                ShowSecondSubFaultTypes = false;

                await LoadData(false, false, GetSubFaultTypes);
            }
            else if (e.PropertyName == "SelectedSubFaultType" && SelectedSubFaultType != null)
            {
                SecondSubFaultTypes.Clear();
                SelectedSecondSubFaultType = null;
                ShowSecondSubFaultTypes = false;

                await LoadData(false, false, GetSecondSubFaultTypes);
            }
        }
        
        public async void InitializeAsync()
        {
            // All five lookups go through one LoadData call. Sub and second-sub fault types are
            // left out because they depend on later selections.
            await LoadData(false, true, GetTicketTypes, GetFaultTypes, GetTicketStatus, GetDepartments, GetSections);
        }

        /// <summary>
        /// Callback handed to the SearchUser modal; any argument that is not a PersonListDto is
        /// ignored.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            if (e is PersonListDto personListDto)
            {
                UserSelectedCommand.Execute(personListDto);
            }
        }

        public override void InitCommands()
        {
            // When validation fails, waits half a second and then scrolls to the first invalid
            // control. This happens only if the command parameter is a ScrollView whose Content is
            // a StackLayout; otherwise nothing more happens.
            SaveCommand = new CustomCommand(async e =>
            {
                if (NewTicket.ValidateFields())
                {
                    await LoadData(true, false, SaveTicket);
                }
                else
                {
                    await Task.Delay(500);
                    if (e is ScrollView scrollView && scrollView.Content is StackLayout stackLayout)
                    {
                        await scrollView.NavigateToFirstNonValidFormControl(stackLayout);
                    }
                }
            });

            // A TicketNoteDto parameter opens the popup in edit mode with that note's text;
            // anything else clears Note for a new entry. Open popups are closed before pushing, so
            // the popup is not stacked on itself.
            AddNotePopupCommand = new CustomCommand(async e =>
            {
                if (e is TicketNoteDto ticketNoteDto)
                {
                    _editedNote = ticketNoteDto;
                    Note = _editedNote.Text;
                }
                else
                {
                    _editedNote = null;
                    Note = null;
                }

                AddNotePopup ??= new AddNotePopup { BindingContext = this };
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(AddNotePopup);
            });

            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            // In edit mode, empty text deletes the note and other text replaces it. The note is
            // found by NoteExternalId, so it must still be in NewTicket.Notes. In add mode, empty
            // text adds nothing. Both paths then clear Note, update ShowNotes and close the popup.
            AddNoteCommand = new CustomCommand(() =>
            {
                if (_editedNote != null)
                {
                    if (string.IsNullOrEmpty(Note))
                        NewTicket.Notes.Remove(
                            NewTicket.Notes.SingleOrDefault(x => x.NoteExternalId == _editedNote.NoteExternalId));
                    else
                        NewTicket.Notes.SingleOrDefault(x => x.NoteExternalId == _editedNote.NoteExternalId).Text =
                            Note;

                    _editedNote = null;
                }
                else if (!string.IsNullOrEmpty(Note))
                {
                    // Notes is created on the first added note. Each note gets a fresh GUID, so a
                    // later edit can find it by NoteExternalId.
                    NewTicket.Notes ??= new ObservableCollection<TicketNoteDto>();
                    NewTicket.Notes.Add(new TicketNoteDto
                    {
                        NoteExternalId = Guid.NewGuid().ToString(),
                        Date = DateTime.Now,
                        Text = Note
                    });
                }

                Note = null;
                ShowNotes = !NewTicket.Notes.IsNullOrEmpty();
                CancelPopupCommand.Execute(null);
            });

            // Apartments are reloaded for each picked person, because GetApartments queries by the
            // selected user.
            UserSelectedCommand = new CustomCommand(async e =>
            {
                if (e is PersonListDto person)
                {
                    SelectedUser = person;
                    await LoadData(true, false, GetApartments);
                }
            });

            PersonnelSelectedCommand = new CustomCommand(e =>
            {
                if (e is PersonnelDto selectedPersonnel) SelectedPersonel = selectedPersonnel;
            });

            NavigateToSearchUserCommand = new CustomCommand(async () =>
            {
                // The pick comes back through OnPersonSelect, which forwards it to
                // UserSelectedCommand.
                await NavigationManager.PushModalAsync(
                    new SearchUser(OnPersonSelect, false, false, false, false, false, true));
            });

            NavigateToSearchPersonnelCommand = new CustomCommand(async () =>
            {
                // Subscribed as the personnel screen opens (Event keeps one handler per event, and the
                // ticket list's filter takes the same event), so the pick arrives through
                // PersonnelSelectedCommand.
                Event.Subscribe<PersonnelDto>("PersonnelSelected", o => PersonnelSelectedCommand.Execute(o));
                await NavigationManager.NavigateToPersonnel();
            });

            base.InitCommands();
        }

        public ICommand SaveCommand { get; set; }

        public ICommand AddNoteCommand { get; set; }

        public ICommand CancelPopupCommand { get; set; }

        public ICommand AddNotePopupCommand { get; set; }

        public ICommand UserSelectedCommand { get; set; }
        
        public ICommand PersonnelSelectedCommand { get; set; }

        public ICommand NavigateToSearchUserCommand { get; set; }

        public ICommand NavigateToSearchPersonnelCommand { get; set; }

        /// <summary>
        /// Does nothing when no user is chosen. Otherwise it clears the old apartments first. If
        /// the service call fails, the list stays empty and ShowApartments turns false.
        /// </summary>
        public async Task GetApartments()
        {
            if (SelectedUser == null)
            {
                return;
            }

            Apartments.Clear();
            // For an employee the string of Guid.Empty is sent in place of the user's ExternalId.
            var result = await TicketService.GetApartments(SelectedUser.IsEmployee ? Guid.Empty.ToString() :(SelectedUser?.ExternalId));
            await ControlServiceResult(result);
            if (result != null && result.Success)
            {
                Apartments.AddRange(result.Data);
            }

            ShowApartments = Apartments.Any();
        }

        /// <summary>
        /// Appends without clearing, so it relies on being called once, from InitializeAsync; a
        /// second call would duplicate entries. The same holds for the next three loaders.
        /// </summary>
        public async Task GetTicketTypes()
        {
            ServiceResult<List<KeyValueDto>> result = await TicketService.GetTicketTypes();

            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                TicketTypes.AddRange(result.Data);
            }
        }

        public async Task GetTicketStatus()
        {
            ServiceResult<List<KeyValueDto>> result = await TicketService.GetTicketStatus();

            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                TicketStatus.AddRange(result.Data);
            }
        }

        public async Task GetDepartments()
        {
            var result = await TicketService.GetDepartments();
            await ControlServiceResult(result);
            if (result != null && result.Success)
            {
                Departments.AddRange(result.Data);
            }
        }

        public async Task GetSections()
        {
            var result = await TicketService.GetSections();
            await ControlServiceResult(result);
            if (result != null && result.Success)
            {
                Sections.AddRange(result.Data);
            }
        }

        /// <summary>
        /// Each item's Id is overwritten with its list position, so three results get Ids 0, 1 and
        /// 2. ExternalId is what later reaches the service and NewTicket. ShowFaultTypes changes
        /// only on success.
        /// </summary>
        public async Task GetFaultTypes()
        {
            ServiceResult<List<KeyValueDto>> result = await TicketService.GetFaultTypes();

            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                for (var i = 0; i < result.Data.Count; i++)
                {
                    result.Data[i].Id = i;
                }
                FaultTypes.AddRange(result.Data);
                ShowFaultTypes = FaultTypes.Any();
            }
        }

        /// <summary>
        /// Needs a fault type with a non-empty ExternalId. The list was already emptied by
        /// OnPropertyChanged, so this only appends, renumbering Ids from 0 as GetFaultTypes does.
        /// </summary>
        public async Task GetSubFaultTypes()
        {
            if (string.IsNullOrEmpty(SelectedFaultType?.ExternalId))
            {
                return;
            }

            ServiceResult<List<KeyValueDto>> result =
                await TicketService.GetSubFaultTypes(SelectedFaultType?.ExternalId);

            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                for (var i = 0; i < result.Data.Count; i++)
                {
                    result.Data[i].Id = i;
                }
                SubFaultTypes.AddRange(result.Data);
                ShowSubFaultTypes = SubFaultTypes.Any();
            }
        }

        /// <summary>
        /// Needs both parent levels to have a non-empty ExternalId, and sends both to the service.
        /// </summary>
        public async Task GetSecondSubFaultTypes()
        {
            if (string.IsNullOrEmpty(SelectedFaultType?.ExternalId) ||
                string.IsNullOrEmpty(SelectedSubFaultType?.ExternalId))
            {
                return;
            }

            ServiceResult<List<KeyValueDto>> result = await TicketService
                .GetSecondSubFaultTypes(SelectedFaultType?.ExternalId,
                    SelectedSubFaultType?.ExternalId);
            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                for (var i = 0; i < result.Data.Count; i++)
                {
                    result.Data[i].Id = i;
                }
                SecondSubFaultTypes.AddRange(result.Data);
                ShowSecondSubFaultTypes = SecondSubFaultTypes.Any();
            }
        }

        /// <summary>
        /// The three fault levels reach NewTicket only here, unlike the other selections, which are
        /// written when they are chosen. A null level is sent as a null id.
        /// </summary>
        public async Task SaveTicket()
        {
            NewTicket.FaultExternalId = SelectedFaultType?.ExternalId;
            NewTicket.TicketSubTypeExternalId = SelectedSubFaultType?.ExternalId;
            NewTicket.TicketSecondSubTypeExternalId = SelectedSecondSubFaultType?.ExternalId;

            ServiceResult<TicketDto> result = await TicketService.SaveTicket(NewTicket);

            await ControlServiceResult(result);
            // On success, the ticket list, completed ticket list and dashboard are told to
            // refresh. The page is then popped, and the success toast shows for two seconds.
            if (result.Success)
            {
                Event.Send("TicketListRefresh");
                Event.Send("TicketListCompletedRefresh");
                Event.Send("DashboardRefresh");
                await NavigationManager.PopAsync();
                ShowSuccessToast(AppResources.TaskPageViewModel_IsKaydiBasariIle1, TimeSpan.FromSeconds(2));
            }
        }
    }
}
