/*
 * Builds the application's Autofac container and publishes it through a static property so other
 * code can resolve view models and services from it. Init creates a ContainerBuilder, fills it
 * with every registration, then builds it into an IContainer stored in Instance. View models are
 * registered under their own concrete type with Autofac's default per-dependency lifetime, so each
 * resolve returns a fresh object. Services and managers are registered behind interfaces as single
 * instances shared for the life of the container. Init has to run before anything reads Instance,
 * because the property stays null until then.
 */
using ZalleVia.Helper;
using ZalleVia.Modules;
using ZalleVia.Modules.Audit;
using ZalleVia.Modules.Bank;
using ZalleVia.Modules.CollectionEntry;
using ZalleVia.Modules.Communication;
using ZalleVia.Modules.ControlList;
using ZalleVia.Modules.ControlPoints;
using ZalleVia.Modules.Contacts;
using ZalleVia.Modules.CurrentAccount;
using ZalleVia.Modules.Dashboard;
using ZalleVia.Modules.Debit;
using ZalleVia.Modules.DebtInformation;
using ZalleVia.Modules.Devices;
using ZalleVia.Modules.Facilities;
using ZalleVia.Modules.Fault;
using ZalleVia.Modules.Feedback;
using ZalleVia.Modules.ForceUpdate;
using ZalleVia.Modules.ForgetPassword;
using ZalleVia.Modules.IncomingShipment;
using ZalleVia.Modules.Login;
using ZalleVia.Modules.Main;
using ZalleVia.Modules.Maintenance;
using ZalleVia.Modules.MeterReadings;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Notification;
using ZalleVia.Modules.OutgoingShipment;
using ZalleVia.Modules.Persons;
using ZalleVia.Modules.Personnel;
using ZalleVia.Modules.PoolValues;
using ZalleVia.Modules.Reservation;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Settings;
using ZalleVia.Modules.SiteFinancialStatus;
using ZalleVia.Modules.SpecialOffers;
using ZalleVia.Modules.Tasks;
using ZalleVia.Modules.Ticket;
using ZalleVia.Modules.TourRoutes;
using ZalleVia.Modules.Tours;
using ZalleVia.Modules.Unavailable;
using ZalleVia.Modules.UnpaidInvoices;
using ZalleVia.Modules.Vehicles;
using ZalleVia.Modules.Visitors;
using ZalleVia.Utility;
using Autofac;

namespace ZalleVia.IOC
{
    /// <summary>
    /// Static, so the container can be reached without passing it around. All registrations live in
    /// CreateAndRegisterDependencies, and within this class only Init assigns Instance, although
    /// the public setter lets other code replace it too.
    /// </summary>
    public static class AppContainer
    {
        #region Propertis -------------------------------------------
        /// <summary>
        /// Null until Init has run, so reading it earlier gives null rather than a container. The
        /// single-instance services belong to whichever container this holds, so replacing it also
        /// replaces the set of shared services that later resolves see.
        /// </summary>
        public static IContainer Instance { get; set; }
        #endregion

        #region Public Methodsv ---------------------------------------

        /// <summary>
        /// Calling Init again builds a new container from a fresh builder and overwrites Instance.
        /// Services registered with SingleInstance then get new objects in that container, while
        /// objects already resolved from the old container keep their references to the old ones.
        /// </summary>
        public static void Init()
        {
            // Build fixes the registrations for this container. Anything that must be resolvable
            // has to be added in CreateAndRegisterDependencies before this call, because the
            // container itself is not extended afterwards here.
            Instance = CreateAndRegisterDependencies().Build();
        }

        #endregion

