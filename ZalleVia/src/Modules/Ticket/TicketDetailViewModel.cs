/*
 * Loads one uncompleted ticket and lets the user edit it through pickers, notes and a personnel
 * choice, then sends the edited ticket back through the ticket service. Init first fills the
 * lookup lists, then loads the ticket and maps its stored ids onto the Selected* properties so the
 * pickers show them. Those setters write each choice straight back into Ticket, so editing a
 * picker edits the ticket in place. Fault types form a three-level cascade: each level's list is
 * fetched using the external ids of the levels above it. UpdateCommand validates, copies the fault
 * selections into the ticket, saves it, then pops the page and broadcasts refresh events.
 */
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Personnel;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public class TicketDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Passed to GetUnCompletedTicket to fetch the ticket this page edits.
        /// </summary>
        readonly string CurrentTicketExternalId;
        /// <summary>
        /// Created on first use by AddNotePopupCommand and reused afterwards, bound to this view
        /// model.
        /// </summary>
        AddNotePopup AddNotePopup;
        /// <summary>
        /// The note currently open in the popup; null means the popup adds a new note.
        /// AddNoteCommand finds it in Ticket.Notes by reference.
        /// </summary>
        private TicketNoteDto _editedNote = null;
        private SecurityGroupDto _permission;
        public SecurityGroupDto Permission
        {
            get
            {
                return _permission;
            }
            set
            {
                _permission = value;
                OnPropertyChanged(nameof(Permission));
            }
        }
        private TicketDetailDto ticket;
        public TicketDetailDto Ticket
        {
            get
            {
                return ticket;
            }
            set
            {
                ticket = value;
                OnPropertyChanged(nameof(Ticket));
            }
        }
        private KeyValueDto selectedStatus;

        public KeyValueDto SelectedStatus
        {
            get { return selectedStatus; }
            set
            {
                selectedStatus = value;
                OnPropertyChanged(nameof(SelectedStatus));

                // Writes only when both exist, so clearing the selection leaves the ticket's
                // status id as it was.
                if (value != null && Ticket != null)
                {
                    Ticket.InternalTicketStatusId.Value = value.Id;
                }

            }
        }
        private KeyValueDto selectedTicketType;
        public KeyValueDto SelectedTicketType
        {
            get { return selectedTicketType; }
            set
            {
                selectedTicketType = value;
                OnPropertyChanged(nameof(SelectedTicketType));

                if (value != null && Ticket != null)
                {
                    Ticket.InternalTicketTypeId.Value = value.Id;
                }

            }
        }
        private KeyValueDto selectedDepartment;
        public KeyValueDto SelectedDepartment
        {
            get => selectedDepartment;
            set
            {
                selectedDepartment = value;
                OnPropertyChanged(nameof(SelectedDepartment));
                // A null selection clears the ticket's department id to null.
                Ticket.DepartmentExternalId = selectedDepartment?.ExternalId;
            }
        }
        private KeyValueDto selectedPriority;
        public KeyValueDto SelectedPriority
        {
            get { return selectedPriority; }
            set
            {
                selectedPriority = value;
                OnPropertyChanged(nameof(SelectedPriority));
                Ticket.InternalPriorityId.Value = selectedPriority.Id;
            }
        }
        private KeyValueDto selectedSection;
        public KeyValueDto SelectedSection
        {
            get { return selectedSection; }
            set
            {
                selectedSection = value;
                OnPropertyChanged(nameof(SelectedSection));
                // A null selection stores 0 as the section id.
                Ticket.SectionId = value?.Id ?? 0;
            }
        }
        private PersonnelDto selectedPersonel;
        public PersonnelDto SelectedPersonel
        {
            get { return selectedPersonel; }
            set
            {
                selectedPersonel = value;
                // Copies both the id and the display name so the ticket shows the chosen person;
                // clearing the selection sets both to empty strings rather than null.
                if (Ticket != null)
                {
                    if (selectedPersonel != null)
                    {
                        Ticket.PersonelExternalId = selectedPersonel.ExternalId;
                        Ticket.PersonnelName = selectedPersonel.FullName;
                    }
                    else
                    {
                        Ticket.PersonelExternalId = string.Empty;
                        Ticket.PersonnelName = string.Empty;
                    }
                }
                OnPropertyChanged(nameof(SelectedPersonel));
            }
        }
        private KeyValueDto _selectedFaultType;
        public KeyValueDto SelectedFaultType
        {
            get
            {
                return _selectedFaultType;
            }
            set
            {
                // After Init finishes, a change here makes TicketDetailViewModel_PropertyChanged
                // reload the sub fault types, because that handler listens for this property's
                // name.
                SetProperty(ref _selectedFaultType, value);
            }
        }
        private KeyValueDto _selectedSubFaultType;
        public KeyValueDto SelectedSubFaultType
        {
            get
            {
                return _selectedSubFaultType;
            }
            set
            {
                // Drives the reload of the second-level sub fault types in the same way.
                SetProperty(ref _selectedSubFaultType, value);
            }
        }
        private KeyValueDto _selectedSecondSubFaultType;
        public KeyValueDto SelectedSecondSubFaultType
        {
            get
            {
                return _selectedSecondSubFaultType;
            }
            set
            {
                SetProperty(ref _selectedSecondSubFaultType, value);
            }
        }
        private bool _showNotes;
        public bool ShowNotes
        {
            get
            {
                return _showNotes;
            }
            set
            {
                _showNotes = value;
                OnPropertyChanged(nameof(ShowNotes));
            }
        }
        private string _note;
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
                OnPropertyChanged(nameof(Note));
            }
        }
        private bool showFaultTypes;
        /// <summary>
        /// Set by GetFaultTypes to whether any fault types were returned; the sub levels have their
        /// own flags, reset to false whenever a parent changes.
        /// </summary>
        public bool ShowFaultTypes
        {
            get => showFaultTypes;
            set
            {
                showFaultTypes = value;
                OnPropertyChanged(nameof(ShowFaultTypes));
            }
        }

        private bool showSubFaultTypes;
        public bool ShowSubFaultTypes
        {
            get => showSubFaultTypes;
            set
            {
                showSubFaultTypes = value;
                OnPropertyChanged(nameof(ShowSubFaultTypes));
            }
        }

        private bool showSecondSubFaultTypes;
        public bool ShowSecondSubFaultTypes
        {
            get => showSecondSubFaultTypes;
            set
            {
                showSecondSubFaultTypes = value;
                OnPropertyChanged(nameof(ShowSecondSubFaultTypes));
            }
        }


        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> TicketTypes { get; set; }
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> FaultTypes { get; set; }
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> SubFaultTypes { get; set; }
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> SecondSubFaultTypes { get; set; }
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> TicketStatus { get; set; }
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> Departments { get; set; }
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> Sections { get; set; }
        /// <summary>
        /// A fixed local list with ids 5 down to 1. GetTicketDetail picks from it with First, so a
        /// ticket whose PriorityId is not one of these ids makes First throw.
        /// </summary>
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> Priorities { get; set; } = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>()
        {
             new KeyValueDto{Id=5, Value = AppResources.NewTicketViewModel_CokDusuk},
             new KeyValueDto{Id=4, Value = AppResources.NewTicketViewModel_Dusuk},
             new KeyValueDto{Id=3, Value = AppResources.NewTicketViewModel_Orta},
             new KeyValueDto{Id=2, Value = AppResources.NewTicketViewModel_Yuksek},
             new KeyValueDto{Id=1, Value = AppResources.NewTicketViewModel_CokYuksek}
        };

        public ICommand PersonnelSelectedCommand { get; set; }
        public ICommand NavigateToSearchPersonnelCommand { get; set; }
        public ICommand UpdateCommand { get; set; }
        public ICommand AddNotePopupCommand { get; set; }
        public ICommand AddNoteCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand ChatCommand { get; set; }




        private readonly ITicketService TicketService;
        private readonly IPersonnelService PersonnelService;

        /// <summary>
        /// The collections are created before Init because Init's loaders append to them.
        /// InitCommands runs before Init so the commands exist. Init is async void, so the
        /// constructor returns before any data has loaded.
        /// </summary>
        public TicketDetailViewModel(Page currentPage, string ticketExternalId, ITicketService ticketService, SecurityGroupDto permission, IPersonnelService personnelService) : base(currentPage)
        {
            Permission = permission;
            TicketService = ticketService;
            CurrentTicketExternalId = ticketExternalId;
            PersonnelService = personnelService;
            TicketTypes = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
            FaultTypes = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
            SubFaultTypes = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
            SecondSubFaultTypes = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
            TicketStatus = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
            Departments = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
            Sections = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
            InitCommands();
            Init();

            // A PersonnelDto sent under "PersonnelSelected" goes through PersonnelSelectedCommand,
            // which sets SelectedPersonel and so writes the person into Ticket.
            Event.Subscribe<PersonnelDto>("PersonnelSelected", (PersonnelDto personnel) =>
            {
                PersonnelSelectedCommand.Execute(personnel);
            });
        }

        /// <summary>
        /// Reacts only to non-null selections. Setting a fault type back to null reloads nothing,
        /// so the child lists keep their last contents. This method is async void, so any exception
        /// from LoadData cannot be caught by whoever raised the event.
        /// </summary>
        private async void TicketDetailViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            if (e.PropertyName == nameof(SelectedFaultType))
            {
                if (SelectedFaultType != null)
                    await LoadData(usePartialLoading: false, usePageLoading: false, tasks: GetSubFaultTypes);
            }

            if (e.PropertyName == nameof(SelectedSubFaultType))
            {
                if (SelectedSubFaultType != null)
                    await LoadData(usePartialLoading: false, usePageLoading: false, tasks: GetSecondSubFaultTypes);
            }

        }

        public async void Init()
        {
            // Lookup lists load first because GetTicketDetail matches the ticket's ids against
            // them; the detail load is awaited only after they are filled.
            await LoadData(usePartialLoading: false, usePageLoading: true, tasks: new Func<Task>[] { GetTicketTypes, GetDepartments, GetSections, GetTicketStatus, GetFaultTypes });
            await LoadData(usePartialLoading: false, usePageLoading: true, tasks: new Func<Task>[] { GetTicketDetail });

            // Attached only after the detail load, so the selections GetTicketDetail restores do
            // not trigger reloads that would clear them. GetTicketDetail loads the sub lists
            // itself.
            PropertyChanged += TicketDetailViewModel_PropertyChanged;
        }


        public override void InitCommands()
        {
            PersonnelSelectedCommand = new Core.Base.CustomCommand(e =>
            {
                // Any argument that is not a PersonnelDto is ignored.
                if (e is PersonnelDto data)
                {
                    SelectedPersonel = data;
                }
            });
            NavigateToSearchPersonnelCommand = new Core.Base.CustomCommand(async () =>
            {
                await NavigationManager.NavigateToPersonnel();
            });
            UpdateCommand = new Core.Base.CustomCommand(async () =>
            {
                // A null Ticket still reaches UpdateTicket, which reports the missing data in an
                // error popup. Otherwise ValidateFields must pass before anything is sent.
                if (Ticket == null || Ticket.ValidateFields())
                {
                    await LoadData(usePartialLoading: true, usePageLoading: false, tasks: new Func<Task>[] { UpdateTicket });
                }
            });
            AddNotePopupCommand = new Core.Base.CustomCommand(async e =>
            {
                // Passing a note opens it for editing, but only while IsNew is true; notes that
                // already exist on the server return without opening the popup. Any other argument
                // opens an empty popup for a new note.
                if (e is TicketNoteDto editingNote)
                {
                    if (!editingNote.IsNew)
                    {
                        return;
                    }
                    else
                    {
                        _editedNote = editingNote;
                        Note = _editedNote.Text;
                    }
                }
                else
                {
                    _editedNote = null;
                    Note = null;
                }

                if (AddNotePopup == null)
                {
                    AddNotePopup = new AddNotePopup
                    {
                        BindingContext = this,
                    };
                }
                await CurrentPage.Navigation.PopAllPopupCustom();

                await CurrentPage.Navigation.PushPopupAsync(AddNotePopup, true);
            });
            CancelPopupCommand = new Core.Base.CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            // Three cases follow. When editing, empty text removes the note and non-empty text
            // replaces its text. When not editing, non-empty text appends a new note, and empty
            // text adds nothing. In every case the popup text is cleared, ShowNotes is recomputed
            // and the popup closes. Example: editing the only note and clearing its text removes
            // it, so ShowNotes becomes false.
            AddNoteCommand = new Core.Base.CustomCommand(() =>
            {
                if (_editedNote != null)
                {
                    if (string.IsNullOrEmpty(Note))
                    {
                        // Reference equality is used because every new note gets the same
                        // Guid.Empty id, so the id cannot tell one new note from another.
                        Ticket.Notes.Remove(Ticket.Notes.SingleOrDefault(x => ReferenceEquals(x, _editedNote)));
                    }
                    else
                    {
                        if (!Ticket.Notes.IsNullOrEmpty())
                        {
                            Ticket.Notes.SingleOrDefault(x => ReferenceEquals(x, _editedNote)).Text = Note;
                        }
                    }
                    _editedNote = null;
                }
                else if (!string.IsNullOrEmpty(Note))
                {
                    // Creates the collection when the ticket has no notes yet, so the first note
                    // can be added.
                    Ticket.Notes ??= new MvvmHelpers.ObservableRangeCollection<TicketNoteDto>();
                    Ticket.Notes.Add(new TicketNoteDto
                    {
                        NoteExternalId = Guid.Empty.ToString(),
                        Date = DateTime.Now,
                        Text = Note,
                        IsNew = true,
                    });
                }

                Note = null;
                ShowNotes = !Ticket.Notes.IsNullOrEmpty();
                CancelPopupCommand.Execute(null);
            });
            ChatCommand = new Core.Base.CustomCommand(async () =>
            {
                // Opens the message page for the loaded ticket's external id.
                await NavigationManager.NavigateTo(new TicketSendMessage(ticket.TicketExternalId), true);
            });

            base.InitCommands();
        }



        public async Task GetTicketStatus()
        {
            // Appends without clearing, so each call adds the statuses again; only Init calls it.
            foreach (var item in (await TicketService.GetTicketStatus()).Data)
            {
                TicketStatus.Add(item);
            }
        }
        public async Task GetTicketTypes()
        {
            var serviceResult = await TicketService.GetTicketTypes();
            if (serviceResult.Success && serviceResult.Data != null)
            {
                foreach (var item in serviceResult.Data)
                {
                    TicketTypes.Add(item);
                }
            }
        }

        public async Task GetFaultTypes()
        {
            var result = await TicketService.GetFaultTypes();
            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                // Ids are replaced with list positions, so three fault types get ids 0, 1 and 2.
                // Matching against the ticket uses ExternalId, so these ids serve only locally.
                for (int i = 0; i < result.Data.Count; i++)
                {
                    result.Data[i].Id = i;
                }

                FaultTypes.AddRange(result.Data);

                ShowFaultTypes = FaultTypes.Any();
            }
        }

        public async Task GetSubFaultTypes()
        {
            // Both child levels are reset before fetching, so a stale sub or second-sub selection
            // never survives a change of parent. Setting SelectedSubFaultType to null is ignored
            // by the change handler.
            SubFaultTypes.Clear();
            SelectedSubFaultType = null;
            ShowSubFaultTypes = false;

            SecondSubFaultTypes.Clear();
            SelectedSecondSubFaultType = null;
            ShowSecondSubFaultTypes = false;

            // With no parent external id, both child lists stay empty and hidden.
            if (string.IsNullOrEmpty(SelectedFaultType?.ExternalId))
                return;

            var result = await TicketService.GetSubFaultTypes(SelectedFaultType?.ExternalId);
            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                for (int i = 0; i < result.Data.Count; i++)
                {
                    result.Data[i].Id = i;
                }

                SubFaultTypes.AddRange(result.Data);

                ShowSubFaultTypes = SubFaultTypes.Any();
            }
        }

        public async Task GetSecondSubFaultTypes()
        {
            SecondSubFaultTypes.Clear();
            SelectedSecondSubFaultType = null;
            ShowSecondSubFaultTypes = false;

            // Both parent external ids are needed to fetch this level.
            if (string.IsNullOrEmpty(SelectedFaultType?.ExternalId) ||
                string.IsNullOrEmpty(SelectedSubFaultType?.ExternalId))
                return;

            var result = await TicketService.GetSecondSubFaultTypes(SelectedFaultType?.ExternalId, SelectedSubFaultType?.ExternalId);
            await ControlServiceResult(result);

            if (result != null && result.Success)
            {
                for (int i = 0; i < result.Data.Count; i++)
                {
                    result.Data[i].Id = i;
                }

                SecondSubFaultTypes.AddRange(result.Data);

                ShowSecondSubFaultTypes = SecondSubFaultTypes.Any();
            }
        }

        public async Task GetDepartments()
        {
            foreach (var item in (await TicketService.GetDepartments()).Data)
            {
                Departments.Add(item);
            }
        }
        public async Task GetSections()
        {
            foreach (var item in (await TicketService.GetSections()).Data)
            {
                Sections.Add(item);
            }
        }
        public async Task GetPersonnel()
        {
            // An empty id or the Guid.Empty string means no person is assigned, so no lookup is
            // made.
            if (Ticket != null && !string.IsNullOrEmpty(Ticket.PersonelExternalId) && Ticket.PersonelExternalId != Guid.Empty.ToString())
            {
                var personnelResult = await PersonnelService.GetPersonnel(Ticket.PersonelExternalId);
                if (personnelResult.Data != null)
                {
                    SelectedPersonel = personnelResult.Data;
                }
            }
        }
        public async Task GetTicketDetail()
        {
            var result = await TicketService.GetUnCompletedTicket(CurrentTicketExternalId);
            await ControlServiceResult(result);
            // A blank ticket is assigned before the result is checked, so after a failed load
            // Ticket is non-null and the setters that write into it have a target.
            Ticket ??= new TicketDetailDto();
            if (result.Success && result.Data != null)
            {
                Ticket = result.Data;

                ShowNotes = !result.Data.Notes.IsNullOrEmpty();
                // Each assignment goes through a setter that writes back into Ticket. Status and
                // type setters copy the matched item's Id into the ticket's Internal*Id values.
                SelectedStatus = TicketStatus.FirstOrDefault(c => c.Id == Ticket.StatusId);
                SelectedDepartment = Departments.FirstOrDefault(c => c.ExternalId == Ticket.DepartmentExternalId);
                SelectedSection = Sections.FirstOrDefault(c => c.Id == Ticket.SectionId);
                SelectedTicketType = TicketTypes.FirstOrDefault(c => c.Id == Ticket.TicketTypeId);
                SelectedFaultType = FaultTypes.FirstOrDefault(c => c.ExternalId == Ticket.FaultExternalId);
                SelectedPriority = Priorities.First(x => x.Id == Ticket.PriorityId);

                // The change handler is not attached yet, so the sub list is loaded here.
                // GetSubFaultTypes clears SelectedSubFaultType, which is why the stored sub type
                // is selected only after it returns.
                if (SelectedFaultType != null)
                {
                    await LoadData(usePartialLoading: false, usePageLoading: false, tasks: GetSubFaultTypes);

                    if (!string.IsNullOrEmpty(Ticket.TicketSubTypeExternalId))
                        SelectedSubFaultType = SubFaultTypes?.FirstOrDefault(c => c.ExternalId == Ticket?.TicketSubTypeExternalId);
                }

                // The same order for the second level: load the list first, then restore the
                // stored selection.
                if (SelectedSubFaultType != null)
                {
                    await LoadData(usePartialLoading: false, usePageLoading: false, tasks: GetSecondSubFaultTypes);

                    if (!string.IsNullOrEmpty(Ticket.TicketSecondSubTypeExternalId))
                        SelectedSecondSubFaultType = SecondSubFaultTypes?.FirstOrDefault(c => c.ExternalId == Ticket?.TicketSecondSubTypeExternalId);
                }

                await GetPersonnel();
            }
        }

        public async Task UpdateTicket()
        {
            if (Ticket == null)
            {
                await ShowErrorInformationPopup(AppResources.TicketDetailViewModel_EksikVeriGirdiniz);
                return;
            }

            // An empty department id is sent as the Guid.Empty string instead.
            Ticket.DepartmentExternalId = !string.IsNullOrEmpty(Ticket.DepartmentExternalId) ? Ticket.DepartmentExternalId : Guid.Empty.ToString();

            // Taken from the current selections; a level with nothing selected is sent as null.
            Ticket.FaultExternalId = SelectedFaultType?.ExternalId;
            Ticket.TicketSubTypeExternalId = SelectedSubFaultType?.ExternalId;
            Ticket.TicketSecondSubTypeExternalId = SelectedSecondSubFaultType?.ExternalId;

            var result = await TicketService.UpdateTicket(Ticket);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // On success the page is popped first. The events then ask the ticket lists and
                // dashboard to reload, and a two-second success toast is shown.
                await NavigationManager.PopAsync();

                Event.Send("TicketListRefresh");
                Event.Send("TicketListCompletedRefresh");
                Event.Send("DashboardRefresh");
                ShowSuccessToast(AppResources.TaskPageViewModel_IsKaydiBasariIle, TimeSpan.FromSeconds(2));
            }
        }
    }
}
