/*
 * Builds the Autofac dependency container for the app. CreateContainer makes a fresh
 * ContainerBuilder, hands it to RegisterDependencies and then builds it, so every registration has
 * to be made inside that method before Build runs. View models are registered by their own
 * concrete type with Autofac's default lifetime, so each resolve gives a new instance. Services
 * are registered only under their interfaces as single instances, so every view model that asks
 * for, say, ITicketService from one container gets the same object.
 */
using Autofac;
using ZalleVia.Helper;
using ZalleVia.Modules;
using ZalleVia.Modules.Login;
using ZalleVia.Modules.Main;
using ZalleVia.Modules.Persons;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Modules.Settings;
using ZalleVia.Modules.Dashboard;
using ZalleVia.Modules.Ticket;
using ZalleVia.Modules.Notification;
using ZalleVia.Modules.Communication;
using ZalleVia.Modules.Debit;
using ZalleVia.Modules.Fault;
using ZalleVia.Modules.DebtInformation;
using ZalleVia.Modules.ForceUpdate;
using ZalleVia.Modules.SpecialOffers;
using ZalleVia.Modules.Maintenance;
using ZalleVia.Modules.UnpaidInvoices;
using ZalleVia.Modules.Reservation;
using ZalleVia.Modules.CurrentAccount;
using ZalleVia.Modules.Personnel;
using ZalleVia.Modules.SiteFinancialStatus;
using ZalleVia.Modules.CollectionEntry;
using ZalleVia.Modules.Facilities;
using ZalleVia.Modules.ForgetPassword;
using ZalleVia.Modules.Feedback;
using ZalleVia.Modules.Contacts;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Bank;
using ZalleVia.Modules.Audit;
using ZalleVia.Modules.Devices;

namespace ZalleVia.IOC
{
    public class AppSetup
    {
        /// <summary>
        /// Each call builds a separate container, so singleton services are shared only within the
        /// container returned here. Calling it twice gives two independent sets of service
        /// instances that share no state.
        /// </summary>
        public IContainer CreateContainer()
        {
            var cb = new ContainerBuilder();

            // Every registration has to be on the builder before Build runs, because the container
            // returned below only knows what was registered on this builder.
            RegisterDependencies(cb);

            // Build does not check constructor dependencies up front. A dependency that the
            // container cannot supply shows up only when a type that needs it is resolved.
            return cb.Build();
        }


