/*
 * Backs a modal that lists personnel grouped for display and returns the one the user taps. The
 * constructor stores the service, callback and tour flag, then Init builds the commands and starts
 * the first load. A search stores the text, resets paging and reloads through LoadListItems, which
 * fetches either the tour list or the paged unauthorized list and appends it to
 * UnauthorizedPersonnels.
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
    public class SearchPersonnelUnauthorizedViewModel : BaseViewModel, IListPagination
    {

        private ObservableRangeCollection<Utility.Grouping<string, PersonnelDto>> _unauthorizedPersonnels;
        private readonly IPersonnelService Service;
        private string SearchText { get; set; }
        private Action<object> OnSelect { get; set; }
        public bool IsFromTourPage { get; set; }




        public ObservableRangeCollection<Utility.Grouping<string, PersonnelDto>> UnauthorizedPersonnels
        {
            get { return _unauthorizedPersonnels; }
            set
            {
                _unauthorizedPersonnels = value;
                OnPropertyChanged(nameof(UnauthorizedPersonnels));
            }
        }
        public ICommand TabbedCommand { get; set; }
        public ICommand PopupModalCommand { get; set; }
        public ICommand SearchCommand { get; set; }
        #region Init
        public SearchPersonnelUnauthorizedViewModel(Page currentPage, Action<object> isSelectedAction, bool isFromTourPage, IPersonnelService service) : base(currentPage)
        {
            Service = service;
            UnauthorizedPersonnels = new ObservableRangeCollection<Utility.Grouping<string, PersonnelDto>>();
            IsFromTourPage = isFromTourPage;
            OnSelect = isSelectedAction;
            // Init is async void, so the constructor returns before the first load finishes and
            // its exceptions never reach the caller.
            Init();
        }
        public async void Init()
        {
            // Commands are created before the awaited load so they exist while the list is still
            // loading.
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
                       // A caller-supplied callback takes the selection; without one it is
                       // broadcast as a PersonnelSelected event.
                       if (OnSelect != null)
                           OnSelect(personnel);
                       else
                           Event.Send("PersonnelSelected", personnel);

                   }
                   // The modal closes even when the parameter is not a PersonnelDto and nothing
                   // was selected.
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
                    // SearchText is set before LoadData because LoadListItems reads it when
                    // building the paged query.
                    SearchText = value;
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });
            base.InitCommands();
        }
        #endregion
        public async Task LoadListItems()
        {
            ServiceResult<List<PersonnelDto>> result;
            if (IsFromTourPage)
            {
                // The tour call takes no search text or page number, so a search does not filter
                // this list.
                result = await Service.GetTourPersonnels();
            }
            else
            {
                result = await Service.GetUnAuthorizedPersonnels(SearchText, PageNumber);
            }
            await ControlServiceResult(result);
            if (result.Success)
            {
                // The result updates EndOfPage by reference first, then the tour case forces it
                // true because that call has no further pages.
                result.CheckIsLastPage(ref EndOfPage);

                if (IsFromTourPage)
                {
                    EndOfPage = true;
                }
                // Groups the new items using PersonnelFullName and NameSort, and passes whether a
                // search is running.
                UnauthorizedPersonnels.AddRange(result.Data, p => p.PersonnelFullName, group => group.NameSort, IsSearchRunning);
            }
        }

    }
}
