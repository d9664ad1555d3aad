/*
 * Backs the page that creates, edits or deletes a tour route and its ordered control points. A
 * constructor prepares the route (empty for a new route, holding only an id for an edit), and Init
 * builds the commands and then loads an existing route through GetTourRoute. Picker pages opened
 * by the selection commands report back through OnControlPointSelect and OnControlListSelect, and
 * the drag and drop commands reorder ControlPoints. SaveCommand validates the form and then
 * creates or updates depending on whether TourRoute.ExternalId is set. Save, update and delete all
 * run through LoadData and, on success, return to a fresh TourRoutesPage.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Modules.ControlPoints;
using ZalleVia.Modules.ControlPoints.Models;
using ZalleVia.Modules.TourRoutes.Models;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ControlPointDto = ZalleVia.Modules.ControlPoints.Models.ControlPointDto;

namespace ZalleVia.Modules.TourRoutes
{
    public class NewTourRouteViewModel : BaseViewModel
    {
        #region Properties

        private string _title;
        public string Title { get => _title; set { _title = value; OnPropertyChanged(nameof(Title)); } }

        private TourRouteDetailDto _tourRoute;
        public TourRouteDetailDto TourRoute { get => _tourRoute; set { _tourRoute = value; OnPropertyChanged(nameof(TourRoute)); } }

        public bool IsUpdate { get; set; }

        private ObservableRangeCollection<ControlPointDto> _controlPoints;
        public ObservableRangeCollection<ControlPointDto> ControlPoints { get => _controlPoints; set => SetProperty(ref _controlPoints, value); }

        /// <summary>
        /// DragStartingCommand sets this and DropCommand reads it, so the two must run in that
        /// order; otherwise Move starts from a stale index or from 0.
        /// </summary>
        private int DraggedControlPointIndex { get; set; }

        #endregion

        #region Injectable Properties

        private readonly ITourRoutesService Service;

        #endregion

        #region Commands

        public ICommand SaveCommand { get; set; }

        public ICommand DeleteCommand { get; set; }

        public ICommand ShowDeleteCommand { get; set; }

        public ICommand ClosePopupCommand { get; set; }

        public ICommand SelectControlPointCommand { get; set; }

        public ICommand SelectControlListCommand { get; set; }

        public ICommand DragStartingCommand { get; set; }

        public ICommand DropCommand { get; set; }

        #endregion

        public NewTourRouteViewModel(Xamarin.Forms.Page currentPage, ITourRoutesService service) : base(currentPage)
        {
            Service = service;
            TourRoute = new TourRouteDetailDto();
            Title = AppResources.NewTourRouteViewModel_YeniTurRotasi;

            Init();
        }

        /// <summary>
        /// The id passed in becomes the tour route's ExternalId. Title is left unset here and is
        /// filled by GetTourRoute once the route has loaded.
        /// </summary>
        public NewTourRouteViewModel(Xamarin.Forms.Page currentPage, ITourRoutesService service, string controlPointId) : base(currentPage)
        {
            Service = service;
            TourRoute = new TourRouteDetailDto { ExternalId = controlPointId };
            IsUpdate = true;

            Init();
        }

        #region Methods

        /// <summary>
        /// Commands are created before the load so the page can bind them while the fetch runs.
        /// Only the edit constructor sets an ExternalId, so only that path loads data.
        /// </summary>
        private async void Init()
        {
            InitCommands();

            if (!TourRoute.ExternalId.IsNullOrEmpty())
                await LoadData(true, true, GetTourRoute);
        }

        /// <summary>
        /// Rebuilds the list in the picker's order and reuses existing entries, matched by
        /// ExternalId, so their assigned ControlList survives. Points missing from the result are
        /// dropped. For example, current [A(list L), B] and a picker result of [C, A] gives [C,
        /// A(list L)]. Any argument that is not a List&lt;ControlPointDto&gt; is ignored.
        /// </summary>
        public void OnControlPointSelect(object e)
        {
            if (e is List<ControlPointDto> controlPoints)
            {
                ControlPoints ??= new ObservableRangeCollection<ControlPointDto>();

                var newControlPointList = new ObservableRangeCollection<ControlPointDto>();

                foreach (var controlPoint in controlPoints)
                {
                    var existingControlPoint = ControlPoints.FirstOrDefault(x =>
                        x.ExternalId == controlPoint.ExternalId);

                    newControlPointList.Add(existingControlPoint ?? controlPoint);
                }

                // Clearing and refilling the same instance keeps whatever is bound to this
                // collection instead of swapping it out.
                ControlPoints.Clear();

                ControlPoints.AddRange(newControlPointList);
            }
        }

        /// <summary>
        /// This is the callback from SelectControlListPage. It does nothing when the list is null,
        /// the id is empty, or no point has that ExternalId.
        /// </summary>
        public void OnControlListSelect(string controlPointId, ControlListDto controlListPost)
        {
            if (controlListPost != null && !string.IsNullOrEmpty(controlPointId))
            {
                var target = ControlPoints.FirstOrDefault(x => x.ExternalId == controlPointId);

                if (target != null)
                {
                    ControlListDetailDto controlList = null;
                    // A list whose ExternalId is "1" is treated as no list, so the point's
                    // ControlList is cleared.
                    var controlListDto = controlListPost.ExternalId == "1" ? null : controlListPost;

                    if (controlListDto != null)
                        controlList = new ControlListDetailDto()
                        {
                            ExternalId = controlListDto.ExternalId,
                            Title = controlListDto.Name
                        };

                    target.ControlList = controlList;

                    // The point was changed in place, so the collection is copied into a new
                    // instance and assigned through SetProperty to raise a change notification and
                    // make the view redraw the item.
                    var newControlPointList =
                        new ObservableRangeCollection<ControlPointDto>(ControlPoints);

                    ControlPoints = new ObservableRangeCollection<ControlPointDto>(newControlPointList);
                }

            }
        }

        /// <summary>
        /// Both fields are validated before their results are combined, so every invalid field is
        /// flagged rather than only the first.
        /// </summary>
        private bool FormIsValid()
        {
            TourRoute.InternalName.Validate();
            TourRoute.InternalInterval.Validate();

            return TourRoute.InternalName.IsValid && TourRoute.InternalInterval.IsValid;
        }

        #endregion

        #region Command Methods

        public override void InitCommands()
        {
            base.InitCommands();

            SaveCommand = new CustomCommand(async () =>
            {
                if (FormIsValid())
                {
                    TourRoute.FillPostValues();

                    // An empty ExternalId means a new route. Only creation insists on at least one
                    // control point.
                    if (TourRoute.ExternalId.IsNullOrEmpty())
                    {
                        if (ControlPoints.IsNullOrEmpty())
                        {
                            await ShowErrorInformationPopup(AppResources.NewTourRouteViewModel_KontrolNoktasiEklemelisiniz);
                        }
                        else
                        {
                            await LoadData(true, true, SaveTourRoute);
                        }
                    }
                    else
                    {
                        await LoadData(true, true, UpdateTourRoute);
                    }
                }
            });

            // The popup's buttons are bound to ClosePopupCommand and DeleteCommand. These are
            // assigned further down, but this lambda reads them only when it runs, by which time
            // they are set.
            ShowDeleteCommand = new CustomCommand(async () =>
            {
                await ShowActionPopup(AppResources.NewTourRouteViewModel_TuruSilmekIstediginizeEmin,
                    AppResources.ImageGallery_Vazgec,
                    AppResources.NewTourRouteViewModel_Sil,
                    "RemoveControlPointPopupIcon.svg",
                    ClosePopupCommand,
                    DeleteCommand);
            });

            ClosePopupCommand = new CustomCommand(async () => { await CurrentPage.Navigation.PopAllPopupCustom(); });

            DeleteCommand = new CustomCommand(async () =>
            {
                await LoadData(true, true, DeleteTourRoute);
            });

            SelectControlPointCommand = new CustomCommand(async () =>
            {
                DismissKeyboard();

                // The picker receives a snapshot of the current selection, or null if nothing has
                // been picked yet. Its result comes back through OnControlPointSelect.
                var controlPoints = ControlPoints?.ToList();

                await NavigationManager.PushModalAsync(
                  new SelectControlPointPage(controlPoints, OnControlPointSelect));
            });

            SelectControlListCommand = new CustomCommand(async (object e) =>
            {
                DismissKeyboard();

                if (e is ControlPointDto controlPoint)
                {
                    ControlListDto controlList = null;

                    // Converts the point's detail DTO back into a ControlListDto (Title becomes
                    // Name) so the picker can preselect it. This is the reverse of the mapping in
                    // OnControlListSelect.
                    if (controlPoint.ControlList != null && !string.IsNullOrEmpty(controlPoint.ControlList.ExternalId))
                        controlList = new ControlListDto
                        {
                            ExternalId = controlPoint.ControlList.ExternalId,
                            Name = controlPoint.ControlList.Title
                        };

                    await NavigationManager.PushModalAsync(
                      new ControlList.SelectControlListPage(controlPoint.ExternalId, controlList, OnControlListSelect));
                }
            });

            DragStartingCommand = new CustomCommand((e) =>
            {
                if (e is ControlPointDto controlPoint)
                {
                    // The point is looked up by ExternalId rather than by reference, and First
                    // throws if no match exists.
                    DraggedControlPointIndex = ControlPoints.IndexOf(ControlPoints?.First(x => x.ExternalId == controlPoint.ExternalId));
                }
            });

            DropCommand = new CustomCommand((e) =>
            {
                if (e is ControlPointDto controlPoint && ControlPoints != null && ControlPoints.Any())
                {
                    // The drop target is found by ExternalId, and Move shifts the items in
                    // between. For example, in [A,B,C,D], dragging index 0 onto C (index 2) gives
                    // [B,C,A,D].
                    var draggedTo = ControlPoints.First(x => x.ExternalId == controlPoint.ExternalId);
                    int draggedToIndex = ControlPoints.IndexOf(draggedTo);
                    ControlPoints.Move(DraggedControlPointIndex, draggedToIndex);

                    // The collection is rebuilt and reassigned, as in OnControlListSelect, so the
                    // view refreshes after the move.
                    var newControlPointList = new ObservableRangeCollection<ControlPointDto>(ControlPoints);

                    ControlPoints = new ObservableRangeCollection<ControlPointDto>(newControlPointList);
                }
            });
        }

        #endregion

        #region Service Methods

        /// <summary>
        /// ControlServiceResult handles the result first. On success, TourRoute is replaced by the
        /// loaded data and its points are appended to ControlPoints, marked IsSelected.
        /// </summary>
        public async Task GetTourRoute()
        {
            ServiceResult<TourRouteDetailDto> result = await Service.GetTourRouteDetail(TourRoute.ExternalId);

            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                ControlPoints ??= new ObservableRangeCollection<ControlPointDto>();

                TourRoute = result.Data;

                ControlPoints.AddRange(result.Data.ControlPoints.Select(x => new ControlPointDto
                {
                    ExternalId = x.ExternalId,
                    Name = x.Name,
                    IsSelected = true,
                    ControlList = x.ControlList
                }));

                // A 35-character name becomes its first 30 characters plus "...". Names of 30
                // characters or fewer are used unchanged.
                Title = TourRoute.Name.Length > 30 ?
                  TourRoute.Name.Substring(0, 30) + "..." :
                  TourRoute.Name;

                // This runs after TourRoute has been replaced, so the validated InternalName and
                // InternalInterval fields reflect the loaded route.
                TourRoute.FillInternalValues();
            }
        }

        /// <summary>
        /// Maps the view-model entries to Models.ControlPointDto, a different type from the aliased
        /// one, dropping IsSelected. List order is kept, so the on-screen order is the order sent.
        /// </summary>
        public async Task SaveTourRoute()
        {
            TourRoute.ControlPoints = ControlPoints.Select(x => new Models.ControlPointDto
            {
                ExternalId = x.ExternalId,
                Name = x.Name,
                ControlList = x.ControlList
            }).ToList();

            ServiceResult<string> result = await Service.CreateTourRoute(TourRoute.ToPost());

            await ControlServiceResult(result);

            if (result.Success)
            {
                // The navigation stack is reset to TourRoutesPage before the popup is shown, so
                // the popup appears over the list.
                await NavigationManager.PopToRootAndPushAsync(new TourRoutesPage(), false);
                await ShowInformationPopup("SuccessControlPointPopupIcon.svg", AppResources.NewTourRouteViewModel_YeniTurRotasiOlusturuldu);
            }
        }

        /// <summary>
        /// Uses the same mapping as SaveTourRoute, but sends ToPut() to the update call.
        /// </summary>
        public async Task UpdateTourRoute()
        {
            TourRoute.ControlPoints = ControlPoints.Select(x => new Models.ControlPointDto
            {
                ExternalId = x.ExternalId,
                Name = x.Name,
                ControlList = x.ControlList
            }).ToList();

            ServiceResult<string> result = await Service.UpdateTourRoute(TourRoute.ToPut());

            await ControlServiceResult(result);

            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new TourRoutesPage(), false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewTourRouteViewModel_TurRotasiBasariylaGuncellendi);
            }
        }

        /// <summary>
        /// This is reached from DeleteCommand after the confirmation popup, and deletes the route
        /// by its ExternalId.
        /// </summary>
        public async Task DeleteTourRoute()
        {
            ServiceResult<string> result = await Service.DeleteTourRoute(TourRoute.ExternalId);

            await ControlServiceResult(result);

            if (result.Success)
            {
                await NavigationManager.PopToRootAndPushAsync(new TourRoutesPage(), false);
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.NewTourRouteViewModel_TurRotasiBasariylaSilindi);
            }
        }

        #endregion
    }
}
