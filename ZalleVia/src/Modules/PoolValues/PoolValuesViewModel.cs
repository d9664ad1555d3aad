/*
 * Drives the pool-values list screen. On construction it wires the commands and hands the record
 * loader and the facility loader to the base class's LoadData. LoadListItems serves
 * IListPagination: it fetches the page at PageNumber, appends it or replaces the list while a
 * search runs, and lets the result set EndOfPage. Tapping a record opens NewPoolValuePage for its
 * ExternalId. Starting a new record requires facilities to have loaded and to be non-empty;
 * otherwise an information popup is shown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.PoolValues.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Xamarin.Forms;

namespace ZalleVia.Modules.PoolValues
{
    public class PoolValuesViewModel : BaseViewModel, IListPagination
    {
        private List<PoolFacilityDto> _facilities;
        private ObservableRangeCollection<PoolValueDto> _poolValues;
        private readonly IPoolValuesService Service;

        public ObservableRangeCollection<PoolValueDto> PoolValues
        {
            get => _poolValues;
            set
            {
                _poolValues = value;
                OnPropertyChanged(nameof(PoolValues));
            }
        }

        public List<PoolFacilityDto> Facilities
        {
            get => _facilities;
            set
            {
                _facilities = value;
                OnPropertyChanged(nameof(Facilities));
            }
        }

        public ICommand DetailCommand { get; set; }
        public ICommand NewPoolValueCommand { get; set; }

        public PoolValuesViewModel(Page currentPage, IPoolValuesService service) : base(currentPage)
        {
            Service = service;

            PoolValues = new ObservableRangeCollection<PoolValueDto>();

            // Init is async void, so the constructor returns before any data has arrived.
            Init();
        }

        private async void Init()
        {
            InitCommands();

            await LoadData(false, true, LoadListItems, GetFacilities);
        }

        public override void InitCommands()
        {
            base.InitCommands();

            // A command parameter that is not a PoolValueDto is ignored.
            DetailCommand = new CustomCommand(async e =>
            {
                if (e is PoolValueDto item)
                {
                    await NavigationManager.NavigateTo(new NewPoolValuePage(item.ExternalId), true);
                }
            });

            NewPoolValueCommand = new CustomCommand(async () =>
            {
                // Facilities stays null until GetFacilities succeeds with data. An empty list also
                // shows the popup instead of navigating.
                if (Facilities != null && Facilities.Count > 0)
                {
                    await NavigationManager.NavigateTo(new NewPoolValuePage(), true);
                }
                else
                {
                    await ShowInformationPopup("InformationIcon.svg",
                        Globalization.AppResources.PoolValues_HavuzDegerleriGirebilmenizIcin);
                }
            });
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetPoolValues(PageNumber);

            await ControlServiceResult(result);

            // On failure or null data, the list is left unchanged once ControlServiceResult has
            // handled the result.
            if (result.Success && result.Data != null)
            {
                // EndOfPage is passed by ref so the result can set the flag that stops further
                // paging.
                result.CheckIsLastPage(ref EndOfPage);

                // During a search, the old items are cleared so the fetched page replaces the list
                // instead of extending it.
                if (IsSearchRunning)
                {
                    PoolValues.Clear();
                }

                PoolValues.AddRange(result.Data);
            }
        }

        public async Task GetFacilities()
        {
            var result = await Service.GetFacilities();

            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                // The whole list is replaced, and NewPoolValueCommand checks it before navigating.
                Facilities = result.Data;
            }
        }
    }
}