        #region Registers
        /// <summary>
        /// Protected virtual, so a derived setup class can override it to add or swap
        /// registrations. An override that does not call the base gets none of the registrations
        /// below. In Autofac a later registration of the same service becomes the default, so
        /// registrations made after calling the base replace the ones made here.
        /// </summary>
        protected virtual void RegisterDependencies(ContainerBuilder cb)
        {
            #region ViewModels
            // RegisterType with no As clause exposes each view model only as its concrete class,
            // with the default per-dependency lifetime. Resolving the same view model twice gives
            // two separate instances with no shared state. Their constructor parameters are filled
            // from the container, and any parameter the container cannot supply must be passed in
            // at resolve time.
            cb.RegisterType<AssociatedPersonViewModel>();
            cb.RegisterType<BankCategoriesViewModel>();
            cb.RegisterType<BankDetailViewModel>();
            cb.RegisterType<BankListViewModel>();
            cb.RegisterType<CampaignDetailPageViewModel>();
            cb.RegisterType<CampaignRegisterPageViewModel>();
            cb.RegisterType<CampaignsPageViewModel>();
            cb.RegisterType<CampaignSummaryPageViewModel>();
            cb.RegisterType<CollectionDetailViewModel>();
            cb.RegisterType<CollectionEntryViewModel>();
            cb.RegisterType<CollectionListViewModel>();
            cb.RegisterType<CommunicationViewModel>();
            cb.RegisterType<CompletedFaultsViewModel>();
            cb.RegisterType<CompletedMaintenancesViewModel>();
            cb.RegisterType<CompletedReservationsViewModel>();
            cb.RegisterType<CompletedTicketDetailViewModel>();
            cb.RegisterType<ConnectedPersonDetailViewModel>();
            cb.RegisterType<ContactListViewModel>();
            cb.RegisterType<CreateFaultPageViewModel>();
            cb.RegisterType<CreditCardPageViewModel>();
            cb.RegisterType<CurrentAccountDetailViewModel>();
            cb.RegisterType<CurrentAccountViewModel>();
            cb.RegisterType<DashboardViewModel>();
            cb.RegisterType<DebitDetailViewModel>();
            cb.RegisterType<DebitListViewModel>();
            cb.RegisterType<DebtInformationPageViewModel>();
            cb.RegisterType<FacilityListViewModel>();
            cb.RegisterType<FaultsPageViewModel>();
            cb.RegisterType<FeedbackPageViewModel>();
            cb.RegisterType<ForgetPasswordViewModel>();
            cb.RegisterType<GeneralSettingsViewModel>();
            cb.RegisterType<IndependentMaintenanceCreateFormViewModel>();
            cb.RegisterType<IndependentMaintenanceCreateViewModel>();
            cb.RegisterType<LoginViewModel>();
            cb.RegisterType<MainPageViewModel>();
            cb.RegisterType<MaintenanceCreateFormPageViewModel>();
            cb.RegisterType<MaintenanceCreateViewModel>();
            cb.RegisterType<MaintenanceDetailPageViewModel>();
            cb.RegisterType<MaintenancesPageViewModel>();
            cb.RegisterType<MenuViewModel>();
            cb.RegisterType<NewDebitPageViewModel>();
            cb.RegisterType<NewDeviceViewModel>();
            cb.RegisterType<NewTicketViewModel>();
            cb.RegisterType<NotificationListViewModel>();
            cb.RegisterType<PendingPersonsViewModel>();
            cb.RegisterType<PendingReservationsViewModel>();
            cb.RegisterType<PersonnelListViewModel>();
            cb.RegisterType<PersonViewModel>();
            cb.RegisterType<RenewPasswordViewModel>();
            cb.RegisterType<ReservationDetailViewModel>();
            cb.RegisterType<ReservationsPageViewModel>();
            cb.RegisterType<SearchApartmentViewModel>();
            cb.RegisterType<SearchPersonnelUnauthorizedViewModel>();
            cb.RegisterType<SearchPersonnelViewModel>();
            cb.RegisterType<SearchUserViewModel>();
            cb.RegisterType<SelectDevicePageViewModel>();
            cb.RegisterType<SettingsChangePasswordViewModel>();
            cb.RegisterType<SiteFinancialStatusViewModel>();
            cb.RegisterType<SmsVerificationViewModel>();
            cb.RegisterType<SpecialOffersPageViewModel>();
            cb.RegisterType<TicketDetailViewModel>();
            cb.RegisterType<TicketListLayoutViewModel>();
            cb.RegisterType<TicketListViewModel>();
            cb.RegisterType<TicketSendMessageViewModel>();
            cb.RegisterType<UncompletedFaultsViewModel>();
            cb.RegisterType<UncompletedMaintenancesViewModel>();
            cb.RegisterType<UnpaidInvoiceViewModel>();
            cb.RegisterType<AuditResultPageViewModel>();
            cb.RegisterType<CreateAuditRecordPageViewModel>();
            cb.RegisterType<AuditListPageViewModel>();
            cb.RegisterType<SearchAuditFormViewModel>();
            cb.RegisterType<AuditFillingPageViewModel>();
            cb.RegisterType<DeviceListViewModel>();


            #endregion

            #region Services

            // SingleInstance creates one shared instance per container on first resolve and keeps
            // it until the container is disposed. Any state a service holds is therefore seen by
            // every view model that uses it. Because each service is registered with As, it can be
            // resolved only by its interface, not by its concrete class.
            cb.RegisterType<AuditService>().As<IAuditService>().SingleInstance();
            cb.RegisterType<BankService>().As<IBankService>().SingleInstance();
            cb.RegisterType<BankService>().As<IBankService>().SingleInstance();
            cb.RegisterType<CollectionService>().As<ICollectionService>().SingleInstance();
            cb.RegisterType<CommunicationService>().As<ICommunicationService>().SingleInstance();
            cb.RegisterType<CommunicationService>().As<ICommunicationService>().SingleInstance();
            cb.RegisterType<ContactService>().As<IContactService>().SingleInstance();
            cb.RegisterType<CurrentAccountService>().As<ICurrentAccountService>().SingleInstance();
            cb.RegisterType<DashboardService>().As<IDashboardService>().SingleInstance();
            cb.RegisterType<DebitService>().As<IDebitService>().SingleInstance();
            cb.RegisterType<DebtInformationService>().As<IDebtInformationService>().SingleInstance();
            cb.RegisterType<ErrorLogService>().As<IErrorLogService>().SingleInstance();
            cb.RegisterType<FacilityService>().As<IFacilityService>().SingleInstance();
            cb.RegisterType<FaultService>().As<IFaultService>().SingleInstance();
            cb.RegisterType<FeedbackPageService>().As<IFeedbackPageService>().SingleInstance();
            cb.RegisterType<FeedbackPageService>().As<IFeedbackPageService>().SingleInstance();
            cb.RegisterType<ForceUpdateService>().As<IForceUpdateService>().SingleInstance();
            cb.RegisterType<SettingsService>().As<ISettingsService>().SingleInstance();
            cb.RegisterType<LoginService>().As<ILoginService>().SingleInstance();
            cb.RegisterType<MaintenanceService>().As<IMaintenanceService>().SingleInstance();
            cb.RegisterType<MenuService>().As<IMenuService>().SingleInstance();
            cb.RegisterType<NotificationTokenService>().As<INotificationTokenService>().SingleInstance();
            cb.RegisterType<PersonnelService>().As<IPersonnelService>().SingleInstance();
            cb.RegisterType<PersonService>().As<IPersonService>().SingleInstance();
            cb.RegisterType<PolicyManager>().As<IPolicyManager>().SingleInstance();
            cb.RegisterType<ReservationService>().As<IReservationService>().SingleInstance();
            cb.RegisterType<SearchApartmentService>().As<ISearchApartmentService>().SingleInstance();
            cb.RegisterType<SiteFinancialStatusService>().As<ISiteFinancialStatusService>().SingleInstance();
            cb.RegisterType<SpecialOfferService>().As<ISpecialOfferService>().SingleInstance();
            cb.RegisterType<SpecialOfferService>().As<ISpecialOfferService>().SingleInstance();
            cb.RegisterType<TicketService>().As<ITicketService>().SingleInstance();
            cb.RegisterType<UnpaidInvoiceService>().As<IUnpaidInvoiceService>().SingleInstance();
            cb.RegisterType<VerificationService>().As<IVerificationService>().SingleInstance();



            #endregion
        }

        #endregion

    }
}
