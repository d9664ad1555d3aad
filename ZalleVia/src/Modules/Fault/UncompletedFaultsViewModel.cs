/*
 * Lists uncompleted faults page by page, optionally limited to those created by the current user.
 * Init loads the first page. FilterList switches the filter, resets paging and reloads.
 * LoadListItems fetches the current page and appends it, marking the end of the list when the last
 * page is reached.
 */
namespace ZalleVia.Modules.Fault
{
    using ZalleVia.Core;
    using ZalleVia.Core.ViewModel;
    using ZalleVia.Modules.Fault.Models;
    using ZalleVia.Utility;
    using MvvmHelpers;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public class UncompletedFaultsViewModel : Core.ViewModel.BaseViewModel, IListPagination
    {
        #region Fields
        private readonly IFaultService Service;
        private ObservableRangeCollection<FaultDto> _faults;

        bool IsFilterRunning { get; set; }
        bool IsOnlyCreatedByMe { get; set; }

        public ObservableRangeCollection<FaultDto> Faults
        {
            get => _faults;
            set
            {
                _faults = value;
                OnPropertyChanged(nameof(Faults));
            }
        }
        #endregion

        #region Ctor

        public UncompletedFaultsViewModel(Page currentPage, bool isOnlyCreatedByMe, IFaultService service) : base(currentPage)
        {
            Service = service;
            Faults = new ObservableRangeCollection<FaultDto>();
            IsOnlyCreatedByMe = isOnlyCreatedByMe;
            Init();
        }

        #endregion

        #region Methodes

        public async void Init() => await LoadData(false, true, LoadListItems);

        /// <summary>
        /// IsFilterRunning tells LoadListItems to clear the old rows before adding the new page. It
        /// is reset after the load, so later page loads append again.
        /// </summary>
        public async void FilterList(bool isOnlyCreatedByMe)
        {
            IsFilterRunning = true;
            IsOnlyCreatedByMe = isOnlyCreatedByMe;
            ResetPagination();
            await LoadData(true, false, LoadListItems);
            IsFilterRunning = false;
        }

        /// <summary>
        /// Requests PageNumber with false as the first argument and the current ownership filter.
        /// CheckIsLastPage updates EndOfPage through a ref argument. On failure, Faults is left
        /// unchanged.
        /// </summary>
        public async Task LoadListItems()
        {
            var result = await Service.GetFaults(false, IsOnlyCreatedByMe, PageNumber);
            await ControlServiceResult(result);
            if (result.Success)
            {
                result.CheckIsLastPage(ref EndOfPage);
                if (IsFilterRunning)
                {
                    Faults.Clear();
                }
                Faults.AddRange(result.Data);
            }
        }
        #endregion
    }

}
