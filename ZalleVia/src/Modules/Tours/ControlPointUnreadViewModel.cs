using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class ControlPointUnreadViewModel : BaseViewModel
    {
        private readonly string TourId;
        private readonly DateTime ArrivalTime;
        private AddNotePopup AddNotePopup;
        private NfcHelpPopup NfcHelpPopup;
        private AddNotePopupModel _addNotePopupModel;
        private TourInfoDto _tourInfo;
        private ObservableRangeCollection<ControlPointInfoDto> _missingControlPoints;
        private ControlPointInfoDto _selectedControlPoint;
        private string _arrivalMoment;
        private readonly IToursService Service;
        public AddNotePopupModel AddNotePopupModel
        {
            get { return _addNotePopupModel; }
            set
            {
                SetProperty(ref _addNotePopupModel, value);
            }
        }

        public TourInfoDto TourInfo
        {
            get { return _tourInfo; }
            set
            {
                SetProperty(ref _tourInfo, value);
            }
        }

        public ObservableRangeCollection<ControlPointInfoDto> MissingControlPoints
        {
            get { return _missingControlPoints; }
            set
            {
                SetProperty(ref _missingControlPoints, value);
            }
        }
        public ControlPointInfoDto SelectedControlPoint
        {
            get { return _selectedControlPoint; }
            set
            {
                SetProperty(ref _selectedControlPoint, value);
            }
        }
        public string ArrivalMoment
        {
            get { return _arrivalMoment; }
            set
            {
                SetProperty(ref _arrivalMoment, value);
            }
        }

        #region Commands

        public ICommand ContinueTourCommand { get; set; }
        public ICommand AddNoteCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand ShowHelpCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand YesSelectionCommand { get; set; }
        public ICommand NoSelectionCommand { get; set; }

        #endregion

        public ControlPointUnreadViewModel(Page currentPage, string tourId, DateTime arrivalTime, IToursService service)
           : base(currentPage)
        {
            this.Service = service;
            this.TourId = tourId;
            this.ArrivalTime = arrivalTime;
            MissingControlPoints = new ObservableRangeCollection<ControlPointInfoDto>();
            InitCommands();
            Init();
        }

        /// <summary>
        /// The constructor does not wait for this method, so commands can run before TourInfo and
        /// AddNotePopupModel exist. The null checks in ContinueTourCommand cover that window.
        /// </summary>
        private async void Init()
        {
            await LoadData(false, true, GetTourInfo);
            // The popup model is built only after loading, so it gets the tour's predefined notes.
            // If the load fails, it receives null.
            this.AddNotePopupModel = new AddNotePopupModel(TourInfo?.Notes);
            AddNotePopupModel.SaveCommand = new CustomCommand(async () =>
            {
                // A custom note must pass validation before it replaces NoteText. If validation
                // fails, the popup stays open and HasNote is unchanged.
                if (AddNotePopupModel.IsCustomNote)
                {
                    
                    AddNotePopupModel.InternalDescription.Validate();
                    if (AddNotePopupModel.InternalDescription.IsValid)
                    {
                        AddNotePopupModel.NoteText = AddNotePopupModel.InternalDescription.Value;
                    }
                    else
                    {
                        return;
                    }
                }

                // HasNote is derived only from NoteText, so an empty note never counts as a note.
                AddNotePopupModel.HasNote = !string.IsNullOrEmpty(AddNotePopupModel.NoteText);
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);
            });

            AddNotePopupModel.DeleteCommand = new CustomCommand(async () =>
            {
                // Clears the text, the custom input and every predefined selection, so reopening
                // the popup starts empty and HasNote becomes false.
                AddNotePopupModel.NoteText = string.Empty;
                AddNotePopupModel.InternalDescription.Value = string.Empty;
                AddNotePopupModel.HasNote = !string.IsNullOrEmpty(AddNotePopupModel.NoteText);
                if (TourInfo?.Notes != null && TourInfo.Notes.Any())
                {
                    foreach (var note in TourInfo.Notes)
                    {
                        note.IsSelected = false;
                    }
                }

                await AddNotePopupModel.InternalDescription.ClearWarning();
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);
            });
        }

        public override void InitCommands()
        {
            CloseCommand = new CustomCommand(async () =>
            {
                await NavigateToRunningPage();
            });

            ContinueTourCommand = new CustomCommand(async () =>
            {
                if (SelectedControlPoint != null && SelectedControlPoint.HasControlQuestions)
                {
                    // True when a required question still has no answer, so the save is refused
                    // until every required question is answered.
                    var canSave = SelectedControlPoint.ControlQuestions.Any(x => x.IsRequired && x.SelectedAnswer == null);
                    if (canSave)
                        await ShowErrorInformationPopup(AppResources.ControlPointReadViewModel_KontrolListesindeYerAlan);
                    else
                    {
                        // HasNote is read through a nullable because the popup model may not exist
                        // yet. In that case, as when HasNote is false, the note-required error is
                        // shown.
                        var anyNote = AddNotePopupModel?.HasNote;
                        if (anyNote != null && anyNote.Value && SelectedControlPoint != null && TourInfo != null)
                        {
                            await LoadData(true, false, SaveControlPoint);
                        }
                        else
                        {
                            await ShowErrorInformationPopup(AppResources.ControlPointUnreadViewModel_NotEklemelisiniz);
                        }
                    }
                }
                else
                {
                    // Points without questions still need a selected point, a note and loaded tour
                    // data before saving.
                    var anyNote = AddNotePopupModel?.HasNote;
                    if (anyNote != null && anyNote.Value && SelectedControlPoint != null && TourInfo != null)
                    {
                        await LoadData(true, false, SaveControlPoint);
                    }
                    else
                    {
                        await ShowErrorInformationPopup(AppResources.ControlPointUnreadViewModel_NotEklemelisiniz);
                    }
                }
            });

            AddNoteCommand = new CustomCommand(async () =>
            {
                // The popup is created once and reused, so its bound state carries over between
                // openings.
                AddNotePopup ??= new AddNotePopup
                {
                    BindingContext = AddNotePopupModel,
                };

                // Closes any open popup first, so only one popup is on the stack at a time.
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await CurrentPage.Navigation.PushPopupAsync(AddNotePopup);
            });

            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            ShowHelpCommand = new CustomCommand(async () =>
            {
                // The help popup binds to this view model and is reused the same way as the note
                // popup.
                NfcHelpPopup ??= new NfcHelpPopup
                {
                    BindingContext = this,
                };

                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await CurrentPage.Navigation.PushPopupAsync(NfcHelpPopup);
            });

            YesSelectionCommand = new Command<object>(e =>
            {
                if (e is QuestionInfoDto question)
                {
                    if (question.Answers != null && question.Answers.Count > 1)
                    {
                        // Index 0 is the "yes" answer. Tapping the already chosen answer clears
                        // SelectedAnswer back to null, which makes a required question unanswered
                        // again. Questions with fewer than two answers are ignored.
                        question.SelectedAnswer = question.SelectedAnswer == question.Answers[0] ? null : question.Answers[0];
                        SelectedControlPoint.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId).Answers[0].IsSelected = true;
                        SelectedControlPoint.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId).Answers[1].IsSelected = false;
                    }
                }
            });

            NoSelectionCommand = new Command<object>(e =>
            {
                if (e is QuestionInfoDto question)
                {
                    if (question.Answers != null && question.Answers.Count > 1)
                    {
                        // Index 1 is the "no" answer, with the same toggle rule as the "yes"
                        // command.
                        question.SelectedAnswer = question.SelectedAnswer == question.Answers[1] ? null : question.Answers[1];
                        SelectedControlPoint.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId).Answers[1].IsSelected = true;
                        SelectedControlPoint.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId).Answers[0].IsSelected = false;
                    }
                }
            });

            base.InitCommands();
        }

        /// <summary>
        /// Closes this modal first, then opens the running tour page without animation, so the back
        /// stack does not return to this screen.
        /// </summary>
        public async Task NavigateToRunningPage()
        {
            await NavigationManager.PopModalAsync();
            await NavigationManager.PushModalAsync(new TourRunningPage(TourId), false);
        }

        public async Task GetTourInfo()
        {
            var result = await this.Service.GetTourInfo(TourId);
            await this.ControlServiceResult(result);
            if (result != null && result.Success && result.Data != null)
            {
                TourInfo = result.Data;
                // Shows the span between the tour start and the arrival as hours, minutes and
                // seconds. For example, 1 h 5 min 30 s shows as "01:05:30". Whole days are not
                // part of this format.
                ArrivalMoment = (TourInfo.StartTime - ArrivalTime).ToString(@"hh\:mm\:ss");
                if (TourInfo.HasControlPoints)
                {
                    // Only points still in the NotSet state can be reported as unread. Points that
                    // were already read or reported are left out of the list.
                    MissingControlPoints.AddRange(TourInfo.ControlPoints.Where(x => x.Status == ControlPointStatus.NotSet), NotifyCollectionChangedAction.Add);
                }
            }
        }
        public async Task SaveControlPoint()
        {
            // The point is marked Unread with the arrival time and note, written back into the
            // tour, and the whole tour is saved. The page returns to the running tour only when
            // the save succeeds. Otherwise it stays open.
            SelectedControlPoint.Status = ControlPointStatus.Unread;
            SelectedControlPoint.ArrivalDate = ArrivalTime;
            SelectedControlPoint.Note = AddNotePopupModel.NoteText;
            TourInfo.UpdateControlPoint(SelectedControlPoint);
            var result = await Service.SaveTourInfo(TourInfo);
            if (result != null && result.Success)
            {
                await NavigateToRunningPage();
            }
        }
    }
}
