/*
 * Drives a modal page that previews a tour route and starts it. The constructor wires the commands
 * and then fires off Init, which fetches the preview through the tours service and flags its final
 * control point. Starting calls the service again and rebuilds the returned control point list in
 * reverse with two local entries appended. It then saves the tour and swaps this modal for the
 * running-tour page, while closing just pops the modal.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    public class StartTourViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Route id passed unchanged to both the preview and start service calls.
        /// </summary>
        readonly string TourRouteId;
        readonly IToursService ToursService;
        TourRoutePreviewDto _tourRouteDetail;
        public TourRoutePreviewDto TourRouteDetail
        {
            get
            {
                return _tourRouteDetail;
            }
            set
            {
                _tourRouteDetail = value;
                OnPropertyChanged(nameof(TourRouteDetail));
            }
        }
        #endregion

        #region Commands
        public ICommand StartTourCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Commands are created before Init so they exist as soon as the page binds; Init is not
        /// awaited, so the preview arrives after the constructor returns.
        /// </summary>
        public StartTourViewModel(Page currentPage, string tourRouteId, IToursService toursService) : base(currentPage)
        {
            ToursService = toursService;
            TourRouteId = tourRouteId;
            InitCommands();
            Init();
        }
        #endregion

        #region Methods
        async void Init()
        {
            await LoadData(false, true, GetTourPreview);
        }
        public override void InitCommands()
        {
            StartTourCommand = new CustomCommand(async () =>
            {
                await LoadData(true, false, StartTour);
            });
            CloseCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PopModalAsync();
            });
            base.InitCommands();
        }

        public async Task GetTourPreview()
        {
            var result = await ToursService.GetTourPreview(TourRouteId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                TourRouteDetail = result.Data;
                // Null or empty control point lists are skipped, so no item gets flagged.
                if (TourRouteDetail?.ControlPoints != null && TourRouteDetail.ControlPoints.Any())
                {
                    TourRouteDetail.ControlPoints.Last().IsLastItem = true;
                }
            }
        }

        public async Task StartTour()
        {
            var result = await ToursService.StartTour(TourRouteId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // The service list is reversed and then the person and start entries are appended,
                // so points A, B, C become C, B, A, person, start.
                var controlPoints = new MvvmHelpers.ObservableRangeCollection<ControlPointInfoDto>(result.Data.ControlPoints.Reverse());

                // Both local entries use the empty guid as their id rather than an id from the
                // service.
                controlPoints.Add(new ControlPointInfoDto()
                {
                    ExternalId = Guid.Empty.ToString(),
                    Name = LoginProvider.GetUser()?.Fullname,
                    Status = ControlPointStatus.TourPerson
                });

                controlPoints.Add(new ControlPointInfoDto()
                {
                    ExternalId = Guid.Empty.ToString(),
                    Name = AppResources.TourStart,
                    Status = ControlPointStatus.TourStart,
                    ArrivalDate = DateTime.Now
                });

                result.Data.ControlPoints = controlPoints;
                await ToursService.SaveTourInfo(result.Data);
                // Popping first replaces this modal rather than stacking the running page on top
                // of it.
                await NavigationManager.PopModalAsync();
                await NavigationManager.PushModalAsync(new TourRunningPage(result.Data.ExternalId), false);
            }
            else
            {
                // Reached both when the call fails and when it succeeds but returns no data.
                ShowSuccessToast(AppResources.StartTourViewModel_TuraBaslarkenBirSorunla, TimeSpan.FromSeconds(3));
            }
        }
        #endregion
    }
}
