/*
 * Central navigation over the app's root page: pushing and popping pages and modals, replacing the
 * main page and finding the visible page, with an optional authorization check before a page is
 * shown. NavigateTo and PushModalAsync share the NavigationCompleted flag as a gate: a call made
 * while one is in progress is dropped, and the flag is released 250 ms later. The stack changes
 * themselves are posted to the main thread, so the returned tasks can finish before navigation
 * does. Most methods act only when MainPage is a NavigationPage.
 */
using ZalleVia.CustomControls;
using ZalleVia.Modules.SearchModals;
using System;
using System.Linq;
using System.Threading.Tasks;
using ZalleVia.Authorization;
using ZalleVia.Core.View;
using Xamarin.Forms;
using ZalleVia.Modules;
using ZalleVia.Modules.Unavailable;

namespace ZalleVia.Utility
{
    public static class NavigationManager
    {
        /// <summary>
        /// False while NavigateTo or PushModalAsync is running. Calls made in that window return
        /// without navigating.
        /// </summary>
        private static bool NavigationCompleted { get; set; } = true;

        /// <summary>
        /// A page that is not a BaseViewPage is always allowed. A BaseViewPage returns its cached
        /// HasAccess once it has been checked. Otherwise a null UnauthorizedTypesForNavigation
        /// allows it, and any other value is checked by AuthorizationManager together with
        /// AuthorityCode.
        /// </summary>
        public static async Task<bool> PageHasAuthorize(Page targetPage)
        {
            if (targetPage is BaseViewPage)
            {
                if ((targetPage as BaseViewPage).IsAuthorizationChecked)
                    return (targetPage as BaseViewPage).HasAccess;

                return ((targetPage as BaseViewPage).UnauthorizedTypesForNavigation == null || await AuthorizationManager.HasAuthorizationForNavigation(
                             (targetPage as BaseViewPage).UnauthorizedTypesForNavigation,
                             (targetPage as BaseViewPage).AuthorityCode));
            }


            return true;
        }

