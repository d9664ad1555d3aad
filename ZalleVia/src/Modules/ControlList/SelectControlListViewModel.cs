/*
 * Drives a modal picker that chooses a control list for one control point. The constructor stores
 * the point id, the current list and the callback, builds the commands, and then starts loading
 * without awaiting it. LoadListItems fetches the lists, puts a localized placeholder entry first
 * and flags the current choice. CompleteCommand reports the flagged entry through the callback
 * before closing, while CloseCommand closes without reporting anything.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Globalization;
using ZalleVia.Core.Service;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Utility;

using MvvmHelpers;

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;


namespace ZalleVia.Modules.ControlList
{
    public class SelectControlListViewModel : BaseViewModel, IListPagination
    {
        private ObservableRangeCollection<ControlListDto> _controlLists;
        private Action<string, ControlListDto> OnSelect { get; set; }

        private string ControlPointId { get; set; }
        private string SearchText { get; set; }

        private ControlListDto SelectedControlListPost { get; set; }

        public ObservableRangeCollection<ControlListDto> ControlLists
        {
            get => _controlLists;
            set
            {
                _controlLists = value;
                OnPropertyChanged(nameof(ControlLists));
            }
        }

        public ICommand CloseCommand { get; set; }
        public ICommand CompleteCommand { get; set; }

        private readonly IControlListService Service;
        public SelectControlListViewModel(Page currentPage, string controlPointId, ControlListDto selectedControlList, Action<string, ControlListDto> onSelectAction, IControlListService service) : base(currentPage)
        {
            Service = service;
            ControlPointId = controlPointId;
            SelectedControlListPost = selectedControlList;
            OnSelect = onSelectAction;

            InitCommands();

            Init();
        }

        /// <summary>
        /// Because the method is async void, the constructor returns before loading finishes, and
        /// no caller can await this work or observe its exceptions.
        /// </summary>
        public async void Init()
        {
            await LoadData(true, true, LoadListItems);
        }

        public override void InitCommands()
        {
            CloseCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PopModalAsync();
            });

            CompleteCommand = new CustomCommand(async (e) =>
            {
                // Nothing is selected when the preselected list is not among the loaded ones; the
                // caller then ignores the null and the point keeps its list.
                var selectedControlListPost = ControlLists.FirstOrDefault(x => x.IsSelected);
                // Reports the choice first and closes afterwards, so OnSelect is invoked even if
                // PopModalAsync then fails.
                OnSelect?.Invoke(ControlPointId, selectedControlListPost);

                await NavigationManager.PopModalAsync();
            });
            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetControlLists(SearchText, -1);

            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                result.CheckIsLastPage(ref EndOfPage);

                // A placeholder for having no control list. It stays first and is selected when no
                // list was preselected, and the fetched lists follow it.
                result.Data.Insert(0, new ControlListDto { ExternalId = "1", Name = AppResources.SelectControlListViewModel_KontrolListesiYok, IsSelected = SelectedControlListPost == null });

                if (SelectedControlListPost != null)
                {
                    // Matches by ExternalId rather than by reference; if the preselected list was
                    // not among those fetched, no entry ends up flagged.
                    var selectedList = result.Data.FirstOrDefault(x => x.ExternalId == SelectedControlListPost?.ExternalId);

                    if (selectedList != null)
                    {
                        selectedList.IsSelected = true;
                    }
                }

                // The collection is created on the first load only; later loads append to the
                // existing collection rather than replacing it.
                ControlLists ??= new ObservableRangeCollection<ControlListDto>();

                ControlLists.AddRange(result.Data);
            }
        }
    }
}
