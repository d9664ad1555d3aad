// The view models import MvvmHelpers, which has a BaseViewModel of its own; they all mean this one.
global using BaseViewModel = ZalleVia.Core.ViewModel.BaseViewModel;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.DS;
using ZalleVia.Globalization;
using ZalleVia.Modules.Feedback;
using ZalleVia.Templates.Popups;
using ZalleVia.Utility;
using ZalleVia.Utility.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Core.ViewModel
{
    public abstract class BaseViewModel : BindableBase, IViewModel
    {
        #region Fields        

        /// <summary>
        /// One ActionPopup is created on first use and reused by both ShowActionPopup overloads.
        /// Each call overwrites every property it sets, so values from an earlier popup do not
        /// carry over.
        /// </summary>
        private ActionPopup ActionPopupPage;
        /// <summary>
        /// ShowInformationPopup, ShowSuccessInformationPopup and ShowErrorInformationPopup all
        /// reuse this single InformationPopup instance.
        /// </summary>
        private InformationPopup PopupPage;

        /// <summary>
        /// Set in the constructor only when the view model implements IListPagination; MoreCommand
        /// calls it to load the next page.
        /// </summary>
        private Func<Task> LoadMoreMethod { get; set; }
        /// <summary>
        /// Built on the first partial load and reused by later LoadData calls.
        /// </summary>
        private ProgressDialogConfig DialogConfig { get; set; }

        /// <summary>
        /// While true, MoreCommand loads nothing more. ResetPagination clears it.
        /// </summary>
        protected bool EndOfPage;

        private bool isPageEnabled;
        private bool isPageLoading;
        private bool hasInsertAccess;
        private bool hasFullAccess;
        private bool isSearchRunning;

        private string authorizationText;

        /// <summary>
        /// Empty by default. It runs nothing from the base constructor, which calls only
        /// InitBaseCommands.
        /// </summary>
        public virtual void InitCommands()
        {
        }

        protected Page CurrentPage { get; set; }
        /// <summary>
        /// Starts at 0 and is raised before each load-more call. After ResetPagination, the first
        /// MoreCommand run loads page 1.
        /// </summary>
        protected int PageNumber { get; set; }
        /// <summary>
        /// Holds the ErrorDetail of the last failed ServiceResult seen by ControlServiceResult.
        /// FeedbackCommand passes it to FeedbackPage.
        /// </summary>
        private string ErrorDetail { get; set; }
        public bool IsPageEnabled
        {
            get => isPageEnabled;
            set
            {
                isPageEnabled = value;
                OnPropertyChanged("IsPageEnabled");
            }
        }

        /// <summary>
        /// LoadData sets this while a full-page load runs. MoreCommand checks it, so no next page
        /// is requested during such a load.
        /// </summary>
        public bool IsPageLoading
        {
            get => isPageLoading;
            set
            {
                isPageLoading = value;
                OnPropertyChanged("IsPageLoading");
            }
        }

        public bool HasInsertAccess
        {
            get => hasInsertAccess;
            set
            {
                hasInsertAccess = value;
                OnPropertyChanged("HasInsertAccess");
            }
        }

        public bool HasFullAccess
        {
            get => hasFullAccess;
            set
            {
                hasFullAccess = value;
                OnPropertyChanged("HasFullAccess");
            }
        }

        public bool IsSearchRunning
        {
            get => isSearchRunning;
            set
            {
                isSearchRunning = value;
                OnPropertyChanged("IsSearchRunning");
            }
        }

        /// <summary>
        /// Count of searches begun with StartSearch and not yet closed with EndSearch. Each
        /// StartSearch must be matched by exactly one EndSearch.
        /// </summary>
        private int pendingSearches;

        /// <summary>
        /// Searches may overlap: IsSearchRunning stays set until the last one started has ended,
        /// so a search that ends first does not leave the later one's results appended.
        /// </summary>
        protected void StartSearch()
        {
            pendingSearches++;
            IsSearchRunning = true;
        }

        protected void EndSearch()
        {
            pendingSearches--;
            IsSearchRunning = pendingSearches > 0;
        }

        public string AuthorizationText
        {
            get { return authorizationText; }
            set
            {
                authorizationText = value;
                OnPropertyChanged(nameof(AuthorizationText));
            }
        }

        #endregion

        #region Public Commands

        public ICommand SendEmailCommand { get; set; }
        public ICommand CallCommand { get; set; }
        public ICommand SendSmsCommand { get; set; }
        public ICommand MoreCommand { get; set; }
        public ICommand FeedbackCommand { get; set; }
        public ICommand GoBackCommand { get; set; }

        #endregion

        protected BaseViewModel(Page currentPage)
        {
            // Pagination support is found by type test, so a subclass only has to implement
            // IListPagination to get a working MoreCommand. Other view models leave MoreCommand
            // null.
            if (this is IListPagination pagination)
            {
                LoadMoreMethod = pagination.LoadListItems;

                MoreCommand = new Command(async () =>
                {
                    // A page is requested only when another page may exist, no full-page load is
                    // running and a loader is set.
                    if (!EndOfPage && !IsPageLoading && LoadMoreMethod != null)
                    {
                        PageNumber++;
                        await LoadMoreMethod();
                    }
                });
            }

            CurrentPage = currentPage;
            // The page binds to this view model here, so its bindings point at this instance from
            // construction on.
            currentPage.BindingContext = this;
            InitBaseCommands();
        }

        protected BaseViewModel(Page currentPage, bool useGoogleAnalytics, string googleAnalyticsTitle) : this(currentPage)
        {
            // Page tracking happens after the base constructor has run, so the page is already
            // bound before the event is sent.
            if (useGoogleAnalytics)
                FirebaseAnalyticsConnecter.Track_App_Page(googleAnalyticsTitle);
        }

        /// <summary>
        /// Call this before reloading a list from the start, so MoreCommand is allowed to run again
        /// and counts pages from 1.
        /// </summary>
        public virtual void ResetPagination()
        {
            EndOfPage = false;
            PageNumber = 0;
        }

        private void InitBaseCommands()
        {
            // The contact commands act only when the command parameter is a string; any other
            // parameter, null included, does nothing.
            SendEmailCommand = new CustomCommand(e =>
            {
                if (e is string email)
                    email.SendEmail();
            });

            CallCommand = new CustomCommand(e =>
            {
                if (e is string phone)
                    phone.CallNumber();
            });

            SendSmsCommand = new CustomCommand(e =>
            {
                if (e is string phone)
                    phone.SendSms();
            });

            // Closes any open popups before going to the feedback page, which receives the error
            // detail kept by ControlServiceResult. That detail is null if no failed result has
            // been handled yet.
            FeedbackCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await ZalleVia.Utility.NavigationManager
                    .NavigateTo(new FeedbackPage(ErrorDetail), false);
            });

            // Used as the cancel action of the error popup, and only closes the popups.
            GoBackCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });
        }

        #region Common Methods

        /// <summary>
        /// Runs every task factory at the same time and waits for all of them. With usePageLoading
        /// (the default) the page is disabled and shows its loading state. With usePageLoading
        /// false and usePartialLoading true, a progress dialog is shown instead. With both false,
        /// nothing is shown.
        /// </summary>
        public async Task LoadData(bool usePartialLoading = true, bool usePageLoading = true, params Func<Task>[] tasks)
        {
            try
            {
                if (usePageLoading)
                {
                    IsPageEnabled = false;
                    IsPageLoading = true;
                }

                // Select is lazy, so no task starts until Task.WhenAll enumerates the sequence.
                // Each factory is therefore called exactly once, inside whichever branch runs.
                var requestTasks = tasks.Select(x => x());

                if (!usePageLoading && usePartialLoading)
                {
                    if (DialogConfig == null)
                    {
                        DialogConfig = new ProgressDialogConfig()
                            .SetTitle(string.Empty)
                            .SetAutoShow(true)
                            .SetIsDeterministic(false)
                            .SetMaskType(MaskType.None)
                            .SetCancel(null, null);
                    }

                    // The using block disposes the dialog even if a task throws before Hide is
                    // reached.
                    using (var dialog = UserDialogs.Instance.Progress(DialogConfig))
                    {
                        await Task.WhenAll(requestTasks);
                        dialog.Hide();
                    }
                }
                else
                    await Task.WhenAll(requestTasks);

                GC.Collect();
            }
            catch
            {
            }
            finally
            {
                // This runs whether the tasks finished or threw, so the page is always re-enabled
                // after a full-page load.
                if (usePageLoading)
                {
                    IsPageEnabled = true;
                    IsPageLoading = false;
                }
            }
        }

        /// <summary>
        /// A successful result does nothing. A null result and a failed result both leave the
        /// current page before showing a popup. Nothing happens at all when NavigationManager
        /// reports the service as unavailable.
        /// </summary>
        public async Task ControlServiceResult(ServiceResult result)
        {
            if (NavigationManager.IsServiceUnavailable())
                return;
            
            // A missing result is treated like a fallback failure: it offers feedback with
            // FeedbackCommand, or a plain close with GoBackCommand.
            if (result == null)
            {
                await NavigationManager.GoBack();
                await ShowActionPopup($"{AppResources.BaseViewModel_YasadiginizSorununCozumlenmesiIcin}{Environment.NewLine}{Environment.NewLine}{AppResources.BaseViewModel_SorunuBizeBildirmekIster}", AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "FeedbackError.svg", FeedbackCommand, GoBackCommand, null, null, false, false, AppResources.BaseViewModel_UzgunuzBirseylerYolundaGitmedi, true, true, false, "FeedbackError.svg");
            }
            else if (result != null && !result.Success)
            {
                await NavigationManager.GoBack();
                // The popup is shown about 1.1 seconds after going back, once that navigation has
                // run.
                await Task.Delay(1100);

                ErrorDetail = result.ErrorDetail;

                // Fallback failures offer the feedback popup. Other failures show the service's
                // own message in a single-button error popup.
                if (result.IsFromFallback)
                    await ShowActionPopup($"{AppResources.BaseViewModel_YasadiginizSorununCozumlenmesiIcin}{Environment.NewLine}{Environment.NewLine}{AppResources.BaseViewModel_SorunuBizeBildirmekIster}", AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "FeedbackError.svg", FeedbackCommand, GoBackCommand, null, null, false, false, AppResources.BaseViewModel_UzgunuzBirseylerYolundaGitmedi, true, true, false, "FeedbackError.svg");
                else
                    await ShowErrorInformationPopup(result.Message);
            }
        }

        protected static void DismissKeyboard()
        {
            // Only Android calls the keyboard service. Failures are ignored, including a null from
            // DependencyService.Get when no implementation is registered.
            if (Device.RuntimePlatform == "Android")
            {
                try
                {
                    DependencyService.Get<IForceKeyboardService>().DismissKeyboard();
                }
                catch (Exception)
                {
                }
            }
        }

        public void ShowSuccessToast(string message, TimeSpan? duration = null)
        {
            try
            {
                // Two spaces are put before the message. The duration is 3 seconds unless one is
                // given.
                var successConfiguration = new ToastConfig($"  {message}")
                    .SetMessageTextColor(System.Drawing.Color.White)
                    .SetBackgroundColor(System.Drawing.Color.FromArgb(0,165,223))
                    .SetDuration(duration ?? TimeSpan.FromSeconds(3));

                UserDialogs.Instance.Toast(successConfiguration);
            }
            catch (Exception ex)
            {
                // A toast that fails to show is only written to the console and does not reach the
                // caller.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// The short overload always shows the header icon and hides the header text. Empty or null
        /// button icon names fall back to OkeyIcon.svg and CancelIcon.svg.
        /// </summary>
        protected async Task ShowActionPopup(string message, string acceptButtonText, string cancelButtonText, string headerSvgName, ICommand acceptCommand, ICommand cancelCommand, string cancelButtonSvgName = "", string acceptButtonSvgName = "", bool showAcceptButtonSvg = true, bool showCancelButtonSvg = true)
        {
            if (ActionPopupPage == null)
                ActionPopupPage = new ActionPopup();

            ActionPopupPage.SvgName = headerSvgName;
            ActionPopupPage.ShowHeaderSvg = true;
            ActionPopupPage.CancelButtonText = cancelButtonText;
            ActionPopupPage.AcceptButtonText = acceptButtonText;
            ActionPopupPage.AcceptCommand = acceptCommand;
            ActionPopupPage.CancelCommand = cancelCommand;
            ActionPopupPage.Message = message;
            ActionPopupPage.HeaderText = string.Empty;
            ActionPopupPage.ShowHeaderText = false;
            ActionPopupPage.ShowAcceptButtonSvg = showAcceptButtonSvg;
            ActionPopupPage.ShowCancelButtonSvg = showCancelButtonSvg;
            ActionPopupPage.AcceptButtonSvgName = string.IsNullOrEmpty(acceptButtonSvgName) ? "OkeyIcon.svg" : acceptButtonSvgName;
            ActionPopupPage.CancelButtonSvgName = string.IsNullOrEmpty(cancelButtonSvgName) ? "CancelIcon.svg" : cancelButtonSvgName;
            ActionPopupPage.ShowBoxView = false;
     
            // Open popups are closed before pushing, so this popup appears on its own.
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            await CurrentPage.Navigation.PushPopupAsync(ActionPopupPage);
        }

        /// <summary>
        /// The full overload passes every value through unchanged, with no icon-name fallbacks.
        /// ControlServiceResult uses it with header text and no button icons.
        /// </summary>
        protected async Task ShowActionPopup(string message, string acceptButtonText, string cancelButtonText, string headerSvgName, ICommand acceptCommand, ICommand cancelCommand, string cancelButtonSvgName, string acceptButtonSvgName, bool showAcceptButtonSvg, bool showCancelButtonSvg, string headerText, bool showHeaderText, bool showHeaderSvg, bool showBoxView, string svgName = "InformationIcon.svg")
        {
            if (ActionPopupPage == null)
                ActionPopupPage = new ActionPopup();

            ActionPopupPage.SvgName = svgName;
            ActionPopupPage.ShowHeaderSvg = showHeaderSvg;
            ActionPopupPage.CancelButtonText = cancelButtonText;
            ActionPopupPage.AcceptButtonText = acceptButtonText;
            ActionPopupPage.AcceptCommand = acceptCommand;
            ActionPopupPage.CancelCommand = cancelCommand;
            ActionPopupPage.Message = message;
            ActionPopupPage.HeaderText = headerText;
            ActionPopupPage.ShowHeaderText = showHeaderText;
            ActionPopupPage.ShowAcceptButtonSvg = showAcceptButtonSvg;
            ActionPopupPage.ShowCancelButtonSvg = showCancelButtonSvg;
            ActionPopupPage.AcceptButtonSvgName = acceptButtonSvgName;
            ActionPopupPage.CancelButtonSvgName = cancelButtonSvgName;
            ActionPopupPage.ShowBoxView = showBoxView;

            await CurrentPage.Navigation.PopAllPopupCustom(true);
            await CurrentPage.Navigation.PushPopupAsync(ActionPopupPage);
        }

        /// <summary>
        /// Only this method sets Header and IsHeaderVisible. The success and error popups share the
        /// same instance and keep whatever header values it last set.
        /// </summary>
        protected async Task ShowInformationPopup(string svgName, string message, string ButtonText = null, ICommand buttonClickCommand = null, string titleText = "")
        {
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            await Task.Delay(200);

            if (PopupPage == null)
                PopupPage = new InformationPopup();
            
            PopupPage.SvgName = svgName;
            PopupPage.ButtonCommand = buttonClickCommand;
            PopupPage.Header = titleText;
            // An empty or null button text falls back to the localized OK text. The other two
            // information popups do the same.
            PopupPage.ButtonText = string.IsNullOrEmpty(ButtonText) ? AppResources.ImageGallery_Tamam : ButtonText;
            PopupPage.Message = message;
            // The header is shown only when titleText is not empty; the default empty title hides
            // it.
            PopupPage.IsHeaderVisible = !string.IsNullOrEmpty(titleText);
            
            await CurrentPage.Navigation.PushPopupAsync(PopupPage);
        }

        protected async Task ShowSuccessInformationPopup(string message, string ButtonText = null, ICommand defaultButtonCommand = null)
        {
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            await Task.Delay(50);

            if (PopupPage == null)
                PopupPage = new InformationPopup();

            // Shows the approved icon. The button runs defaultButtonCommand, or no command when
            // that is null.
            PopupPage.SvgName = "ApprovedIcon.svg";
            PopupPage.ButtonText = string.IsNullOrEmpty(ButtonText) ? AppResources.ImageGallery_Tamam : ButtonText;
            PopupPage.Message = message;
            PopupPage.ButtonCommand = defaultButtonCommand;
            await CurrentPage.Navigation.PushPopupAsync(PopupPage);
        }
        /// <summary>
        /// ButtonCommand is cleared here, so the button runs no command an earlier information
        /// popup assigned.
        /// </summary>
        public async Task ShowErrorInformationPopup(string message, string ButtonText = null)
        {
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            await Task.Delay(50);

            if (PopupPage == null)
                PopupPage = new InformationPopup();

            PopupPage.SvgName = "InformationIcon.svg";
            PopupPage.ButtonText = string.IsNullOrEmpty(ButtonText) ? AppResources.ImageGallery_Tamam : ButtonText;
            PopupPage.Message = message;
            PopupPage.ButtonCommand = null;
            await CurrentPage.Navigation.PushPopupAsync(PopupPage);
        }

        #endregion
    }
}
