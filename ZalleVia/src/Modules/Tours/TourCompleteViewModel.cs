/*
 * Drives the tour completion screen: the constructor wires commands and starts an async load that
 * fetches tour info and collects control points whose status is NotSet. Those missing points are
 * shown with a count, and each must get a note through a shared popup before the tour can be
 * finished. Finishing copies the notes back into the tour, then submits it, deletes the local copy
 * and uploads images in parallel. Last, it shows a success popup whose button navigates back to
 * the tours list.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using Autofac;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.Entities;
using static ZalleVia.Globalization.AppResources;

namespace ZalleVia.Modules.Tours
{
    public class TourCompleteViewModel : BaseViewModel
    {
        readonly string TourId;
        /// <summary>
        /// Built lazily on the first note request and reused afterwards, so its binding context
        /// stays the model present at that time.
        /// </summary>
        AddNotePopup AddNotePopup;

        AddNotePopupModel _addNotePopupModel;
        public AddNotePopupModel AddNotePopupModel
        {
            get => _addNotePopupModel;
            set => SetProperty(ref _addNotePopupModel, value);
        }

        TourInfoDto _tourInfo;
        public TourInfoDto TourInfo
        {
            get => _tourInfo;
            set => SetProperty(ref _tourInfo, value);
        }

        ObservableRangeCollection<ControlPointInfoDto> _missingControlPoints;
        public ObservableRangeCollection<ControlPointInfoDto> MissingControlPoints
        {
            get => _missingControlPoints;
            set => SetProperty(ref _missingControlPoints, value);
        }

        string _missingControlPointCount;
        public string MissingControlPointCount
        {
            get => _missingControlPointCount;
            set => SetProperty(ref _missingControlPointCount, value);
        }

        /// <summary>
        /// Unlike the SetProperty-backed properties, this setter and the one below raise change
        /// notifications even when the value is the same.
        /// </summary>
        string _arrivalTime;
        public string ArrivalTime
        {
            get => _arrivalTime;
            set
            {
                _arrivalTime = value;
                OnPropertyChanged(nameof(ArrivalTime));
            }
        }

        bool _hasMissingControlPoint;
        public bool HasMissingControlPoint
        {
            get => _hasMissingControlPoint;
            set
            {
                _hasMissingControlPoint = value;
                OnPropertyChanged(nameof(HasMissingControlPoint));
            }
        }

        public ICommand AddNoteCommand { get; set; }
        public ICommand FinishTourCommand { get; set; }
        public ICommand GoToMissingControlPointsCommand { get;  set; }

        readonly IToursService Service;

        public TourCompleteViewModel(Page currentPage, string tourId, IToursService service) : base(currentPage)
        {
            Service = service;
            TourId = tourId;

            InitCommands();

            // Init is async void, so the constructor returns before the data arrives and callers
            // cannot await the load.
            Init();
        }

        async void Init()
        {
            await LoadData(false, true,
                GetTourInfo);

            // Created only after the load completes; when no tour info arrived, the popup model
            // gets a null notes source.
            AddNotePopupModel = new AddNotePopupModel(TourInfo?.Notes);
        }

        public override void InitCommands()
        {
            AddNoteCommand = new CustomCommand((async e =>
            {
                var missingPoint = e as ControlPointInfoDto;
                // Ignores command parameters that are not control points and points already
                // completed.
                if (missingPoint != null && !missingPoint.IsCompleted)
                {
                    AddNotePopup ??= new AddNotePopup
                    {
                        BindingContext = AddNotePopupModel
                    };

                    await AddNotePopupModel.FillValues(missingPoint.Note);

                    // Replaced on every invocation, so a saved note goes to the point most
                    // recently opened and not to an earlier one.
                    AddNotePopupModel.SetMissingPointNote = (noteText) =>
                    {
                        missingPoint.Note = noteText;
                    };

                    // Closes any open popups first so the note popup is not stacked on another.
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await CurrentPage.Navigation.PushPopupAsync(AddNotePopup);
                }
            }));

            FinishTourCommand = new CustomCommand((async () =>
            {
                // All returns true on an empty list, so a tour with no missing points passes this
                // check when loaded.
                if (MissingControlPoints != null
                    && MissingControlPoints.All(x => x.HasNote)
                    && TourInfo != null)
                {
                    await LoadData(true, false, FinishTour);
                }
                else
                {
                    await ShowErrorInformationPopup(TourCompleteViewModel_TamamlanmamisNoktalarIcinNot);
                }
            }));

            GoToMissingControlPointsCommand = new CustomCommand((async () =>
            {
                await NavigationManager.PopModalAsync();
                await NavigationManager.PushModalAsync(new TourRunningPage(TourId), false);
            }));

            base.InitCommands();
        }

        public async Task GetTourInfo()
        {
            // ControlServiceResult is awaited before the success check, so it sees failed results
            // too.
            var result = await Service.GetTourInfo(TourId);

            await ControlServiceResult(result);

            if (result != null
                && result.Success
                && result.Data != null)
            {
                TourInfo = result.Data;

                // Reused if already created, and AddRange appends rather than replaces.
                MissingControlPoints ??= new ObservableRangeCollection<ControlPointInfoDto>();

                if(TourInfo.HasControlPoints)
                {
                    MissingControlPoints.AddRange(
                        TourInfo.ControlPoints?.Where(x => x.Status == ControlPointStatus.NotSet)
                        ?? Array.Empty<ControlPointInfoDto>());
                }

                HasMissingControlPoint = MissingControlPoints.Any();
                // For example, a tour whose five points include two with NotSet status gets "(2)";
                // with none, the label is empty.
                MissingControlPointCount = HasMissingControlPoint
                    ? string.Format("({0})", MissingControlPoints.Count)
                    : string.Empty;
            }
        }

        public async Task FinishTour()
        {
            // Writes the noted missing points back into the tour before submission, so the notes
            // travel with it.
            foreach (var missingPoint in MissingControlPoints)
                TourInfo.UpdateControlPoint(missingPoint);

            var result = await Service.FinishTour(TourInfo);

            await ControlServiceResult(result);

            if (result != null
                && result.Success
                && result.Data != null)
            {
                // The local tour copy is removed only after the server accepts the finish.
                await Service.DeleteTourInfo(TourInfo.ExternalId);

                ArrivalTime = result.Data;

                // Only points with at least one image byte get an upload; all uploads start at
                // once and are awaited together below.
                var uploadImageResults = (TourInfo.ControlPoints ?? Enumerable.Empty<ControlPointInfoDto>())
                    .Where(x => x.ImageBytes?.Any() == true)
                    .Select(controlPointInfo =>
                        Service.UploadControlPointImages(TourInfo.ExternalId,
                            new ControlPointImageDto
                            {
                                ExternalId = controlPointInfo.ExternalId,
                                Images = controlPointInfo.ImageBytes
                            })).ToList();

                if (uploadImageResults.Any())
                    await Task.WhenAll(uploadImageResults);

                // The button's command leaves the completion flow, opens a fresh tours page,
                // closes popups and pops the modal, in that order.
                await ShowInformationPopup("SuccessControlPointPopupIcon.svg",
                    string.Format(TourCompleteViewModel_TuruSuredeTamamladiniz, ArrivalTime),
                    ImageGallery_Tamam,
                    new CustomCommand(async () =>
                    {
                        await NavigationManager.GoBack();
                        await NavigationManager.NavigateTo(new ToursPage(), true);
                        await CurrentPage.Navigation.PopAllPopupCustom();
                        await NavigationManager.PopModalAsync();
                    }), TourInfo.Name);
            }
        }
    }
} 