        #region Private Methods -------------------------------------
        /// <summary>
        /// Returns the builder unbuilt so that Init decides when Build happens. Each call creates a
        /// new ContainerBuilder, which matters because an Autofac builder may only be built once,
        /// so a second Init could not reuse the first builder.
        /// </summary>
        static ContainerBuilder CreateAndRegisterDependencies()
        {
            var builder = new ContainerBuilder();
            // ViewModel

            builder.RegisterType<AssociatedPersonViewModel>();
            // RegisterType with no As call exposes each type as itself, so these are resolved by
            // their concrete class. With no lifetime call Autofac uses instance per dependency, so
            // two resolves of the same view model give two separate objects that share no state.
            // Autofac fills constructor parameters from registered services or from parameters
            // supplied at resolve time, picking the constructor with the most parameters it can
            // satisfy.
            builder.RegisterType<BankCategoriesViewModel>();
            builder.RegisterType<BankDetailViewModel>();
            builder.RegisterType<BankListViewModel>();
            builder.RegisterType<CampaignDetailPageViewModel>();
            builder.RegisterType<CampaignRegisterPageViewModel>();
            builder.RegisterType<CampaignsPageViewModel>();
            builder.RegisterType<CampaignSummaryPageViewModel>();
            builder.RegisterType<CollectionDetailViewModel>();
            builder.RegisterType<NewCollectionEntryViewModel>();
            builder.RegisterType<CollectionListViewModel>();
            builder.RegisterType<CommunicationViewModel>();
            builder.RegisterType<CompletedFaultsViewModel>();
            builder.RegisterType<CompletedMaintenancesViewModel>();
            builder.RegisterType<CompletedReservationsViewModel>();
            builder.RegisterType<CompletedTicketDetailViewModel>();
            builder.RegisterType<ConnectedPersonDetailViewModel>();
            builder.RegisterType<ContactListViewModel>();
            builder.RegisterType<CreateFaultPageViewModel>();
            builder.RegisterType<CreditCardPageViewModel>();
            builder.RegisterType<CurrentAccountDetailViewModel>();
            builder.RegisterType<CurrentAccountViewModel>();
            builder.RegisterType<DashboardViewModel>();
            builder.RegisterType<DebitDetailViewModel>();
            builder.RegisterType<DebitListViewModel>();
            builder.RegisterType<DebtInformationPageViewModel>();
            builder.RegisterType<FacilityListViewModel>();
            builder.RegisterType<FaultsPageViewModel>();
            builder.RegisterType<FeedbackPageViewModel>();
            builder.RegisterType<ForgetPasswordViewModel>();
            builder.RegisterType<GeneralSettingsViewModel>();
            builder.RegisterType<IndependentMaintenanceCreateFormViewModel>();
            builder.RegisterType<IndependentMaintenanceCreateViewModel>();
            builder.RegisterType<LoginViewModel>();
            builder.RegisterType<MainPageViewModel>();
            builder.RegisterType<MaintenanceCreateFormPageViewModel>();
            builder.RegisterType<MaintenanceCreateViewModel>();
            builder.RegisterType<MaintenanceDetailPageViewModel>();
            builder.RegisterType<MaintenancesPageViewModel>();
            builder.RegisterType<MenuViewModel>();
            builder.RegisterType<NewDebitPageViewModel>();
            builder.RegisterType<NewDeviceViewModel>();
            builder.RegisterType<NewTicketViewModel>();
            builder.RegisterType<NotificationListViewModel>();
            builder.RegisterType<PendingPersonsViewModel>();
            builder.RegisterType<PendingReservationsViewModel>();
            builder.RegisterType<PersonnelListViewModel>();
            builder.RegisterType<PersonViewModel>();
            builder.RegisterType<RenewPasswordViewModel>();
            builder.RegisterType<ReservationDetailViewModel>();
            builder.RegisterType<ReservationsPageViewModel>();
            builder.RegisterType<SearchApartmentViewModel>();
            builder.RegisterType<SearchPersonnelUnauthorizedViewModel>();
            builder.RegisterType<SearchPersonnelViewModel>();
            builder.RegisterType<SearchUserViewModel>();
            builder.RegisterType<SelectDevicePageViewModel>();
            builder.RegisterType<SettingsChangePasswordViewModel>();
            builder.RegisterType<SiteFinancialStatusViewModel>();
            builder.RegisterType<VerificationViewModel>();
            builder.RegisterType<SpecialOffersPageViewModel>();
            builder.RegisterType<TicketDetailViewModel>();
            builder.RegisterType<TicketListLayoutViewModel>();
            builder.RegisterType<TicketListViewModel>();
            builder.RegisterType<TicketSendMessageViewModel>();
            builder.RegisterType<UncompletedFaultsViewModel>();
            builder.RegisterType<UncompletedMaintenancesViewModel>();
            builder.RegisterType<UnpaidInvoiceViewModel>();

            // Same per-dependency, concrete-type registration as above, continued for the later
            // modules. The order of these lines does not affect resolution, because each type is
            // registered once and Autofac looks components up by type, not by position in the
            // list.
            builder.RegisterType<AuditResultPageViewModel>();
            builder.RegisterType<CreateAuditRecordPageViewModel>();
            builder.RegisterType<AuditListPageViewModel>();
            builder.RegisterType<SearchAuditFormViewModel>();
            builder.RegisterType<AuditFillingPageViewModel>();
            builder.RegisterType<DeviceListViewModel>();
            builder.RegisterType<TaskListViewModel>();
            builder.RegisterType<TaskPageViewModel>();
            builder.RegisterType<SearchDeviceBrandViewModel>();
            builder.RegisterType<SearchDeviceTypeViewModel>();
            builder.RegisterType<ControlPointsViewModel>();
            builder.RegisterType<NewControlPointViewModel>();
            builder.RegisterType<TourRoutesViewModel>();
            builder.RegisterType<NewTourRouteViewModel>();
            builder.RegisterType<SelectControlPointViewModel>();
            builder.RegisterType<ToursViewModel>();
            builder.RegisterType<SearchTourRouteViewModel>();
            builder.RegisterType<TourDetailViewModel>();
            builder.RegisterType<SiteDetailViewModel>();
            builder.RegisterType<SelectTourRouteViewModel>();
            builder.RegisterType<StartTourViewModel>();
            builder.RegisterType<ControlPointReadViewModel>();
            builder.RegisterType<ControlPointUnreadViewModel>();
            builder.RegisterType<ToursFilterViewModel>();
            builder.RegisterType<TourCompleteViewModel>();
            builder.RegisterType<DeveloperOptionsViewModel>();
            builder.RegisterType<TourRunningViewModel>();
            builder.RegisterType<ControlPointActivityViewModel>();
            builder.RegisterType<ControlListsViewModel>();
            builder.RegisterType<ControlListCreateViewModel>();
            builder.RegisterType<ControlQuestionCreateViewModel>();
            builder.RegisterType<LanguageSettingPageViewModel>();
            builder.RegisterType<AppStartupPageViewModel>();
            builder.RegisterType<SelectControlListViewModel>();
            builder.RegisterType<MenuOffPageViewModel>();
            builder.RegisterType<ServiceUnavailablePageViewModel>();
            builder.RegisterType<PoolValuesViewModel>();
            builder.RegisterType<NewPoolValueViewModel>();
            builder.RegisterType<SearchBlockViewModel>();
            builder.RegisterType<IncomingShipmentsViewModel>();
            builder.RegisterType<OutgoingShipmentsViewModel>();
            builder.RegisterType<ShipmentFilterViewModel>();
            builder.RegisterType<NewIncomingShipmentViewModel>();
            builder.RegisterType<NewOutgoingShipmentViewModel>();
            builder.RegisterType<MeterReadingsViewModel>();
            builder.RegisterType<NewMeterReadingViewModel>();
            builder.RegisterType<VehiclesViewModel>();
            builder.RegisterType<NewVehicleViewModel>();
            builder.RegisterType<SearchVehicleBrandViewModel>();
            builder.RegisterType<SearchVehicleModelViewModel>();
            builder.RegisterType<VehicleDetailViewModel>();
            builder.RegisterType<VisitorsViewModel>();
            builder.RegisterType<NewVisitorViewModel>();
            builder.RegisterType<VisitorDetailViewModel>();

            //services
            builder.RegisterType<AuditService>().As<IAuditService>().SingleInstance();
            // As<I>() exposes each service only under its interface, so consumers must ask for the
            // interface, and asking the container for the concrete class fails. SingleInstance
            // makes Autofac create one object on first resolve and hand that same object to every
            // later request from this container. As a result, any state a service keeps is shared
            // by every view model that receives it.
            builder.RegisterType<BankService>().As<IBankService>().SingleInstance();
            builder.RegisterType<BankService>().As<IBankService>().SingleInstance();
            builder.RegisterType<CollectionService>().As<ICollectionService>().SingleInstance();
            builder.RegisterType<CommunicationService>().As<ICommunicationService>().SingleInstance();
            builder.RegisterType<CommunicationService>().As<ICommunicationService>().SingleInstance();
            builder.RegisterType<ContactService>().As<IContactService>().SingleInstance();
            builder.RegisterType<CurrentAccountService>().As<ICurrentAccountService>().SingleInstance();
            builder.RegisterType<DashboardService>().As<IDashboardService>().SingleInstance();
            builder.RegisterType<DebitService>().As<IDebitService>().SingleInstance();
            builder.RegisterType<DebtInformationService>().As<IDebtInformationService>().SingleInstance();
            // Registered like the module services, so a single instance is shared by everything
            // that asks for the interface from this container.
            builder.RegisterType<ErrorLogService>().As<IErrorLogService>().SingleInstance();
            builder.RegisterType<FacilityService>().As<IFacilityService>().SingleInstance();
            builder.RegisterType<FaultService>().As<IFaultService>().SingleInstance();
            builder.RegisterType<FeedbackPageService>().As<IFeedbackPageService>().SingleInstance();
            builder.RegisterType<FeedbackPageService>().As<IFeedbackPageService>().SingleInstance();
             builder.RegisterType<ForceUpdateService>().As<IForceUpdateService>().SingleInstance();
            builder.RegisterType<SettingsService>().As<ISettingsService>().SingleInstance();
            builder.RegisterType<LoginService>().As<ILoginService>().SingleInstance();
            builder.RegisterType<MaintenanceService>().As<IMaintenanceService>().SingleInstance();
            builder.RegisterType<MenuService>().As<IMenuService>().SingleInstance();
            builder.RegisterType<NotificationTokenService>().As<INotificationTokenService>().SingleInstance();
            builder.RegisterType<PersonnelService>().As<IPersonnelService>().SingleInstance();
            builder.RegisterType<PersonService>().As<IPersonService>().SingleInstance();
            // Registered as a container-wide singleton under its interface, like the services
            // around it, so every consumer works with the same instance.
            builder.RegisterType<PolicyManager>().As<IPolicyManager>().SingleInstance();
            builder.RegisterType<ReservationService>().As<IReservationService>().SingleInstance();
            builder.RegisterType<SearchApartmentService>().As<ISearchApartmentService>().SingleInstance();
            builder.RegisterType<SiteFinancialStatusService>().As<ISiteFinancialStatusService>().SingleInstance();
            builder.RegisterType<SpecialOfferService>().As<ISpecialOfferService>().SingleInstance();
            builder.RegisterType<SpecialOfferService>().As<ISpecialOfferService>().SingleInstance();
            builder.RegisterType<TicketService>().As<ITicketService>().SingleInstance();
            builder.RegisterType<UnpaidInvoiceService>().As<IUnpaidInvoiceService>().SingleInstance();
            builder.RegisterType<TaskService>().As<ITaskService>().SingleInstance();
            builder.RegisterType<ControlPointsService>().As<IControlPointsService>().SingleInstance();
            builder.RegisterType<TourRoutesService>().As<ITourRoutesService>().SingleInstance();
            builder.RegisterType<ToursService>().As<IToursService>().SingleInstance();
            // Managers use the same interface-plus-SingleInstance pattern as the services, so each
            // is created once on first resolve and then shared by every consumer of this
            // container.
            builder.RegisterType<PushNotificationNavigationManager>().As<IPushNotificationNavigationManager>().SingleInstance();
            builder.RegisterType<NFCManager>().As<INFCManager>().SingleInstance();
            builder.RegisterType<QRManager>().As<IQrManager>().SingleInstance();
            builder.RegisterType<ControlListService>().As<IControlListService>().SingleInstance();
            // Resolving a view model pulls in its services lazily, so a singleton is constructed
            // the first time any view model that needs it is resolved, not when the container is
            // built.
            builder.RegisterType<PoolValuesService>().As<IPoolValuesService>().SingleInstance();
            builder.RegisterType<IncomingShipmentService>().As<IIncomingShipmentService>().SingleInstance();
            builder.RegisterType<OutgoingShipmentService>().As<IOutgoingShipmentService>().SingleInstance();
            builder.RegisterType<MeterReadingService>().As<IMeterReadingService>().SingleInstance();
            builder.RegisterType<VehicleService>().As<IVehicleService>().SingleInstance();
            builder.RegisterType<DeviceService>().As<IDeviceService>().SingleInstance();
            builder.RegisterType<VisitorsService>().As<IVisitorsService>().SingleInstance();
            // Autofac does not check constructor dependencies when the container is built. A view
            // model that needs an interface with no registration here fails only when it is first
            // resolved, not in this method or in Build.
            return builder;
        }
        #endregion
    }
}