        /// <summary>
        /// clearStack removes the page that was on top before the push, so Back skips it.
        /// </summary>
        public static async Task NavigateTo(Page targetPage, bool controlAuthority = true, bool isAnimate = true, bool clearStack = false)
        {
            if (!NavigationCompleted)
                return;
            NavigationCompleted = false;

            if (Application.Current.MainPage is NavigationPage navPage)
            {
                // Captured before the push so that clearStack removes the page that was on top,
                // not the new page.
                var previousPage = navPage.CurrentPage;
                if (controlAuthority)
                {
                    // When access is denied nothing is pushed, but the back title is still set and
                    // the gate is still released after the delay.
                    if (await PageHasAuthorize(targetPage))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await navPage.Navigation.PushAsync(targetPage, isAnimate);
                            if (clearStack)
                                navPage.Navigation.RemovePage(previousPage);
                        });
                    }
                }
                else
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await navPage.Navigation.PushAsync(targetPage, isAnimate);
                        if (clearStack)
                            navPage.Navigation.RemovePage(previousPage);
                    });
                }

                
            }

            NavigationPage.SetBackButtonTitle(targetPage, string.Empty);
            // Holds the gate for 250 ms so that repeated taps in quick succession are ignored. The
            // delay does not wait for the posted push.
            await Task.Delay(250);

            NavigationCompleted = true;
        }

        public static async Task PopAsync()
        {
            await GoBack();
        }

        public static async Task PopToRootAndPushAsync(Page targetPage, bool controlAuthority = true, bool animated = true)
        {
            if (Application.Current.MainPage is NavigationPage navPage)
            {
                // Read before the push. The loop below then removes indices stackCount-1 down to
                // 1, which keeps the root at index 0 and the new page above the old pages.
                var stackCount = navPage.Navigation.NavigationStack.Count;

                await NavigateTo(targetPage, controlAuthority, animated);

                // Example: for [Root, A, B] followed by a push of New, index 2 (B) and then index
                // 1 (A) are removed, leaving [Root, New]. The loop runs whether or not NavigateTo
                // actually pushed.
                for (var i = stackCount; i > 1; i--)
                {
                    try
                    {
                        navPage.Navigation.RemovePage(navPage.Navigation.NavigationStack[i - 1]);
                    }
                    catch (ArgumentOutOfRangeException e)
                    {
                        Console.WriteLine(e);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same gate and authorization path as NavigateTo, but pushes modally, and
        /// exceptions from the push are logged.
        /// </summary>
        public static async Task PushModalAsync(Page targetPage, bool controlAuthority = true, bool showAnimation = true)
        {
            if (!NavigationCompleted)
                return;
            NavigationCompleted = false;

            if (Application.Current.MainPage is NavigationPage navPage)
            {
                if (controlAuthority)
                {
                    if (await PageHasAuthorize(targetPage))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                await navPage.Navigation.PushModalAsync(targetPage, showAnimation);
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e);
                            }
                        });
                    }
                }
                else
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await navPage.Navigation.PushModalAsync(targetPage, showAnimation);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                        }
                    });
                }
            }

            await Task.Delay(250);
            NavigationCompleted = true;
        }

        public static async Task GoBack()
        {
            if (Application.Current.MainPage is NavigationPage navPage)
            {
                // Pops only when a page sits above the root. A single-page stack is left alone,
                // and no gate is used.
                if (navPage.Navigation.NavigationStack.Count > 1)
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await navPage.PopAsync();
                    });
            }

            await Task.Delay(50);
        }

        public static async Task PopModalAsync()
        {
            if (Application.Current.MainPage is NavigationPage navPage)
            {
                if (navPage.Navigation.ModalStack.Count > 0)
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // On iOS the pop runs without a catch. On other platforms an out-of-range
                        // exception is swallowed.
                        if (Device.RuntimePlatform == "iOS")
                        {
                            await navPage.Navigation.PopModalAsync(true);
                        }
                        else
                        {
                            try
                            {
                                await navPage.Navigation.PopModalAsync(true);
                            }
                            catch (ArgumentOutOfRangeException)
                            {

                            }
                        }
                    });
            }

            await Task.Delay(50);
        }

        public static void SetToMainPage(Page targetPage, bool addNavigationPage = true)
        {
            // While ServiceUnavailablePage is shown to a logged-in user, only AppStartupPage may
            // replace it. Any other page is ignored. With no one logged in there is no session to
            // keep: AppStartupPage sends to the login page while it is still being built.
            if (IsServiceUnavailable())
            {
                if (targetPage?.GetType() != typeof(AppStartupPage) && Helper.LoginProvider.IsLoggedIn())
                    return;
            }

            // The page is wrapped in a CustomNavigationPage with a white bar, black text and an
            // empty back title.
            if (addNavigationPage)
            {
                var navPage = new CustomNavigationPage(targetPage)
                {
                    BarTextColor = Color.Black,
                    BarBackgroundColor = Color.White
                };

                NavigationPage.SetBackButtonTitle(navPage, "");

                // The assignment is posted, so MainPage changes only after this method returns,
                // and IsServiceUnavailable called right away still sees the old page.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage = navPage;
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage = targetPage;
                });
            }
        }

        public static bool IsServiceUnavailable()
        {
            // Needs an exact type match, so a subclass of ServiceUnavailablePage does not count.
            return Application.Current.MainPage?.GetType() == typeof(ServiceUnavailablePage);
        }

        public static Page GetCurrentPage()
        {
            // The top modal page wins. Otherwise the current page of a NavigationPage is returned,
            // directly or from the selected tab. A TabbedPage whose selected tab is not a
            // NavigationPage is returned itself.
            if (Application.Current.MainPage.Navigation.ModalStack.Any())
                return Application.Current.MainPage.Navigation.ModalStack.Last();

            Page page = Application.Current.MainPage switch
            {
                TabbedPage tabbedPage when tabbedPage.CurrentPage is NavigationPage navigationPage => navigationPage.CurrentPage,
                NavigationPage navigationPage => navigationPage.CurrentPage,
                _ => Application.Current.MainPage,
            };

            return page;
        }

        public static async Task NavigateToPersonnel(Action<object> isSelectedAction = null, bool isFromTourPage = false)
        {
            var authRes = await AuthorizationManager.GetInsertUpdateAccesses("PersonnelManagement");

            // When Item2 of the access result is true, the full search opens with the
            // authorization check. Otherwise the unauthorized search opens without one and is
            // given isFromTourPage.
            if (authRes.Item2)
            {
                await PushModalAsync(new SearchPersonnel(isSelectedAction, false), true);
            }
            else
            {
                await PushModalAsync(new SearchPersonnelUnauthorized(isSelectedAction, isFromTourPage), false);
            }
        }
    }
}
