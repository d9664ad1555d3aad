/*
 * Loads one completed ticket by its external id and lets the user add, edit or delete unsaved
 * notes on it, then send them. The constructor stores its inputs and calls Init, which wires the
 * commands and loads the ticket through LoadData with GetTicketDetail. AddNotePopupCommand fills
 * Note and opens a popup bound to this view model. AddNoteCommand applies Note to Ticket.Notes and
 * closes the popup. SaveNoteCommand passes only the notes flagged IsNew to AddNote. ShowNotes and
 * ShowSaveButton are recomputed from Ticket.Notes after each change.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Utility;
using System;
using System.Linq;
using System.Windows.Input;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Ticket
{
    public class CompletedTicketDetailViewModel : BaseViewModel
    {
        private SecurityGroupDto _permission;
        private TicketDto _ticket;
        private bool _showNotes;
        private bool _showSaveButton;
        private string _note;
        /// <summary>
        /// Built on first use and reused for every later open, with this view model as its binding
        /// context.
        /// </summary>
        private AddNotePopup AddNotePopup;
        /// <summary>
        /// Holds the note being edited between opening the popup and confirming it; null means the
        /// popup adds a new note.
        /// </summary>
        private TicketNoteDto _editedNote;
        public SecurityGroupDto Permission
        {
            get => _permission;
            set
            {
                _permission = value;
                OnPropertyChanged();
            }
        }

        public TicketDto Ticket
        {
            get => _ticket;
            set
            {
                _ticket = value;
                OnPropertyChanged();
            }
        }
        public string CurrentTicketExternalId { get; set; }
        public bool ShowNotes
        {
            get => _showNotes;
            set
            {
                _showNotes = value;
                OnPropertyChanged();
            }
        }
        public bool ShowSaveButton
        {
            get => _showSaveButton;
            set
            {
                _showSaveButton = value;
                OnPropertyChanged();
            }
        }
        public string Note
        {
            get => _note;
            set
            {
                _note = value;
                OnPropertyChanged();
            }
        }
        public ICommand AddNoteCommand { get; set; }
        public ICommand SaveNoteCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand AddNotePopupCommand { get; set; }
        public ITicketService TicketService { get; set; }
        public CompletedTicketDetailViewModel(Page currentPage, string ticketExternalId, SecurityGroupDto permission, ITicketService ticketService) : base(currentPage)
        {
            Permission = permission;
            TicketService = ticketService;
            CurrentTicketExternalId = ticketExternalId;
            Init();
        }
        /// <summary>
        /// Init is async void, so the constructor does not wait for it. InitCommands runs before
        /// the first await, so every command exists by the time the constructor returns.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            await LoadData(false, true, GetTicketDetail);

            // Ticket stays null when the service call fails, because GetTicketDetail assigns it
            // only on success.
            if (Ticket == null)
            {
                IsPageEnabled = false;
            }
        }

        public override void InitCommands()
        {
            base.InitCommands();

            AddNotePopupCommand = new CustomCommand(async e =>
            {
                if (e is TicketNoteDto editedNote)
                {
                    // Only notes flagged IsNew can be edited; for any other note the command
                    // returns without opening the popup.
                    if (!editedNote.IsNew)
                    {
                        return;
                    }
                    _editedNote = editedNote;
                    Note = _editedNote.Text;
                }
                else
                {
                    // A null argument, or any argument that is not a note, opens the popup empty
                    // for a new note.
                    _editedNote = null;
                    Note = null;
                }

                if (AddNotePopup == null)
                {
                    AddNotePopup = new AddNotePopup()
                    {
                        BindingContext = this
                    };
                }

                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(AddNotePopup);
            });

            AddNoteCommand = new CustomCommand(() =>
            {
                // Edit mode finds the note by NoteExternalId. Empty text deletes the note;
                // otherwise its Text is replaced. SingleOrDefault throws if two notes share that
                // id.
                if (_editedNote != null)
                {
                    if (string.IsNullOrEmpty(Note))
                    {
                        Ticket.Notes.Remove(Ticket.Notes.SingleOrDefault(x => x.NoteExternalId == _editedNote.NoteExternalId));
                    }
                    else
                    {
                        Ticket.Notes.SingleOrDefault(x => x.NoteExternalId == _editedNote.NoteExternalId).Text = Note;
                    }
                    _editedNote = null;
                }
                else
                {
                    // In add mode empty text adds nothing. A new note gets a fresh Guid id, the
                    // local time and IsNew = true, so AddNote will send it.
                    if (!string.IsNullOrEmpty(Note))
                    {
                        Ticket.Notes ??= new System.Collections.ObjectModel.ObservableCollection<TicketNoteDto>();
                        Ticket.Notes.Add(new TicketNoteDto()
                        {
                            NoteExternalId = Guid.NewGuid().ToString(),
                            Date = DateTime.Now,
                            Text = Note,
                            IsNew = true
                        });
                    }
                }

                Note = null;
                ShowNotes = !Ticket.Notes.IsNullOrEmpty();
                // Example: two loaded notes and one new note give ShowNotes true and
                // ShowSaveButton true. Deleting the new note leaves ShowNotes true and turns
                // ShowSaveButton false.
                ShowSaveButton = ShowNotes && Ticket.Notes.Count(x => x.IsNew) > 0;
                // CancelPopupCommand is assigned further down, but it only runs when this command
                // runs, after InitCommands has finished.
                CancelPopupCommand.Execute(null);
            });

            SaveNoteCommand = new CustomCommand(async () =>
            {
                await LoadData(true, false, AddNote);
            });

            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
        }

        /// <summary>
        /// Passes the result to ControlServiceResult whether or not it succeeded. It does not touch
        /// ShowSaveButton, so the save button stays hidden until a note is added.
        /// </summary>
        public async System.Threading.Tasks.Task GetTicketDetail()
        {
            var result = await TicketService.GetCompletedTicket(CurrentTicketExternalId);

            await ControlServiceResult(result);
            if (result.Success)
            {
                Ticket = result.Data;
                ShowNotes = !result.Data.Notes.IsNullOrEmpty();
            }
        }
        /// <summary>
        /// Sends the ticket id with only the IsNew notes. On success it pops the page and shows a
        /// two-second toast; on failure the page and its notes stay as they are.
        /// </summary>
        public async System.Threading.Tasks.Task AddNote()
        {
            var matchedModel = new NoteCreateDto()
            {
                TicketExternalId = CurrentTicketExternalId,
                Notes = Ticket.Notes.Where(x => x.IsNew).ToList()
            };
            var result = await TicketService.SendTicketNoteDto(matchedModel);

            await ControlServiceResult(result);
            if (result.Success)
            {
                await NavigationManager.PopAsync();
                ShowSuccessToast(AppResources.CompletedTicketDetailViewModel_NotBasariylaKaydedilmistir, TimeSpan.FromSeconds(2));
            }
        }
    }
}
