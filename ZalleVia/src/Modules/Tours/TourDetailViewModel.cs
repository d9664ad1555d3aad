/*
 * Loads one tour's detail into a bindable property and exposes a command that opens a
 * control-point activity page. The constructor stores the id and service, builds commands, then
 * starts the load without awaiting it, passing GetTourDetail to the base LoadData.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.ControlPoints;
using ZalleVia.Modules.Tours.Models;
using ZalleVia.Utility;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours
{
    public class TourDetailViewModel : BaseViewModel
    {
        private readonly string TourId;

        private TourDetailDto _tourDetail;
        public TourDetailDto TourDetail { get => _tourDetail; set { _tourDetail = value; OnPropertyChanged(nameof(TourDetail)); } }

        private readonly IToursService Service;

        public ICommand ControlPointDetailCommand { get; set; }

        public TourDetailViewModel(Page currentPage, string tourId, IToursService service) : base(currentPage)
        {
            Service = service;
            // Both fields must be set before Init, because the load it starts reads them.
            TourId = tourId;
            InitCommands();
            Init();
        }

        public async void Init()
        {
            await LoadData(true, true, GetTourDetail);
        }

        public override void InitCommands()
        {
            ControlPointDetailCommand = new CustomCommand(async (e) =>
            {
                var data = e as TourActivityDto;

                // A parameter that is not a TourActivityDto becomes null, so the tap is ignored.
                if (data != null && data.CanNavigateToDetail)
                {
                    await NavigationManager.PushModalAsync(new ControlPointActivityPage(data.ExternalId), true);
                }
            });
            base.InitCommands();
        }

        public async Task GetTourDetail()
        {
            var result = await Service.GetTourDetail(TourId);
            await ControlServiceResult(result);

            // ControlServiceResult sees every result, but TourDetail is replaced only on success,
            // so a failed call keeps the previous value.
            if (result.Success)
            {
                TourDetail = result.Data;

                if (TourDetail?.Activities != null && TourDetail.Activities.Any())
                {
                    // With three activities, only index 2 is flagged.
                    TourDetail.Activities.Last().IsLastItem = true;
                }
            }
        }
    }
}
