/*
 * Backs the dashboard screen, which shows the user, the current site name and the dashboard data,
 * and sends tab and button taps to other pages. Construction reads the site name, builds the
 * commands, starts the asynchronous load of menu authorizations and dashboard data, and registers
 * for the "DashboardRefresh" event. That event reloads only the dashboard, without loading
 * indicators. After the first load, a background check may replace the main page with the
 * force-update screen. The reservation flags taken from the "Facilities" menu entry decide which
 * page the pending-reservations tab opens.
 */
using Akavache;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.ForceUpdate;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Notification;
using ZalleVia.Modules.Persons;
using ZalleVia.Modules.Reservation;
using ZalleVia.Modules.Settings;
using ZalleVia.Modules.SiteFinancialStatus;
using ZalleVia.Modules.Ticket;
using ZalleVia.Modules.UnpaidInvoices;
using ZalleVia.Utility;
using Autofac;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification;
using System;
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ServiceResult = ZalleVia.Core.Service.ServiceResult;
using Autofac.Core;

namespace ZalleVia.Modules.Dashboard
{
    public class DashboardViewModel : BaseViewModel
    {
        /// <summary>
        /// Only GetForceUpdateStatus sets this, inside the background check, and the same task
        /// reads it right after the call.
        /// </summary>
        bool IsForceUpdateActive = false;
        private string _selectedSiteName;
        public string SelectedSiteName
        {
            get { return _selectedSiteName; }
            set
            {
                _selectedSiteName = value;
                OnPropertyChanged(nameof(SelectedSiteName));
            }
        }
        private DashboardDto _dashboard;
        public DashboardDto Dashboard
        {
            get { return _dashboard; }
            set
            {
                _dashboard = value;
                OnPropertyChanged(nameof(Dashboard));
            }
        }


        private User _user;
        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                OnPropertyChanged(nameof(User));
            }
        }

        private bool _haveReservationAuthority;
        public bool HaveReservationAuthority
        {
            get { return _haveReservationAuthority; }
            set
            {
                _haveReservationAuthority = value;
                OnPropertyChanged(nameof(HaveReservationAuthority));
            }
        }

        /// <summary>
        /// True when the Facilities package is NotPurchased; the pendingReservations tab then opens
        /// a MenuOffPage wrapping ReservationsPage instead of the page itself.
        /// </summary>
        bool IsReservationNotPurchased { get; set; }

        readonly IDashboardService DashboardService;
        readonly IForceUpdateService ForceUpdateService;
        readonly IMenuService MenuService;
        public ICommand TabbedCommand { get; set; }
        public ICommand SiteFinanceCommand { get; set; }
        public ICommand NotificationsCommand { get; set; }

        /// <summary>
        /// Init is async void, so the constructor does not wait for data; SubscribeChanges runs
        /// once Init yields at its first await, possibly before the load has finished.
        /// </summary>
        public DashboardViewModel(Page currentPage, IDashboardService service, IForceUpdateService forceUpdateService, IMenuService menuService) : base(currentPage)
        {
            this.DashboardService = service;
            ForceUpdateService = forceUpdateService;
            MenuService = menuService;
            RefreshSelectedSiteName();
            InitCommands();
            Init();
            SubscribeChanges();
        }

        public async void Init()
        {
            User = LoginProvider.GetUser();


            // Both loading flags are true for this first load, unlike the refresh and force-update
            // calls, which pass false for both.
            await LoadData(true, true, GetMenuAuthorizations, GetDashboard);
            CheckForceUpdateOnBackground();
            // Set once the first load has been awaited; the force-update check started on the line
            // above may still be running at this point.
            App.CanPushNotificationNavigate = true;
        }

        public void RefreshSelectedSiteName()
        {
            SelectedSiteName = LoginProvider.GetCurrentSite()?.SiteName;
        }

        private void CheckForceUpdateOnBackground()
        {
            // Runs off the calling thread with both loading flags false; if the service reports an
            // active update, the main page is replaced by ForceUpdateView.
            Task.Run(async () =>
            {
                await LoadData(usePartialLoading: false, usePageLoading: false, GetForceUpdateStatus);

                if (IsForceUpdateActive)
                {
                    NavigationManager.SetToMainPage(new ForceUpdateView(), false);
                    return;
                }
            });
        }

        private void SubscribeChanges()
        {
            Event.Subscribe("DashboardRefresh", async () => await RefreshDashboard());
        }

        public override void InitCommands()
        {
            SiteFinanceCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new SiteFinancialStatusView(), true);
            });
            TabbedCommand = new CustomCommand(async (e) =>
            {
                // The parameter must be a non-empty string; null, other types and unknown strings
                // reach no case and navigate nowhere.
                if (!(e is string type) || string.IsNullOrEmpty(type)) return;
                switch (type)
                {
                    case "ticket":
                        await NavigationManager.NavigateTo(new TicketListLayout(true),controlAuthority:true);
                        break;
                    case "pendingReservations":

                        // The choice depends on GetMenuAuthorizations having run; before that the
                        // flag is still false, so ReservationsPage opens directly.
                        if (IsReservationNotPurchased)
                        {
                            await NavigationManager.NavigateTo(new MenuOffPage(typeof(ReservationsPage)) { Title = Globalization.AppResources.MenuViewModel_Rezervasyonlar }, controlAuthority: false);
                        }
                        else
                        {
                            await NavigationManager.NavigateTo(new ReservationsPage(), true);
                        }

                        break;
                    case "invoice":
                        await NavigationManager.NavigateTo(new UnpaidInvoiceView(), true);
                        break;
                    case "pendingUsers":
                        await NavigationManager.NavigateTo(new PendingPersonsView(),true);
                        break;
                }
            });
            NotificationsCommand = new CustomCommand(async () =>
            {
               await NavigationManager.NavigateTo(new NotificationListPage(), true);
            });

            base.InitCommands();
        }


        public async Task RefreshDashboard()
        {
            await LoadData(usePartialLoading: false, usePageLoading: false, GetDashboard);
        }

        public async Task GetDashboard()
        {
            ZalleVia.Core.Service.ServiceResult<DashboardDto> result = await DashboardService.GetDashboard();
            await ControlServiceResult(result);
            // Dashboard keeps its previous value when the call fails, so a failed refresh leaves
            // the earlier figures on screen.
            if (result.Success)
                Dashboard = result.Data;
        }

        public async Task GetForceUpdateStatus()
        {
            ZalleVia.Core.Service.ServiceResult<bool> result = await ForceUpdateService.ForceUpdate();
            // This result is not passed to ControlServiceResult; a failed call counts as no forced
            // update, so the app carries on normally.
            IsForceUpdateActive = result.Success && result.Data;
        }

        async Task GetMenuAuthorizations()
        {
            var result = await MenuService.GetMenuAuthorizations(false);
            await ControlServiceResult(result);
            if (result != null && result.Success && result.Data != null)
            {
                // First throws when no entry has MenuCode "Facilities"; both reservation flags
                // stay unchanged then.
                var data = result.Data.First(x => x.MenuCode == "Facilities");
                // Example: NotPurchased gives authority true and not-purchased true, so
                // reservations stay available but open the MenuOffPage; NotSupported sets both to
                // false.
                HaveReservationAuthority = data.PackageInfo != PackageInfo.NotSupported;
                IsReservationNotPurchased = data.PackageInfo == PackageInfo.NotPurchased;
            }
        }
    }
}
