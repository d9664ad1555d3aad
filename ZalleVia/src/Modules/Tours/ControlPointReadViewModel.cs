/*
 * Loads a tour through the service, picks the checkpoint whose id was given, and stamps it with
 * the arrival time and the time elapsed since the tour started. The Yes/No commands record answers
 * to the checkpoint's questions. The continue command stops while any required question is
 * unanswered. Otherwise it marks the checkpoint read, saves the whole tour and returns to the
 * running-tour page.
 */
using ZalleVia.Core.Base;
using ZalleVia.Globalization;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using System;
using System.Linq;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class ControlPointReadViewModel : Core.ViewModel.BaseViewModel
    {
        readonly string TourId = null;
        readonly string ControlPointId = null;
        readonly DateTime ArrivalTime;

        TourInfoDto _tourInfo;
        ControlPointInfoDto _controlPoint;

        readonly IToursService Service;
        public TourInfoDto TourInfo
        {
            get => _tourInfo;
            set => SetProperty(ref _tourInfo, value);
        }
        public ControlPointInfoDto ControlPoint
        {
            get => _controlPoint;
            set => SetProperty(ref _controlPoint, value);
        }
        public System.Windows.Input.ICommand ContinueTourCommand { get; set; }
        public System.Windows.Input.ICommand CloseCommand { get; set; }

        public System.Windows.Input.ICommand YesSelectionCommand { get; set; }
        public System.Windows.Input.ICommand NoSelectionCommand { get; set; }
        public ControlPointReadViewModel(Page currentPage, string tourId, string controlPointId,DateTime arrivalTime, IToursService service) : base(currentPage)
        {
            Service = service;
            TourId = tourId;
            ControlPointId = controlPointId;
            ArrivalTime = arrivalTime;
            // The fields are set before Init because GetTourInfo reads TourId, ControlPointId and
            // ArrivalTime, and the commands are built before loading starts.
            InitCommands();
            Init();
        }
        /// <summary>
        /// This is async void called from the constructor, so the constructor returns before
        /// loading ends and TourInfo and ControlPoint stay null until then.
        /// </summary>
        private async void Init()
        {
            await LoadData(false, true, GetTourInfo);
        }
        public override void InitCommands()
        {
            CloseCommand = new CustomCommand(async () => { await NavigateToTourRunning(); });

            ContinueTourCommand = new CustomCommand(async () =>
            {
                // Questions are checked only when the checkpoint has them; if any required
                // question has no SelectedAnswer, the popup is shown and nothing is saved.
                if (ControlPoint.HasControlQuestions)
                {
                    if (ControlPoint.ControlQuestions.Any(x => x.IsRequired && x.SelectedAnswer == null))
                    {
                        await ShowErrorInformationPopup(AppResources.ControlPointReadViewModel_KontrolListesindeYerAlan);
                        return;
                    }
                }
                await LoadData(true, false, SaveControlPoint);
            });

            this.YesSelectionCommand = new Xamarin.Forms.Command((object e) =>
            {
                var question = e as QuestionInfoDto;
                if (question != null && question.Answers != null && question.Answers.Any())
                {
                    // Tapping Yes on a question already answered Yes clears the answer; otherwise
                    // the first answer is selected. The same question, found in ControlPoint by
                    // ExternalId, then gets its first answer flagged selected and its second
                    // unselected.
                    question.SelectedAnswer = question.SelectedAnswer == question.Answers[0] ? null : question.Answers[0];
                    ControlPoint.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId).Answers[0].IsSelected = true;
                    ControlPoint.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId).Answers[1].IsSelected = false;
                }
            });

            this.NoSelectionCommand = new Xamarin.Forms.Command((object e) =>
            {
                var question = e as QuestionInfoDto;
                if (question != null && question.Answers != null && question.Answers.Any())
                {
                    // This mirrors Yes with the second answer: a repeat tap clears SelectedAnswer,
                    // and the IsSelected flags are set the other way round.
                    question.SelectedAnswer = question.SelectedAnswer == question.Answers[1] ? null : question.Answers[1];
                    ControlPoint.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId).Answers[1].IsSelected = true;
                    ControlPoint.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId).Answers[0].IsSelected = false;
                };
            });

            base.InitCommands();
        }
        public async System.Threading.Tasks.Task NavigateToTourRunning()
        {
            // Closes the current modal and opens a new TourRunningPage for the same tour in its
            // place.
            await NavigationManager.PopModalAsync();
            await NavigationManager.PushModalAsync(new TourRunningPage(TourId), false);
        }
        public async System.Threading.Tasks.Task GetTourInfo()
        {
            var result = await Service.GetTourInfo(TourId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                
                TourInfo = result.Data;
                // If no checkpoint matches the ExternalId, ControlPoint is null and no arrival
                // data is set.
                ControlPoint = TourInfo.ControlPoints.FirstOrDefault(x => x.ExternalId == ControlPointId);
                if (ControlPoint != null)
                {
                    ControlPoint.ArrivalDate = ArrivalTime;
                    // For example, a start of 09:00:00 and an arrival of 10:15:30 give "01:15:30";
                    // hh shows only the hours part of the TimeSpan, not days.
                    ControlPoint.ArrivalMoment =
                        (ControlPoint.ArrivalDate.Value - TourInfo.StartTime).ToString(@"hh\:mm\:ss");
                }
            }            
        }
        public async System.Threading.Tasks.Task SaveControlPoint()
        {
            // A QR-read checkpoint gets ReadWithQR and any other gets Read, and the updated
            // checkpoint is written back into TourInfo before the whole tour is saved.
            ControlPoint.Status = ControlPoint.IsQr
                ? ControlPointStatus.ReadWithQR
                : ControlPointStatus.Read;
            TourInfo.UpdateControlPoint(ControlPoint);
            var result = await Service.SaveTourInfo(TourInfo);
            // Only a successful save leaves the page.
            if (result.Success)
            {
                await NavigateToTourRunning();
            }       
        }
    }
}
