/*
 * Builds the side menu and the site picker: the constructor fixes a catalog of menu entries keyed
 * by MenuCode, then loads the user's sites and the server's menu authorizations. The server list
 * decides which catalog entries are shown and in what order, drops NotSupported ones and flags
 * NotPurchased ones, and the navigation commands use that flag to open either the real page or a
 * MenuOffPage. Choosing a different site replaces the main page with a startup page for that site.
 * The site-change handler is attached only after the first load, so the initial default selection
 * does not trigger it.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Modules.Communication;
using ZalleVia.Modules.MeterReadings;
using ZalleVia.Modules.Audit;
using ZalleVia.Modules.ControlList;
using ZalleVia.Modules.ControlPoints;
using ZalleVia.Modules.Facilities;
using ZalleVia.Modules.IncomingShipment;
using ZalleVia.Modules.Maintenance;
using ZalleVia.Modules.Fault;
using ZalleVia.Modules.Reservation;
using ZalleVia.Modules.OutgoingShipment;
using ZalleVia.Modules.Persons;
using ZalleVia.Modules.Contacts;
using ZalleVia.Modules.PoolValues;
using ZalleVia.Modules.Settings;
using ZalleVia.Modules.TourRoutes;
using ZalleVia.Modules.Tours;
using ZalleVia.Modules.Vehicles;
using ZalleVia.Modules.Visitors;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.Modules.Personnel;
using ZalleVia.Modules.Tasks;
using ZalleVia.Modules.Devices;
using ZalleVia.Modules.CurrentAccount;
using ZalleVia.Modules.Debit;
using ZalleVia.Modules.CollectionEntry;

namespace ZalleVia.Modules.Menu
{
    public class MenuViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Fixed catalog of every menu entry the app knows; GetMenuAuthorizations reuses these same
        /// instances, setting their PackageInfo in place and adding them to MenuItems, so values
        /// from one load stay on them until overwritten.
        /// </summary>
        private readonly List<CustomMenuItem> TempMenuItems;

        private MvvmHelpers.ObservableRangeCollection<CustomMenuItem> _menuItems;
        private ObservableRangeCollection<SiteItem> _sites;
        private SiteItem _selectedSite;
        /// <summary>
        /// Site chosen when the sites first loaded; the change handler compares SelectedSite
        /// against it to tell a real switch from the initial selection.
        /// </summary>
        private SiteItem CurrentSite { get; set; }
        private User _user;
        private readonly IMenuService MenuService;
        private readonly ISettingsService SettingsService;

        #endregion Fields

        #region Properties

        public ObservableRangeCollection<CustomMenuItem> MenuItems
        {
            get => _menuItems;
            set { _menuItems = value; OnPropertyChanged(nameof(MenuItems)); }
        }

        public ObservableRangeCollection<SiteItem> Sites
        {
            get => _sites;
            set { _sites = value; OnPropertyChanged(nameof(Sites)); }
        }

        public SiteItem SelectedSite
        {
            get => _selectedSite;
            set { _selectedSite = value; OnPropertyChanged(nameof(SelectedSite)); }
        }

        public User User
        {
            get => _user;
            set { _user = value; OnPropertyChanged(nameof(User)); }
        }

        public ICommand NavigateToMenuItemCommand { get; set; }
        public ICommand NavigateToSubMenuItemCommand { get; set; }

        #endregion Properties

        #region Constructors

        public MenuViewModel(Page currentPage, IMenuService menuService, ISettingsService settingsService) : base(currentPage)
        {
            MenuService = menuService;
            SettingsService = settingsService;
            // Created before loading because GetSites only appends to it.
            Sites = new ObservableRangeCollection<SiteItem>();
            // Each MenuCode must equal a code in the server's authorization list, or the entry
            // never appears. Entries with SubMenus set no PageType and borrow their top-level code
            // from one submenu (MaintenanceOrder, Facilities, SecurityTour, ShipmentIncoming,
            // Contact), while each submenu looks up its own code, so submenus sharing a code, such
            // as the two ControlPoints rows or the two Contact rows, always get the same
            // PackageInfo.
            TempMenuItems = new List<CustomMenuItem>
            {
                new CustomMenuItem { MenuCode = "CollectionEntry", MenuName = AppResources.MenuViewModel_Tahsilatlar, SvgName = "Menu.Collection.svg", PageType = typeof(CollectionListView) ,},
                new CustomMenuItem { MenuCode = "DebitEntry", MenuName = AppResources.MenuViewModel_Borclandirmalar, SvgName = "Menu.debit.svg", PageType = typeof(DebitListView)},
                new CustomMenuItem { MenuCode = "CurrentAccount", MenuName = AppResources.MenuViewModel_CariIzleme, SvgName = "Menu.documents.svg", PageType = typeof(CurrentAccountList)},
                new CustomMenuItem { MenuCode = "Ticket", MenuName = AppResources.MenuViewModel_IsTakibi, SvgName = "Menu.ticket.svg", PageType = typeof(Ticket.TicketListLayout) },
                new CustomMenuItem { MenuCode = "TaskList", MenuName = AppResources.MenuViewModel_YapilacakIsler, SvgName = "Menu.ToDoList.svg", PageType = typeof(TaskListPage) },
                new CustomMenuItem
                {
                    MenuCode = "MaintenanceOrder", MenuName = AppResources.MenuViewModel_BakimOnarim, SvgName = "Menu.maintenance.svg",
                    SubMenus=new List<SubMenuItem>
                    {
                        new SubMenuItem { MenuName = AppResources.MenuViewModel_BakimEmirleri, MenuCode = "MaintenanceOrder" , PageType = typeof(MaintenancesPage)},
                        new SubMenuItem { MenuName = AppResources.MenuViewModel_ArizaKayitlari, MenuCode = "FaultRecord" , PageType = typeof(FaultsPage)},
                        new SubMenuItem { MenuName = AppResources.MenuViewModel_CihazListesi, MenuCode = "DeviceList" , PageType = typeof(DeviceListPage)},
                    }
                },
                new CustomMenuItem { MenuCode = "MeterReadings", MenuName = AppResources.MenuViewModel_SayacDegerleri, SvgName = "Menu.MeterReadingsIcon.svg" , PageType = typeof(MeterReadingsPage)},
                new CustomMenuItem{ MenuCode = "AuditRecord", MenuName = AppResources.CreateAuditRecordPageViewModel_DenetimKaydi, SvgName = "Menu.AuditRecord.svg", PageType = typeof(AuditListPage) },
                new CustomMenuItem
                {MenuCode = "Facilities", MenuName = AppResources.MenuViewModel_TesisRezervasyon, SvgName = "Menu.FacilitiesIcon.svg",
                    SubMenus=new List<SubMenuItem>
                    {
                        new SubMenuItem { MenuName = AppResources.MenuViewModel_Tesisler, MenuCode = "Facilities" , PageType = typeof(FacilityListView)},
                        new SubMenuItem { MenuName = AppResources.MenuViewModel_Rezervasyonlar, MenuCode = "Reservations" , PageType = typeof(ReservationsPage)},
                        new SubMenuItem { MenuName = AppResources.PoolValuesPage_HavuzDegerleri, MenuCode = "PoolValues" , PageType = typeof(PoolValuesPage)},
                    }

                },
                new CustomMenuItem{ MenuCode = "SecurityTour", MenuName = AppResources.MenuViewModel_TurKontrolSistemi, SvgName = "Menu.SecurityTourIcon.svg" ,
                    SubMenus = new List<SubMenuItem>
                    {
                        new SubMenuItem{ MenuName= AppResources.MenuViewModel_KontrolListeleri, MenuCode="ControlPoints" , PageType = typeof(ControlListsPage)},
                        new SubMenuItem{MenuName = AppResources.MenuViewModel_KontrolNoktalari, MenuCode = "ControlPoints", PageType = typeof(ControlPointsPage)},
                        new SubMenuItem{ MenuName= AppResources.MenuViewModel_TurRotalari, MenuCode="TourRotes" , PageType = typeof(TourRoutesPage)},
                        new SubMenuItem{ MenuName= AppResources.MenuViewModel_TurListesi, MenuCode="SecurityTour" , PageType = typeof(ToursPage)},
                    }
                },

                new CustomMenuItem
                {
                    MenuCode = "ShipmentIncoming", MenuName = AppResources.MenuViewModel_GonderiTakibi, SvgName = "Menu.ShipmentTrackingIcon.svg",
                    SubMenus = new List<SubMenuItem>
                    {
                        new SubMenuItem { MenuName = AppResources.ShipmentFilterPage_GelenGonderiler, MenuCode = "ShipmentIncoming" , PageType = typeof(IncomingShipmentsPage) },
                        new SubMenuItem { MenuName = AppResources.OutgoingShipmentsPage_GidenGonderiler, MenuCode = "ShipmentOutgoing" , PageType = typeof(OutgoingShipmentsPage) }
                    }
                },
                new CustomMenuItem{ MenuCode = "Visitors", MenuName = AppResources.MenuViewModel_ZiyareciTakibi, SvgName = "Menu.VisitorRegistration.svg" , PageType = typeof(VisitorsPage)},
                new CustomMenuItem{ MenuCode = "Communication", MenuName = AppResources.MenuViewModel_IletisimYonetimi, SvgName = "Menu.message.svg" , PageType = typeof(CommunicationView)},

                new CustomMenuItem { MenuCode = "PendingPersonList", MenuName = AppResources.MenuViewModel_OnayBekleyenKisiler, SvgName = "Menu.people.svg" , PageType = typeof(PendingPersonsView)},
                new CustomMenuItem { MenuCode = "PersonnelManagement", MenuName = AppResources.MenuViewModel_Personel, SvgName = "Menu.businessman.svg" , PageType= typeof(PersonnelList) },
                new CustomMenuItem
                {
                    MenuCode = "Contact", MenuName = AppResources.SiteDetailView_SiteBilgileri, SvgName = "Menu.SiteInformation.svg",
                    SubMenus = new List<SubMenuItem>
                    {
                        new SubMenuItem { MenuName = AppResources.MenuViewModel_SiteDetaylari, MenuCode = "Contact" , PageType = typeof(SiteDetailView) },
                        new SubMenuItem { MenuName = AppResources.MenuViewModel_TelefonRehberi, MenuCode = "Contact" , PageType = typeof(ContactList) },
                        new SubMenuItem { MenuName = AppResources.VehiclesPage_AracListesi, MenuCode = "VehicleList" , PageType = typeof(VehiclesPage) }
                    }
                }
            };

            // Commands exist before Init starts loading; Init is async void, so the constructor
            // returns before sites and menu data arrive.
            InitCommands();
            Init();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Acts only when SelectedSite changes to a non-null site that SiteItem.Equals judges
        /// different from CurrentSite; clearing the selection or re-selecting the current site does
        /// nothing. A switch turns off push-notification navigation and restarts from an
        /// AppStartupPage for the chosen site.
        /// </summary>
        private void MenuViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectedSite) && SelectedSite is not null && !SelectedSite.Equals(CurrentSite))
            {
                App.CanPushNotificationNavigate = false;
                NavigationManager.SetToMainPage(new AppStartupPage(SelectedSite));
            }
        }

        /// <summary>
        /// Reads the logged-in user, then runs GetSites and GetMenuAuthorizations through LoadData;
        /// as an async void method its completion cannot be awaited by the constructor.
        /// </summary>
        public async void Init()
        {
            User = LoginProvider.GetUser();
            await LoadData(true, true, GetSites, GetMenuAuthorizations);

            // Attached after loading because GetSites assigns SelectedSite before CurrentSite; an
            // earlier handler would compare the new site against a still-null CurrentSite and
            // could restart the app at once.
            PropertyChanged += MenuViewModel_PropertyChanged;
        }

        /// <summary>
        /// Both commands follow one rule: a NotPurchased entry opens a MenuOffPage given its
        /// PageType and titled with its MenuName, and any other entry has its PageType created
        /// through Activator.CreateInstance, which needs a public parameterless constructor.
        /// Arguments of another type are ignored.
        /// </summary>
        public override void InitCommands()
        {
            // Top-level entries with SubMenus set no PageType, so only their submenu rows carry a
            // page to open, through NavigateToSubMenuItemCommand.
            NavigateToMenuItemCommand = new CustomCommand(async (e) =>
            {
                if (e is CustomMenuItem item)
                {
                    if (item.PackageInfo == PackageInfo.NotPurchased)
                        await NavigationManager.NavigateTo(new MenuOffPage(item.PageType) { Title = item.MenuName });
                    else
                        await NavigationManager.NavigateTo((Page)System.Activator.CreateInstance(item.PageType), true);
                }
            });
            NavigateToSubMenuItemCommand = new CustomCommand(async (e) =>
            {
                if (e is SubMenuItem item)
                {
                    if (item.PackageInfo == PackageInfo.NotPurchased)
                        await NavigationManager.NavigateTo(new MenuOffPage(item.PageType) { Title = item.MenuName });
                    else
                        await NavigationManager.NavigateTo((Page)System.Activator.CreateInstance(item.PageType), true);
                }
            });
            base.InitCommands();
        }

        private async Task GetSites()
        {
            var result = await SettingsService.GetSites();
            await ControlServiceResult(result);

            // A failed, null or empty result leaves Sites and SelectedSite as they were.
            if (result.Success && result.Data is not null && result.Data.Any())
            {
                Sites.AddRange(result.Data);
                // A default is chosen only while nothing is selected, and CurrentSite is set to
                // that same site so the change handler later sees no switch.
                if (SelectedSite is null)
                {
                    var currentSiteId = LoginProvider.GetCurrentSiteId();
                    // Example: sites with ids 3 and 7 and a stored current id of 7 select site 7;
                    // a stored id of 9 matches nothing and selects site 3.
                    SelectedSite = Sites.FirstOrDefault(x => x.SiteId == currentSiteId) ?? Sites.FirstOrDefault();
                    CurrentSite = SelectedSite;
                }
            }
        }

        /// <summary>
        /// Rebuilds MenuItems in the server's order, skipping codes that have no catalog entry.
        /// Example: a server list of TaskList, an unknown code, then Ticket shows TaskList followed
        /// by Ticket.
        /// </summary>
        private async Task GetMenuAuthorizations()
        {
            var result = await MenuService.GetMenuAuthorizations();
            await ControlServiceResult(result);

            if (result is not null && result.Success && result.Data is not null)
            {
                // Created on the first call only; later calls clear and refill the same collection
                // instance.
                MenuItems ??= new ObservableRangeCollection<CustomMenuItem>();
                MenuItems.Clear();

                // NotSupported entries are dropped here, so they neither appear nor lend their
                // PackageInfo to any submenu.
                var CurrentMenuList = result.Data.Where(x => x.PackageInfo != PackageInfo.NotSupported).ToList();
                foreach (var menu in CurrentMenuList)
                {
                    if (TempMenuItems.Any(x => x.MenuCode == menu.MenuCode))
                    {
                        var item = TempMenuItems.FirstOrDefault(x => x.MenuCode == menu.MenuCode);
                        if (item != null)
                        {
                            // Written onto the catalog instance itself, which is the object added
                            // to MenuItems below.
                            item.PackageInfo = menu.PackageInfo;

                            if (item.SubMenus != null && item.SubMenus.Any())
                            {
                                foreach (var subMenu in item.SubMenus)
                                {
                                    // Submenus search the whole filtered list, not only their
                                    // parent's entry; a submenu whose code is missing there keeps
                                    // whatever PackageInfo it already had, for instance from an
                                    // earlier load.
                                    var subMenuData = CurrentMenuList.FirstOrDefault(x => x.MenuCode == subMenu.MenuCode);
                                    if (subMenuData != null)
                                    {
                                        subMenu.PackageInfo = subMenuData.PackageInfo;
                                    }
                                }
                            }

                            MenuItems.Add(item);
                        }
                    }
                }
            }
        }

        #endregion Methods
    }

    /// <summary>
    /// One row under a CustomMenuItem header; NavigateToSubMenuItemCommand opens its PageType or a
    /// MenuOffPage depending on PackageInfo, which GetMenuAuthorizations copies from the server
    /// entry with the same MenuCode.
    /// </summary>
    public class SubMenuItem
    {
        #region Properties

        public string MenuName { get; set; }

        public string MenuCode { get; set; }

        public PackageInfo PackageInfo { get; set; }
        public System.Type PageType { get; set; }


        #endregion Properties
    }
}
