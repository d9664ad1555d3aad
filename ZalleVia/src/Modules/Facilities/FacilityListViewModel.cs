/*
 * Holds the facilities shown on the list page and fills them from IFacilityService. The
 * constructor creates an empty collection and then starts Init, which sets up TabbedCommand and
 * passes LoadListItems to the base LoadData. LoadListItems fetches the list, hands the result to
 * ControlServiceResult, and adds the items only when the call succeeds. Tapping a FacilityDto
 * navigates to a FacilityInfoView for that item.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Facilities
{
    public class FacilityListViewModel : BaseViewModel
    {
        #region Fields
        private ObservableRangeCollection<FacilityDto> _facilities;
        private readonly IFacilityService Service;

        #endregion

        #region Properties

        /// <summary>
        /// The setter raises PropertyChanged so that bindings follow a replaced collection. The
        /// constructor sets it before Init, so LoadListItems never adds to null.
        /// </summary>
        public ObservableRangeCollection<FacilityDto> Facilities { get => _facilities; set { _facilities = value; OnPropertyChanged(nameof(Facilities)); } }
        public ICommand TabbedCommand { get; set; }

        #endregion

        #region Constructer

        public FacilityListViewModel(Page currentPage, IFacilityService service) : base(currentPage)
        {
            Service = service;
            Facilities = new ObservableRangeCollection<FacilityDto>();

            // Init is async void and not awaited, so the constructor can return before the list
            // has loaded.
            Init();
        }

        #endregion

        #region Functions

        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems);            
        }

        public override void InitCommands()
        {
            // Any parameter that is not a FacilityDto is ignored.
            TabbedCommand = new CustomCommand(async (e) =>
            {
                if (e is FacilityDto selecteditem)
                {
                    await NavigationManager.NavigateTo(new FacilityInfoView(selecteditem), true);
                }
            });

            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            ServiceResult<List<FacilityDto>> result = await Service.GetFacilityList();
            await ControlServiceResult(result);

            if (result.Success)
            {
                // Adds to the existing items instead of replacing them; with the Add action,
                // MvvmHelpers raises one change notification for the whole range.
                Facilities.AddRange(result.Data, NotifyCollectionChangedAction.Add);
            }
        }

        #endregion
    }
}
