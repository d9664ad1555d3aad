/*
 * Abstract base page that resolves its view model from the Autofac container, but only when the
 * navigation layer grants the page access. It then copies insert and update rights and a localized
 * authority message onto that view model. Derived pages call InitViewModel after the constructor
 * has set the layout defaults. That method blocks on two background tasks, so the access flags are
 * settled before it binds IsLoading and sends analytics. OnAppearing styles the Android status
 * bar, and OnBackButtonPressed closes popups or consumes back presses.
 */
using ZalleVia.CustomControls;
using ZalleVia.DS;
using ZalleVia.IOC;
using ZalleVia.Modules.Main;
using ZalleVia.Utility;
using ZalleVia.Utility.Services;
using Autofac;
using Autofac.Core;
using Rg.Plugins.Popup.Services;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Core.View
{
    public abstract partial class BaseViewPage : ContentPage
    {
        #region Property
        /// <summary>
        /// Fetched on the first Android appearance and cached, so later appearances reuse the same
        /// global instance.
        /// </summary>
        private IStatusBarStyleManager statusBarService;
        #region ToBeOverride Property

        public abstract Modules.Menu.MenuAuthority[] UnauthorizedTypesForNavigation { get; }
        /// <summary>
        /// A null or empty code grants full and insert access without asking the authorization
        /// manager; otherwise it is the key passed to GetInsertUpdateAccesses.
        /// </summary>
        public abstract string AuthorityCode { get; }
        public abstract bool UseAuthorityControlTemplate { get; }
        #endregion

        #region Bindable Propeties

        /// <summary>
        /// Two-way bindable and false by default; OnAppearing reads it to choose the Android status
        /// bar icon style.
        /// </summary>
        public static readonly BindableProperty IsLightStatusBarIconProperty =
            BindableProperty.Create(nameof(IsLightStatusBarIcon), typeof(bool), typeof(BaseViewPage), false, BindingMode.TwoWay);

        public bool IsNavigationBarShadowEnabled { get; set; }

        /// <summary>
        /// Ekranların navigationlarının kaldırılıp kaldırılmadığı
        /// </summary>
        public bool HasNavigationBar { get; set; }
        public bool IsTopMarginEnabled { get; set; }
        public bool IsLightStatusBarIcon
        {
            get => (bool)GetValue(IsLightStatusBarIconProperty);
            set => SetValue(IsLightStatusBarIconProperty, value);
        }

        /// <summary>
        /// Bound in InitViewModel to the view model's IsPageLoading, so it stays false until a view
        /// model is bound.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty =
            BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(BaseViewPage), false, BindingMode.TwoWay);
        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        /// <summary>
        /// Set inside InitViewModel; when it is false, the method leaves BindingContext unset and
        /// skips analytics and bindings.
        /// </summary>
        public bool HasAccess { get; set; }
        public bool IsAuthorizationChecked { get; set; }
        /// <summary>
        /// When true, OnBackButtonPressed consumes every hardware back press, even while popups are
        /// open.
        /// </summary>
        public bool IsBackButtonDisabled { get; set; }
        #endregion
        #endregion

        #region Constructure
        /// <summary>
        /// Shadow, navigation bar and top margin default to on; derived constructors can change
        /// them before calling InitViewModel, which reads IsTopMarginEnabled.
        /// </summary>
        protected BaseViewPage()
        {
            IsNavigationBarShadowEnabled = true;
            HasNavigationBar = true;
            IsTopMarginEnabled = true;
            InitializeComponent();
        }
        #endregion

        #region Public Method
        public void InitViewModel<TViewModel>(params ConstantParameter[] parameters) where TViewModel : ViewModel.IViewModel
        {
            // The access check runs on a thread-pool task and is waited on synchronously, so the
            // caller is blocked until the navigation manager answers.
            Task.Run(async () => { HasAccess = await NavigationManager.PageHasAuthorize(this); IsAuthorizationChecked = true; }).Wait();

            if (HasAccess)
            {
                // The page itself is passed as a Page typed parameter, so view model constructors
                // taking a Page receive this instance; null or empty extra parameters add nothing.
                var lstviewparameters = new System.Collections.Generic.List<ConstantParameter>() { new TypedParameter(typeof(Page), this) };

                if (parameters != null && parameters.Any())
                {
                    lstviewparameters.AddRange(parameters);
                }

                try
                {
                    var viewModel = AppContainer.Instance.Resolve<TViewModel>(lstviewparameters);

                    BindingContext = viewModel;

                    if (string.IsNullOrEmpty(AuthorityCode))
                    {
                        viewModel.HasFullAccess = true;
                        viewModel.HasInsertAccess = true;
                    }
                    else
                    {
                        // Waited on so HasFullAccess, HasInsertAccess and AuthorizationText are
                        // set before the margin check below reads HasFullAccess; for example,
                        // OnlyRead selects the read-only message, and any unlisted value falls to
                        // the unknown-type message.
                        Task.Run(async () =>
                        {
                            var (insert, update, authority) = await Authorization.AuthorizationManager.GetInsertUpdateAccesses(AuthorityCode);

                            viewModel.HasFullAccess = update;
                            viewModel.HasInsertAccess = insert;

                            string message;
                            switch (authority)
                            {
                                case Modules.Menu.MenuAuthority.UnAuthority:
                                    message = Globalization.AppResources.BaseViewModel_YetkinizBulunmamaktadir;
                                    break;
                                case Modules.Menu.MenuAuthority.Full:
                                    message = Globalization.AppResources.BaseViewModel_FullYetkinizBulunmaktadir;
                                    break;
                                case Modules.Menu.MenuAuthority.OnlyRead:
                                    message = Globalization.AppResources.BaseViewModel_SadeceOkumaYetkinizBulunmaktadir;
                                    break;
                                case Modules.Menu.MenuAuthority.ReadAndInsert:
                                    message = Globalization.AppResources.BaseViewModel_OkumaVeYeniKayit;
                                    break;

                                default:
                                    message = Globalization.AppResources.BaseViewModel_BilinmeyenYetkiTipi;
                                    break;
                            }

                            viewModel.AuthorizationText = message;

                        }).Wait();

                        // Only pages with an authority code and update rights get a 10-unit top
                        // margin; the change is posted with BeginInvokeOnMainThread.
                        if (IsTopMarginEnabled && Content != null)
                        {
                            if (viewModel.HasFullAccess)
                            {
                                Device.BeginInvokeOnMainThread(() => Content.Margin = new Thickness(0, 10, 0, 0));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Resolution or authorization failures are written to the console and then
                    // Debugger.Break is called; execution continues to the binding below.
                    System.Console.WriteLine(ex);
                    Debugger.Break();
                }

                //backbutton için geri atma
                NavigationPage.SetBackButtonTitle(this, string.Empty);
                // BindingContext is the explicit source, so IsLoading follows IsPageLoading of the
                // view model resolved above.
                SetBinding(IsLoadingProperty, new Binding("IsPageLoading", source: BindingContext));
                SendPageAnalytics();
            }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Runs on a background task and reports the concrete page type name as the page and as
        /// both parts of an event, so a page class named X reports X three times.
        /// </summary>
        private void SendPageAnalytics()
        {
            Task.Run(() =>
            {
                string pageName = GetType().Name;
                FirebaseAnalyticsConnecter.Track_App_Page(pageName);
                FirebaseAnalyticsConnecter.Track_App_Event(pageName, pageName);
            });
        }
        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.Android)
            {
                if (statusBarService == null)
                {
                    statusBarService = DependencyService.Get<IStatusBarStyleManager>(DependencyFetchTarget.GlobalInstance);
                }

                // MainPage takes the icon style from its current content view instead of its own
                // property, so the hosted view decides the status bar look.
                statusBarService?.UpdateStatusBarTheme(this is MainPage page ? page.CurrentContentView.IsLightStatusBarIcon : IsLightStatusBarIcon);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (IsBackButtonDisabled)
            {
                return true;
            }

            // With popups open, a back press starts closing all of them and is consumed instead of
            // leaving the page; the pop is not awaited.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                try
                {
                    PopupNavigation.Instance.PopAllAsync();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

                return true;
            }

            // With no popups and back enabled, the default navigation handling applies.
            return base.OnBackButtonPressed();
        }
    }
}
