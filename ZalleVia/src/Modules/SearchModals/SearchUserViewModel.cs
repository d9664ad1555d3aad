/*
 * Drives a modal person picker: the constructor stores the filter flags and two callbacks, builds
 * the commands, and starts a first load of the person list together with the menu permission. Each
 * page of results comes from one of two person service calls, chosen by IsEmployee, and is
 * appended into Persons as groups. A search stores the new text, resets paging and reloads.
 * Choosing a person or asking for a new person closes the modal and then hands a PersonListDto to
 * the matching callback, while the dismiss command only closes it.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Utility;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.SearchModals
{
  public class SearchUserViewModel : BaseViewModel, IListPagination
  {

    #region Delegate 
    private Action<Object> OnSelect { get; set; }
    private Action<Object> OnNewUserSelect { get; set; }
    #endregion

    #region Servis
    private readonly IPersonService Service;
    private readonly IMenuService MenuService;
    #endregion

    #region Değişkenler
    private string SearchText { get; set; }
    public bool ShowNewUserButton { get; set; }
    private bool OnlyHasApartmentProfile { get; set; }
    private bool OnlyNotConnected { get; set; }
    private bool HasEmail { get; set; }
    private bool HasPhone { get; set; }
    public bool IsEmployee { get; set; }
    private SecurityGroupDto _permission;
    public SecurityGroupDto Permission
    {
      get { return _permission; }
      set
      {
        _permission = value;
        OnPropertyChanged();
      }
    }
    private MvvmHelpers.ObservableRangeCollection<Grouping<string, PersonListDto>> persons;
    public MvvmHelpers.ObservableRangeCollection<Grouping<string, PersonListDto>> Persons
    {
      get { return persons; }
      set
      {
        persons = value;
        OnPropertyChanged();
      }
    }

    #endregion

    #region Kullanici listeleme
    /// <summary>
    /// Persons is created before Init runs, because LoadListItems appends to this collection rather
    /// than replacing it.
    /// </summary>
    public SearchUserViewModel(Page currentPage, Action<object> isSelectedAction, bool showNewUserButton, bool onlyHasApartmentProfile, bool onlyNotConnected, bool hasEmail, bool hasPhone, bool isEmployee, Action<object> isNewUserSelectedAction, IPersonService service, IMenuService menuService) : base(currentPage)
    {
      ShowNewUserButton = showNewUserButton;
      OnlyHasApartmentProfile = onlyHasApartmentProfile;
      OnlyNotConnected = onlyNotConnected;
      HasEmail = hasEmail;
      HasPhone = hasPhone;
      Service = service;
      MenuService = menuService;
      IsEmployee = isEmployee;
      OnSelect = isSelectedAction;
      OnNewUserSelect = isNewUserSelectedAction;
      Persons = new MvvmHelpers.ObservableRangeCollection<Grouping<string, PersonListDto>>();
      InitCommands();
      Init();
    }

    /// <summary>
    /// The constructor calls this without awaiting it, so the first page and the permission may
    /// arrive after construction returns.
    /// </summary>
    public async void Init()
    {
      await LoadData(true, true, LoadListItems, GetPermission);
    }
    public ICommand TabbedCommand { get; set; }
    public ICommand PopupModalCommand { get; set; }
    public ICommand NewPersonCommand { get; set; }
    public ICommand SearchCommand { get; set; }

    public override void InitCommands()
    {
      // The modal is popped before OnSelect runs, and a parameter that is not a PersonListDto only
      // closes the modal.
      TabbedCommand = new CustomCommand(async (e) =>
      {
        await NavigationManager.PopModalAsync();
        var selectedItem = e as PersonListDto;
        if (selectedItem != null)
        {
          OnSelect?.Invoke(selectedItem);
        }
      });
      PopupModalCommand = new CustomCommand(async () =>
      {
        await NavigationManager.PopModalAsync();
      });
      // The caller receives a new PersonListDto whose only set field is the localized FullName
      // text.
      NewPersonCommand = new CustomCommand(async () =>
      {
        await NavigationManager.PopModalAsync();
        var item = new PersonListDto()
        {
          FullName = AppResources.SearchUserViewModel_YeniKisiOlustur
        };
        OnNewUserSelect?.Invoke(item);
      });
      // SearchText is set before LoadData so that LoadListItems queries with the new text, and a
      // parameter that is not a string does nothing.
      SearchCommand = new CustomCommand(async (e) =>
      {
        var text = e as string;
        if (text != null)
        {
          StartSearch();
          SearchText = text;
          ResetPagination();
          await LoadData(false, false, LoadListItems);
          EndSearch();
        }
      });
      base.InitCommands();
    }

    /// <summary>
    /// Both service calls take the same arguments, and only IsEmployee picks which one runs.
    /// EndOfPage is updated by reference and rows are appended rather than replaced, so pages
    /// accumulate until pagination is reset.
    /// </summary>
    public async Task LoadListItems()
    {
      var result = IsEmployee ?
          await Service.GetPersonsAndPersonnels(SearchText, PageNumber, false, OnlyHasApartmentProfile, OnlyNotConnected, HasEmail, HasPhone) : await Service.GetPersonList(SearchText, PageNumber, false, OnlyHasApartmentProfile, OnlyNotConnected, HasEmail, HasPhone);
      await ControlServiceResult(result);
      if (result != null && result.Data != null && result.Success)
      {
        result.CheckIsLastPage(ref EndOfPage);
        Persons.AddRange
            (result.Data,
            order => order.FullName,
            group => group.NameSort,
            IsSearchRunning);
      }
    }
    #endregion

    #region Menu Servisleri 
    /// <summary>
    /// Permission keeps its previous value when the response is null, unsuccessful or carries no
    /// data.
    /// </summary>
    public async Task GetPermission()
    {
      var response = await MenuService.GetPermission();
      await ControlServiceResult(response);

      if (response != null && response.Data != null && response.Success)
      {
        Permission = response.Data;
      }
    }

    #endregion
  }
}
