/*
 * Loads completed faults page by page from the fault service into an observable list that the page
 * binds to, and lets the list be refiltered to faults created by the current user. Init and
 * FilterList both hand LoadListItems to the base LoadData, and LoadListItems reads
 * IsOnlyCreatedByMe and PageNumber at the moment it runs. FilterList raises IsFilterRunning around
 * its load, so that load replaces the list instead of appending to it.
 */
using ZalleVia.Core;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Fault.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Plugin.FirebasePushNotification;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Modules.Fault
{
    public class CompletedFaultsViewModel : BaseViewModel, IListPagination
    {
        private ObservableRangeCollection<FaultDto> _faults;
        public ObservableRangeCollection<FaultDto> Faults
        {
            get { return _faults; }
            set
            {
                _faults = value;
                OnPropertyChanged("Faults");
            }
        }
        readonly IFaultService Service;
        bool IsFilterRunning { get; set; }
        bool IsOnlyCreatedByMe { get; set; }
        public CompletedFaultsViewModel(Page currentPage, bool isOnlyCreatedByme, IFaultService service) : base(currentPage)
        {
            Service = service;
            Faults = new ObservableRangeCollection<FaultDto>();
            // Set before Init runs, because the first load reads this flag and Service.
            IsOnlyCreatedByMe = isOnlyCreatedByme;
            Init();
        }

        public async void Init()
        {
            await LoadData(false, true, LoadListItems);
        }

        public async void FilterList(bool isOnlyCreatedByMe)
        {
            IsFilterRunning = true;
            IsOnlyCreatedByMe = isOnlyCreatedByMe;
            ResetPagination();
            await LoadData(true, false, LoadListItems);
            IsFilterRunning = false;
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetFaults(true, IsOnlyCreatedByMe, PageNumber);
            await ControlServiceResult(result);

            if (result.Success)
            {
                // EndOfPage is passed by reference so the result can mark that no further pages
                // remain.
                result.CheckIsLastPage(ref EndOfPage);
                // During a filter the list is cleared, so the new results replace the old ones;
                // ordinary page loads append to the existing items.
                if (IsFilterRunning)
                {
                    Faults.Clear();
                }
                Faults.AddRange(result.Data);
            }
        }
    }
    
}
