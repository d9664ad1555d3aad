/*
 * View model for a popup where the user picks a note from a preset list, or types free text after
 * choosing the localized "other" entry. FillValues resets the state, then either selects the
 * matching preset or switches to custom mode with the text placed in InternalDescription.
 * SelectCommand follows the user's choice. SaveCommand validates custom text, sets HasNote, passes
 * the final text to SetMissingPointNote and closes all popups. DeleteCommand passes an empty
 * string to the same callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalleVia.Core.Base;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Rg.Plugins.Popup.Extensions;

namespace ZalleVia.Modules.Tours
{
    public class AddNotePopupModel:BindableBase
    {
        private ObservableRangeCollection<Entities.SelectableKeyValueDto> _notes;

        private string _noteText;
        private bool _hasNote;
        private bool _isCustomNote;

        /// <summary>
        /// Receives the note text on save, or an empty string on delete; it is invoked
        /// null-conditionally, so if it is unset, nothing is delivered.
        /// </summary>
        public Action<string> SetMissingPointNote { get; set; }
        /// <summary>
        /// Holds the custom text; it is checked against a not-null-or-empty rule only when saving
        /// in custom mode.
        /// </summary>
        public Core.Validation.ValidatableProperty<string> InternalDescription { get; set; }

        public ObservableRangeCollection<Entities.SelectableKeyValueDto> Notes
        {
            get { return _notes; }
            set { _notes = value; OnPropertyChanged(nameof(Notes)); }
        }

        public string NoteText
        {
            get { return _noteText; }
            set
            {
                _noteText = value;
                OnPropertyChanged(nameof(NoteText));
            }
        }

        public bool HasNote
        {
            get { return _hasNote; }
            set
            {
                _hasNote = value;
                OnPropertyChanged(nameof(HasNote));
            }
        }

        public bool IsCustomNote
        {
            get { return _isCustomNote; }
            set
            {
                _isCustomNote = value;
                OnPropertyChanged(nameof(IsCustomNote));
            }
        }

        public System.Windows.Input.ICommand CancelCommand { get; set; }
        public System.Windows.Input.ICommand SaveCommand { get; set; }
        public System.Windows.Input.ICommand SelectCommand { get; set; }
        public System.Windows.Input.ICommand DeleteCommand { get; set; }

        public AddNotePopupModel(IList<Entities.SelectableKeyValueDto> notes)
        {
            // A null list gives an empty collection.
            Notes = notes != null ? new ObservableRangeCollection<Entities.SelectableKeyValueDto>(notes) : new ObservableRangeCollection<Entities.SelectableKeyValueDto>();
            InternalDescription = new Core.Validation.ValidatableProperty<string>(false, false);
            InternalDescription.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.FeedbackPageViewModel_AciklamaAlaniBosOlmamalidir });

            InitCommands();
        }

        private void InitCommands()
        {
            CancelCommand = new Command(async () =>
            {
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);
            });

            SelectCommand = new Command(async (e) =>
            {
                if (e is Entities.SelectableKeyValueDto note)
                {
                    // Every selection clears the custom text, so choosing "other" again starts
                    // with an empty field.
                    InternalDescription.Value = string.Empty;
                    // Custom mode depends on the entry's value equalling the localized "other"
                    // resource string exactly.
                    IsCustomNote = note.Value == AppResources.TicketExtensions_Diger;
                    if (!IsCustomNote)
                    {
                        NoteText = note.Value;
                        // For a preset, any warning left from earlier custom text is cleared; in
                        // custom mode NoteText keeps its earlier value until save.
                        await InternalDescription.ClearWarning();
                    }
                }
            });

            SaveCommand = new Command(async () =>
            {
                // An invalid custom text returns early, so the popup stays open and the callback
                // is not called.
                if (IsCustomNote)
                {
                    InternalDescription.Validate();
                    if (InternalDescription.IsValid)
                    {
                        NoteText = InternalDescription.Value;
                    }
                    else
                    {
                        return;
                    }
                }

                // For a preset, NoteText comes from SelectCommand or FillValues; an empty value
                // makes HasNote false.
                HasNote = !string.IsNullOrEmpty(NoteText);
                SetMissingPointNote?.Invoke(NoteText);
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);
            });

            DeleteCommand = new Command(async () =>
            {
                // Delete leaves NoteText and HasNote unchanged in this model.
                SetMissingPointNote?.Invoke(string.Empty);
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);
            });
        }

        private async Task ClearValues()
        {
            NoteText = string.Empty;
            InternalDescription.Value = string.Empty;
            // This is always false here, because NoteText was just emptied.
            HasNote = !string.IsNullOrEmpty(NoteText);
            IsCustomNote = false;
            foreach (var note in Notes)
                note.IsSelected = false;
            await InternalDescription.ClearWarning();
        }

        public async Task FillValues(string noteText)
        {
            // Resetting first means no earlier selection or custom text survives into the new
            // fill.
            await ClearValues();
            if (string.IsNullOrEmpty(noteText))
            {
                HasNote = false;
                return;
            }
            // Matching is exact, so the text "Closed" selects an entry whose value is "Closed";
            // any other text goes to custom mode.
            var foundNote = Notes.FirstOrDefault(x => x.Value == noteText);
            if (foundNote != null)
            {
                NoteText = noteText;
                foundNote.IsSelected = true;
                HasNote = true;
            }
            else
            {
                // First throws InvalidOperationException unless the list contains an entry whose
                // value equals the "other" label.
                Notes.First(x => x.Value == AppResources.TicketExtensions_Diger).IsSelected = true;
                IsCustomNote = true;
                InternalDescription.Value = noteText;
                HasNote = true;
            }
        }
    }
}
