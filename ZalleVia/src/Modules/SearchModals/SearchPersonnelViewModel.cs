/*
 * Backs a modal that lists personnel grouped for display and hands back the chosen entry.
 * Construction stores the service, callback and tour flag, then Init creates the commands and runs
 * the first load. A search stores the text, resets paging and reloads through LoadListItems, which
 * reads either the tour list or the paged general list and appends the data to Personnels.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Personnel;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchPersonnelViewModel : BaseViewModel, IListPagination
    {

        private ObservableRangeCollection<Utility.Grouping<string, PersonnelDto>> _personnels;
        private readonly IPersonnelService Service;
        private Action<object> OnSelect { get; set; }
        private bool IsFromTourPage { get; set; }
        private string SearchText { get; set; }

        public ObservableRangeCollection<Utility.Grouping<string, PersonnelDto>> Personnels
        {
            get { return _personnels; }
            set
            {
                _personnels = value;
                OnPropertyChanged(nameof(Personnels));
            }
        }
        public ICommand TabbedCommand { get; set; }
        public ICommand PopupModalCommand { get; set; }  
        public ICommand SearchCommand { get; set; }

        public SearchPersonnelViewModel(Page currentPage, Action<object> isSelectedAction, bool isFromTourPage, IPersonnelService service) : base(currentPage)
        {
            Service = service;
            Personnels = new ObservableRangeCollection<Utility.Grouping<string, PersonnelDto>>();
            OnSelect = isSelectedAction;
            IsFromTourPage = isFromTourPage;
            // Init is async void, so the constructor returns before the first load completes and
            // its exceptions are not returned to the caller.
            Init();

        }

        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems);
        }
        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(
               async (e) =>
               {
                   if (e is PersonnelDto personnel)
                   {
                       // A supplied callback receives the selection; without one it is sent as a
                       // PersonnelSelected event.
                       if (OnSelect != null)
                           OnSelect(personnel);
                       else
                           Event.Send("PersonnelSelected", personnel);

                   }
                   // The modal is closed even if the parameter was not a PersonnelDto.
                   await NavigationManager.PopModalAsync();
               }
            );
            PopupModalCommand = new CustomCommand(
                async () =>
                {
                    await NavigationManager.PopModalAsync();
                }
            );

            SearchCommand = new CustomCommand(async e =>
            {
                if (e is string value)
                {
                    StartSearch();
                    // The text and paging are reset before LoadData so the query starts from the
                    // new search instead of continuing the previous pages.
                    SearchText = value;
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });
            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            ServiceResult<List<PersonnelDto>> result;
            if (IsFromTourPage)
            {
                // The tour call ignores SearchText and PageNumber.
                result = await Service.GetTourPersonnels();
            }
            else
            {
                result = await Service.GetPersonnels(SearchText, PageNumber);
            }
            await ControlServiceResult(result);
            if (result.Success)
            {
                // EndOfPage is passed by reference so the result can mark the last page.
                result.CheckIsLastPage(ref EndOfPage);

                // Groups the new items using PersonnelFullName and NameSort, passing whether a
                // search is running.
                Personnels.AddRange(result.Data, p => p.PersonnelFullName, group => group.NameSort, IsSearchRunning);

            }
        }

    }
}
