/*
 * Backs the meter readings list. On construction it wires the commands and loads the first page
 * from IMeterReadingService, and later pages are appended to MeterReadings. The search command
 * stores the text, resets paging and reloads through the same LoadListItems path. That path clears
 * the list first while a search is running, so search results replace the list rather than extend
 * it. The detail and new commands only navigate to NewMeterReadingPage, and the detail command
 * passes the selected reading's ExternalId.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.MeterReadings.Models;
using ZalleVia.Utility;
using MvvmHelpers;

namespace ZalleVia.Modules.MeterReadings
{
    public class MeterReadingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Passed to every GetMeterReadings call, so it also filters later page loads, not just the
        /// search that set it.
        /// </summary>
        private string SearchText
        {
            get;
            set;
        }

        ObservableRangeCollection<MeterReadingDto> _meterReadings;
        public ObservableRangeCollection<MeterReadingDto> MeterReadings
        {
            get => _meterReadings;
            set
            {
                _meterReadings = value;
                OnPropertyChanged(nameof(MeterReadings));
            }
        }
        readonly IMeterReadingService Service;

        public System.Windows.Input.ICommand SearchCommand { get; set; }

        public System.Windows.Input.ICommand DetailCommand { get; set; }

        public System.Windows.Input.ICommand NewMeterReadingCommand { get; set; }

        public MeterReadingsViewModel(Xamarin.Forms.Page currentPage, IMeterReadingService service) : base(currentPage)
        {
            Service = service;
            MeterReadings = new ObservableRangeCollection<MeterReadingDto>();
            Init();
        }

        /// <summary>
        /// This is async void, so the constructor returns before the first load finishes and the
        /// caller cannot await it.
        /// </summary>
        private async void Init()
        {
            InitCommands();
            await LoadData(false, true, LoadListItems);
        }

        public override void InitCommands()
        {
            base.InitCommands();
            SearchCommand = new CustomCommand(async (e) =>
                {
                    if (e is string text)
                    {
                        StartSearch();
                        // Set before ResetPagination and LoadData so the reload queries with the
                        // new text, starting from the first page.
                        SearchText = text;
                        ResetPagination();
                        await LoadData(false, false, LoadListItems);
                        EndSearch();
                    }
                });

            DetailCommand = new CustomCommand(async (e) =>
            {
                if (e is MeterReadingDto meterReading)
                {
                    await NavigationManager.NavigateTo(new NewMeterReadingPage(meterReading.ExternalId), false);
                }
            });

            NewMeterReadingCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewMeterReadingPage(), true);
            });
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetMeterReadings(SearchText, PageNumber);

            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                // Updates the base class's EndOfPage from this result through the ref argument.
                result.CheckIsLastPage<List<MeterReadingDto>>(ref EndOfPage);

                if (IsSearchRunning)
                {
                    MeterReadings.Clear();
                }

                MeterReadings.AddRange(result.Data);
            }
        }
    }
}
