/*
 * Backs a modal that lists the apartments of one block and lets the user filter them by name and
 * pick one. The constructor sets up the commands and then starts an asynchronous load that fills
 * both the displayed Apartments collection and the unfiltered OriginalApartments list. Each search
 * rebuilds Apartments from that unfiltered list, so a narrow search can be widened again. Picking
 * an apartment closes the modal and sends it as an "ApartmentSelected" event.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchApartmentViewModel : BaseViewModel
    {
        ObservableRangeCollection<SearchApartmentDto> _apartments;
        public ObservableRangeCollection<SearchApartmentDto> Apartments
        {
            get { return _apartments; }
            set
            {
                _apartments = value;
                OnPropertyChanged(nameof(Apartments));
            }
        }
        public ICommand TabbedCommand { get; set; }
        public ICommand PopupModalCommand { get; set; }
        public ICommand SearchCommand { get; set; }
        readonly ISearchApartmentService Service;
        string SearchText { get; set; }
        string BlockExternalId { get; set; }
        /// <summary>
        /// Holds every loaded apartment: only LoadListItems adds to it, and the search reads from
        /// it.
        /// </summary>
        List<SearchApartmentDto> OriginalApartments { get; set; }

        public SearchApartmentViewModel(Page currentPage, string blockExternalId, ISearchApartmentService service) : base(currentPage)
        {
            Service = service;
            OriginalApartments = new List<SearchApartmentDto>(); ;
            Apartments = new ObservableRangeCollection<SearchApartmentDto>(); ;
            BlockExternalId = blockExternalId;
            // Commands are set up before loading starts. Init is async void, so the constructor
            // returns without waiting for the data.
            InitCommands();
            Init();
        }

        public async void Init()
        {
            await LoadData(true, true, LoadListItems);
        }

        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(async e =>
            {
                // The modal closes before the event is sent. A parameter that is not a
                // SearchApartmentDto closes it and sends nothing.
                await NavigationManager.PopModalAsync();

                var model = e as SearchApartmentDto;
                if (model != null)
                {
                    Event.Send("ApartmentSelected", model);
                }
            });
            PopupModalCommand = new CustomCommand(async e => await NavigationManager.PopModalAsync());
            SearchCommand = new CustomCommand(e =>
            {
                string text = e as string;
                // A non-string parameter also becomes null here, so the search is skipped.
                if (text == null) return;

                IsSearchRunning = true;

                ResetPagination();

                SearchText = text;

                var sourceList = OriginalApartments;

                // Case-insensitive substring match: "b2" matches "Block B2 - 5", and an empty text
                // matches every apartment, which restores the full list.
                var filtered = sourceList.Where(c => c.ApartmentName.ToLower().Contains(SearchText.ToLower()));

                Apartments.Clear();
                Apartments.AddRange(filtered, NotifyCollectionChangedAction.Add);

                IsSearchRunning = false;
            });

            base.InitCommands();
        }

        #region Methods
        public async Task LoadListItems()
        {
            // call service in here, update items accordingly to response

            ServiceResult<List<SearchApartmentDto>> result = await Service.GetApartments(BlockExternalId);
            await ControlServiceResult(result);

            if (result.Success)
            {
                result.CheckIsLastPage(ref EndOfPage);
                // Each successful load appends the same data to both lists.
                Apartments.AddRange(result.Data);

                OriginalApartments.AddRange(result.Data);
            }
        }
        #endregion
    }
}
