/*
 * The app's main page: a bottom bar of five tabs, each tied to a page type, hosts the selected
 * page's content in gr_content. Selecting a tab creates a new instance of that page and, if it
 * allows access, restyles the tab icons, navigation bar and status bar, then swaps in its content
 * with a loading overlay. The constructor builds the commands first, then the XAML, then decides
 * whether the special offers tab is shown and selects Dashboard. currentTab is the state that
 * keeps the same tab from being rebuilt.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Globalization;
using ZalleVia.Modules.Dashboard;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons;
using ZalleVia.Modules.Settings;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using ZalleVia.Modules.Bank;
using ZalleVia.DS;
using ZalleVia.Modules.SpecialOffers;
using ZalleVia.CustomControls;

namespace ZalleVia.Modules.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MainPageBase
    {
        /// <summary>
        /// Set as soon as a different code arrives, before the access check, so tapping again a tab
        /// whose page refused access does nothing until another tab is chosen.
        /// </summary>
        private string currentTab;
        public Core.View.BaseViewPage CurrentContentView { get; set; }
        public ICommand TabSelectCommand { get; set; }
        public ICommand SettingCommand { get; set; }
        public List<MenuAuthorizationDto> MenuItems { get; set; }
        private IStatusBarStyleManager statusBarService;
        /// <summary>
        /// Matched against MenuExternalId of the menu records to find the special offers entry.
        /// </summary>
        private const string SpecialOffersMenuId = "06690e78-9001-4dce-b16e-4f03a6412ede";

        public MainPage(List<MenuAuthorizationDto> currentMenuItems)
        {
            MenuItems = currentMenuItems;
            // Tabs shown in the bottom bar:
            // 1. Dashboard       -> Summary (Home)            → DashboardView
            // 2. Person          -> Persons (Person)          → PersonList
            // 3. Bank            -> Banks (Bank)              → BankList
            // 4. Special Offers  -> Special Offers (Campaign) → SpecialOffersPage
            // 5. Menu            -> Menu (Menu)               → LeftMenu
            List<CustomMenuItem> tabItems = new List<CustomMenuItem>
            {
                new CustomMenuItem{MenuCode = "Dashboard", MenuName = AppResources.MainPage_Ozet, SvgName = "Tabbar.MenuFinanceFill.svg", PageType = typeof(DashboardView)},
                new CustomMenuItem{MenuCode = "Person", MenuName = AppResources.MainPage_Kisiler, SvgName = "Tabbar.Person.svg", PageType = typeof(PersonList)},
                new CustomMenuItem{MenuCode = "Bank", MenuName = AppResources.MainPage_Banka, SvgName = "Tabbar.Bank.svg", PageType = typeof(BankList)},
                new CustomMenuItem{MenuCode = "SpecialOffers", MenuName = AppResources.MainPage_SizeOzel, SvgName = "Tabbar.Campaign.svg", PageType = typeof(SpecialOffersPage)},
                new CustomMenuItem{MenuCode = "Menu", MenuName = AppResources.MainPage_Menu, SvgName = "Tabbar.Menu.svg", PageType = typeof(LeftMenu)},
            };

            SettingCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new GeneralSettingsView(), true);
            });

            // Ignores a parameter that is not a string or equals currentTab. A code missing from
            // tabItems still becomes currentTab but changes nothing on screen.
            TabSelectCommand = new Command(e =>
            {
                if (e is string menuCode && menuCode != currentTab)
                {
                    currentTab = menuCode;
                    CustomMenuItem customMenuItem = tabItems.FirstOrDefault(x => x.MenuCode == menuCode);
                    if (customMenuItem != null)
                    {
                        // The page type needs a parameterless constructor and must derive from
                        // BaseViewPage. Each selection builds a new page, so a tab's state is not
                        // kept between switches.
                        var newContentView = (BaseViewPage)Activator.CreateInstance(customMenuItem.PageType);
                        if (!newContentView.HasAccess)
                        {
                            return;
                        }

                        SelectAnimate(menuCode);

                        UpdateNavigationBar(newContentView); 

                        Title = newContentView.Title;

                        // Only the page's Content is hosted, not the page, wrapped so the
                        // visibility binding sits on the wrapper.
                        var contentContainer = new ContentView
                        {
                            Content = newContentView.Content
                        };

                        var loadingView = new StackLayout
                        {
                            BackgroundColor = Color.White
                        };
                        loadingView.Children.Add(new ActivityIndicator
                        {
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            IsRunning = true
                        });

                        // Both bindings read the new page's BindingContext, so IsPageEnabled shows
                        // the content and IsPageLoading shows the spinner. Each flag controls its
                        // own view independently.
                        contentContainer.SetBinding(IsVisibleProperty, new Binding("BindingContext.IsPageEnabled", source: newContentView));
                        loadingView.SetBinding(IsVisibleProperty, new Binding("BindingContext.IsPageLoading", source: newContentView));

                        // The loading view is added after the content so it is drawn on top of it
                        // while both are visible.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (gr_content == null)
                            {
                                return;
                            }
                            gr_content.Children.Clear();
                            gr_content.Children.Add(contentContainer);
                            gr_content.Children.Add(loadingView);
                        });

                        // Every tab change goes through here, which keeps the settings item
                        // present only while the Menu tab is selected.
                        AddToolbarItem(customMenuItem);

                        CurrentContentView = newContentView;
                    }
                }
            });

            // Must run before campaignTabItem is used and before the first tab selection, which
            // needs mainLayout and gr_content from the XAML.
            InitializeComponent();
            // The special offers tab is only displayed if its menu record exists and its authority is not 0.
            campaignTabItem.IsVisible = !MenuItems.IsNullOrEmpty() && MenuItems.Any(x => x.MenuExternalId == SpecialOffersMenuId) && MenuItems.SingleOrDefault(x => x.MenuExternalId == SpecialOffersMenuId).MenuAuthority != 0;

            //Dashboard tabbar default selected 
            TabSelectCommand.Execute("Dashboard");
            // An empty title for the back button of pages pushed from here.
            NavigationPage.SetBackButtonTitle(this, "");
        }

        /// <summary>
        /// Swaps icon file names: selecting "Tabbar.Person.svg" drops the last 4 characters and
        /// adds "Fill.svg", giving "Tabbar.PersonFill.svg". Deselecting drops the last 8 characters
        /// ("Fill.svg") and adds ".svg" back. Icons already in the right form are left alone.
        /// </summary>
        public void SelectAnimate(string menuCode)
        {
            // Selected svg change "Fill" .svg
            foreach (View view in mainLayout.Children)
            {
                // Other children of mainLayout are skipped.
                if (view is TabbarItem item)
                {
                    var svg = item.GetIcon();

                    if (item.MenuCode == menuCode)
                    {
                        if (!svg.Image.Contains("Fill"))
                        {
                            string curSvg = svg.Image.Substring(0, svg.Image.Length - 4) + "Fill";
                            svg.Image = curSvg + ".svg";
                        }
                    }
                    else
                    {
                        if (svg.Image.Contains("Fill"))
                        {
                            string curSvg = svg.Image.Substring(0, svg.Image.Length - 8);
                            svg.Image = curSvg + ".svg";
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Navigation bar visibility and the iOS safe area both follow the page's HasNavigationBar.
        /// On Android the status bar icon style follows IsLightStatusBarIcon.
        /// </summary>
        private void UpdateNavigationBar(BaseViewPage selectedPage)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                NavigationPage.SetHasNavigationBar(this, selectedPage.HasNavigationBar);

                if (Device.RuntimePlatform == Device.Android)
                {
                    // Resolved once and cached. If no implementation is registered, the
                    // null-conditional call below skips the update.
                    if (statusBarService == null)
                    {
                        statusBarService = DependencyService.Get<IStatusBarStyleManager>();
                    }
                    statusBarService?.UpdateStatusBarTheme(selectedPage.IsLightStatusBarIcon);
                }
                Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<iOS>(), selectedPage.HasNavigationBar);
            });
        }

        /// <summary>
        /// The Menu tab adds a settings toolbar item that opens the general settings page. Every
        /// other tab clears the toolbar. Because the same tab cannot be selected twice in a row,
        /// this adds at most one settings item.
        /// </summary>
        private void AddToolbarItem(CustomMenuItem menuItem)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (menuItem.PageType == typeof(LeftMenu))
                {
                    ToolbarItems.Add(new ToolbarItem
                    {
                        IconImageSource = "settings_icon.png",
                        Command = SettingCommand,
                        Text = AppResources.ImageGallery_Ayarlar
                    });
                }
                else
                {
                    ToolbarItems.Clear();
                }
            });
        }
    }
}
