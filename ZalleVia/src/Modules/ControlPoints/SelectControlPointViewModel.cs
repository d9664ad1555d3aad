/*
 * View model for a modal that lists every control point and lets the user tick any number of them.
 * The constructor builds the commands, then starts loading without awaiting it. Loading fetches
 * the points and re-marks those already chosen by the caller, carrying their control lists across.
 * Select-all and per-item toggles keep IsAllChecked and its button text consistent. Completing
 * hands the ticked points to the caller's callback and closes the modal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlPoints.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using Xamarin.Forms;

namespace ZalleVia.Modules.ControlPoints
{
    public class SelectControlPointViewModel : BaseViewModel, IListPagination
    {
        /// <summary>
        /// It is invoked with a List&lt;ControlPointDto&gt; holding only the ticked points, or
        /// skipped when null.
        /// </summary>
        private Action<object> OnSelect { get; set; }

        private ObservableRangeCollection<ControlPointDto> _controlPoints;

        private string SearchText { get; set; }

        public ObservableRangeCollection<ControlPointDto> ControlPoints
        {
            get => _controlPoints;
            set
            {
                _controlPoints = value;
                OnPropertyChanged();
            }
        }

        private bool _isAllChecked;
        public bool IsAllChecked
        {
            get => _isAllChecked;
            set
            {
                _isAllChecked = value;
                OnPropertyChanged();
            }
        }

        private string _isSelectedText = AppResources.SelectControlPointViewModel_TumunuSec;
        public string IsSelectedText
        {
            get => _isSelectedText;
            set
            {
                _isSelectedText = value;
                OnPropertyChanged();
            }
        }

        private readonly IControlPointsService Service;

        /// <summary>
        /// These are the points the caller chose earlier; they are used only to pre-select rows and
        /// restore their control lists on load.
        /// </summary>
        private List<ControlPointDto> SelectedControlPoints { get; set; }

        #region Commands
        public ICommand CloseCommand { get; set; }
        public ICommand CheckAllItemCommand { get; set; }
        public ICommand CheckItemCommand { get; set; }
        public ICommand CompleteCommand { get; set; }
        #endregion

        public SelectControlPointViewModel(Page currentPage, List<ControlPointDto> selectedControlPoints, Action<object> isSelectedAction, IControlPointsService service) : base(currentPage)
        {
            Service = service;
            ControlPoints = new ObservableRangeCollection<ControlPointDto>();
            SelectedControlPoints = selectedControlPoints;
            OnSelect = isSelectedAction;
            // Commands exist before loading starts, so the view can bind to them while data is
            // still arriving.
            InitCommands();
            Init();

        }

        /// <summary>
        /// Because this is async void and called from the constructor, construction returns before
        /// the items load, and exceptions are not observed by the caller.
        /// </summary>
        public async void Init()
        {
            await LoadData(tasks: LoadListItems);
        }

        #region Command
        public override void InitCommands()
        {
            CloseCommand = new CustomCommand(async () => await NavigationManager.PopModalAsync());

            CheckAllItemCommand = new CustomCommand(() =>
            {
                // Flips the overall state and pushes it onto every row, so rows ticked one by one
                // are all set to the same value.
                IsAllChecked = !IsAllChecked;
                IsSelectedText = IsAllChecked ? AppResources.SelectControlPointViewModel_TumunuKaldir : AppResources.SelectControlPointViewModel_TumunuSec;

                foreach (var item in ControlPoints)
                    item.IsSelected = IsAllChecked;
            });

            CheckItemCommand = new CustomCommand(e =>
            {
                if (e is ControlPointDto model)
                {
                    model.IsSelected = !model.IsSelected;

                    // After each toggle, all-checked is recalculated by counting: with 4 rows and
                    // 3 ticked it becomes false, and once the fourth is ticked it becomes true.
                    IsAllChecked = ControlPoints != null &&
                        ControlPoints.Count(x => x.IsSelected) == ControlPoints.Count;

                    IsSelectedText = IsAllChecked ? AppResources.SelectControlPointViewModel_TumunuKaldir : AppResources.SelectControlPointViewModel_TumunuSec;
                }
            });

            CompleteCommand = new CustomCommand(async (e) =>
            {
                // The list is built from ControlPoints, so previously chosen points that are
                // absent from the loaded list are not returned.
                var result = ControlPoints.Where(x => x.IsSelected).ToList();
                OnSelect?.Invoke(result);
                await NavigationManager.PopModalAsync();
            });

            base.InitCommands();
        }
        #endregion

        #region DataSourceMethods
        public async Task LoadListItems()
        {
            var result = await Service.GetControlPoints(SearchText, -1);
            await ControlServiceResult(result);

            if (result.Success)
            {
                // EndOfPage is passed by reference so the result can update it for the pagination
                // contract.
                result.CheckIsLastPage(ref EndOfPage);

                if (result.Data != null && SelectedControlPoints != null && SelectedControlPoints.Any())
                {
                    foreach (var selectedControlPoint in SelectedControlPoints)
                    {
                        // Points are matched by ExternalId; a matching loaded point receives the
                        // earlier point's control list and starts out ticked.
                        if (result.Data.Any(x => x.ExternalId == selectedControlPoint.ExternalId))
                        {
                            var point = result.Data.FirstOrDefault(x => x.ExternalId == selectedControlPoint.ExternalId);

                            if (point != null)
                            {
                                point.ControlList = selectedControlPoint.ControlList;
                                point.IsSelected = true;
                            }
                        }
                    }

                    // This compares counts only: 2 earlier selections against 5 loaded points
                    // gives false and keeps the select-all text. When there are no earlier
                    // selections, this block is skipped and IsAllChecked keeps its current value.
                    IsAllChecked = SelectedControlPoints.Any() && SelectedControlPoints.Count == result.Data.Count;
                    IsSelectedText = IsAllChecked ? AppResources.SelectControlPointViewModel_TumunuKaldir : AppResources.SelectControlPointViewModel_TumunuSec;
                }

                // Items are added after marking, so they appear already ticked and carry their
                // control lists.
                ControlPoints.AddRange(result.Data);
            }
        }
        #endregion
    }
}
