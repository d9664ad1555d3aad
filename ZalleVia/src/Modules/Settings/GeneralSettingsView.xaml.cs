/*
 * Builds the general settings page entirely in code as one scrollable stack of three sections:
 * language, communication permissions, and account and legal links, followed by logout and a
 * version label. Helper factories make the rows. Navigation rows and permission blocks bind their
 * tap commands to the page through "BindingContext."-prefixed paths. Switches bind directly to
 * view-model properties through the inherited binding context. Styles, colours and the converter
 * come from FindStaticResource, so those keys must exist before the page is constructed.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace ZalleVia.Modules.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class GeneralSettingsView : GeneralSettingsViewBase
    {
        /// <summary>
        /// Warning text for a missing contact detail uses this red.
        /// </summary>
        private static readonly Color WarningTextColor = Color.FromHex("#D0021B");
        /// <summary>
        /// Background colour of the fixed-height gaps made by CreateSpacer.
        /// </summary>
        private static readonly Color SpacerColor = Color.FromHex("#F5F5F5");
        /// <summary>
        /// Grey text colour for the version label at the foot of the account section.
        /// </summary>
        private static readonly Color VersionTextColor = Color.FromHex("#C8C8C8");

        /// <summary>
        /// Holds the page itself, the same instance registered under the name
        /// "GeneralSettingsRoot".
        /// </summary>
        private GeneralSettingsViewBase GeneralSettingsRoot;
        /// <summary>
        /// Assigned in InitializeComponent to the label registered as "LabelVersionInfo". That
        /// method sets its layout and colour but no text.
        /// </summary>
        private SmallLabel LabelVersionInfo;

        public GeneralSettingsView()
        {
            // Must run first so the elements declared in the XAML exist.
            InitializeComponent();
        }

        /// <summary>
        /// Builds the view tree in code; names are registered in the name scope before the fields
        /// are assigned so lookups by name find the same instances.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("GeneralSettingsRoot", this);
            if (StyleId == null)
            {
                StyleId = "GeneralSettingsRoot";
            }

            var versionLabel = new SmallLabel
            {
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = VersionTextColor,
                VerticalOptions = LayoutOptions.EndAndExpand,
                StyleId = "LabelVersionInfo"
            };
            nameScope.RegisterName("LabelVersionInfo", versionLabel);

            GeneralSettingsRoot = this;
            LabelVersionInfo = versionLabel;

            Title = AppResources.GeneralSettingsView_GenelAyarlar;
            BackgroundColor = Color.White;

            var languageSection = new StackLayout();
            languageSection.Children.Add(CreateHeader(AppResources.GeneralSettingsView_DilAyarlari));
            languageSection.Children.Add(CreateNavigationRow(AppResources.LanguageSettingPage_UygulamaDili, "BindingContext.ChangeLanguageCommand"));

            var communicationSection = new StackLayout();
            communicationSection.Children.Add(CreateHeader(AppResources.GeneralSettingsView_IletisimAyarlari));
            communicationSection.Children.Add(CreatePermissionBlock(
                AppResources.GeneralSettingsView_KampanyalarlaIlgiliEPostaIle,
                "HasEmail",
                "HasEmailPermission",
                AppResources.GeneralSettingsView_BuOzelligiKullanabilmenizIcin,
                "BindingContext.DeveloperOptionsCommand"));
            communicationSection.Children.Add(CreateSeparator());
            communicationSection.Children.Add(CreatePermissionBlock(
                AppResources.GeneralSettingsView_KampanyalarlaIlgiliSmsIle,
                "HasPhoneNumber",
                "HasSmsPermission",
                AppResources.GeneralSettingsView_BuOzelligiKullanabilmenizIcin1,
                null));
            communicationSection.Children.Add(CreateSeparator());
            communicationSection.Children.Add(CreatePermissionBlock(
                AppResources.GeneralSettingsView_SiteYonetimindenEPostaAlmak,
                "HasEmail",
                "HasSiteEmailPermission",
                AppResources.GeneralSettingsView_BuOzelligiKullanabilmenizIcin,
                null));
            communicationSection.Children.Add(CreateSeparator());

            var pushRow = new StackLayout
            {
                Padding = new Thickness(10),
                Orientation = StackOrientation.Horizontal
            };
            pushRow.Children.Add(new MediumLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = AppResources.GeneralSettingsView_KampanyalarlaIlgiliMobilBildirim
            });
            var pushSwitch = new Switch
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            pushSwitch.SetBinding(Switch.IsToggledProperty, new Binding("HasPushNotificationPermission"));
            pushRow.Children.Add(pushSwitch);
            communicationSection.Children.Add(pushRow);

            var accountSection = new StackLayout();
            accountSection.Children.Add(CreateHeader(AppResources.GeneralSettingsView_HesapAyarlari));
            accountSection.Children.Add(CreateNavigationRow(AppResources.SettingsChangePasswordView_SifremiDegistir, "BindingContext.NavigateChangePasswordCommand"));
            accountSection.Children.Add(CreateHeader(AppResources.TicketExtensions_Diger));
            accountSection.Children.Add(CreateNavigationRow(AppResources.GeneralSettingsView_GeriBildirim, "BindingContext.NavigateFeedbackCommand"));
            accountSection.Children.Add(CreateSeparator());
            accountSection.Children.Add(CreateNavigationRow(AppResources.GeneralSettingsView_UygulamayiYenidenBaslat, "BindingContext.AppRestartCommand"));
            accountSection.Children.Add(CreateHeader(AppResources.GeneralSettingsView_YasalMetinler));
            accountSection.Children.Add(CreateNavigationRow(AppResources.GeneralSettingsViewModel_KullaniciSozlesmesi, "BindingContext.UserAgreementCommand"));
            accountSection.Children.Add(CreateSeparator());
            accountSection.Children.Add(CreateNavigationRow(AppResources.GeneralSettingsViewModel_KvkkAydinlatmaMetni, "BindingContext.PrivatePolicyCommand"));
            accountSection.Children.Add(CreateSeparator());
            accountSection.Children.Add(CreateNavigationRow(AppResources.GeneralSettingsViewModel_GizllilikSozlesmesi, "BindingContext.PrivacyPolicyCommand"));
            accountSection.Children.Add(CreateSpacer(30));

            var logoutRow = new StackLayout
            {
                Padding = new Thickness(20),
                Orientation = StackOrientation.Horizontal
            };
            AddTapCommand(logoutRow, "BindingContext.LogoutCommand");
            var logoutIcon = new SvgView();
            logoutIcon.SetValue(SvgView.ImageProperty, "LogoutIcon.svg");
            logoutIcon.Style = (Style)FindStaticResource("svgStyle");
            logoutIcon.SetValue(SvgView.SvgHeightProperty, 15);
            logoutIcon.SetValue(SvgView.SvgWidthProperty, 15);
            logoutRow.Children.Add(logoutIcon);
            logoutRow.Children.Add(new MediumLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = AppResources.GeneralSettingsView_CikisYap,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            accountSection.Children.Add(logoutRow);
            accountSection.Children.Add(CreateSpacer(20));
            accountSection.Children.Add(versionLabel);

            var rootLayout = new StackLayout();
            rootLayout.Children.Add(languageSection);
            rootLayout.Children.Add(communicationSection);
            rootLayout.Children.Add(accountSection);

            Content = new ScrollView { Content = rootLayout };
        }

        private object FindStaticResource(string key)
        {
            // The page's own resources take precedence; a key found in neither dictionary makes
            // the application-level indexer throw, so every key used here must exist in one of
            // them.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Only the title is set, and no resource is read, so this helper can be static.
        /// </summary>
        private static HeaderItemView CreateHeader(string title)
        {
            var header = new HeaderItemView();
            header.SetValue(HeaderItemView.TitleProperty, title);
            return header;
        }

        private void AddTapCommand(View view, string commandPath)
        {
            var tapGesture = new TapGestureRecognizer();
            // The source is the page, so command paths start with "BindingContext." and keep
            // resolving when a row's own binding context differs from the page's.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            view.GestureRecognizers.Add(tapGesture);
        }

        /// <summary>
        /// Builds a padded row with a label filling the width and a 15 by 15 arrow icon at the end.
        /// The whole row carries the tap command, not just the label.
        /// </summary>
        private StackLayout CreateNavigationRow(string text, string commandPath)
        {
            var row = new StackLayout
            {
                Padding = new Thickness(20),
                Orientation = StackOrientation.Horizontal
            };
            AddTapCommand(row, commandPath);

            row.Children.Add(new MediumLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = text
            });

            var nextIcon = new SvgView { HorizontalOptions = LayoutOptions.EndAndExpand };
            nextIcon.SetValue(SvgView.ImageProperty, "NextIcon.svg");
            // Both resource lookups are cast directly, so a resource of another type throws here
            // at construction.
            nextIcon.ImageColor = (Color)FindStaticResource("LabelDefaultTextColor");
            nextIcon.Style = (Style)FindStaticResource("svgStyle");
            nextIcon.SetValue(SvgView.SvgHeightProperty, 15);
            nextIcon.SetValue(SvgView.SvgWidthProperty, 15);
            row.Children.Add(nextIcon);

            return row;
        }

        /// <summary>
        /// availablePath names a bool saying whether the contact detail exists, and permissionPath
        /// names the stored permission. With the email block, "HasEmail" false disables the switch
        /// and shows the warning below it.
        /// </summary>
        private StackLayout CreatePermissionBlock(string text, string availablePath, string permissionPath, string warningText, string tapCommandPath)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            // Rows pass null when tapping should do nothing beyond the switch itself; only then is
            // no gesture attached.
            if (tapCommandPath != null)
            {
                AddTapCommand(row, tapCommandPath);
            }

            row.Children.Add(new MediumLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = text
            });

            // Switch.IsToggled binds two-way by default, so a toggle writes the permission back to
            // the view model.
            var permissionSwitch = new Switch
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            // The same path drives both the switch's enabled state and, through the reversed
            // converter, the warning's visibility, so the warning shows exactly when the switch is
            // disabled.
            permissionSwitch.SetBinding(VisualElement.IsEnabledProperty, new Binding(availablePath));
            permissionSwitch.SetBinding(Switch.IsToggledProperty, new Binding(permissionPath));
            row.Children.Add(permissionSwitch);

            var warningLabel = new SmallLabel
            {
                Margin = new Thickness(0, 5, 0, 0),
                Text = warningText,
                TextColor = WarningTextColor
            };
            warningLabel.SetBinding(
                VisualElement.IsVisibleProperty,
                new Binding(availablePath, converter: (IValueConverter)FindStaticResource("BoolToReverseConverter")));

            // Padding 10 surrounds the row and its warning, and Spacing 20 separates them.
            var block = new StackLayout
            {
                Padding = new Thickness(10),
                Spacing = 20
            };
            block.Children.Add(row);
            block.Children.Add(warningLabel);
            return block;
        }

        /// <summary>
        /// Separators take their whole look from the "boxStyle" resource, so each call needs that
        /// key to resolve.
        /// </summary>
        private BoxView CreateSeparator()
        {
            return new BoxView { Style = (Style)FindStaticResource("boxStyle") };
        }

        /// <summary>
        /// Unlike separators, spacers take a fixed background colour and a caller-given height, 30
        /// above logout and 20 below it.
        /// </summary>
        private static BoxView CreateSpacer(double height)
        {
            return new BoxView
            {
                BackgroundColor = SpacerColor,
                HeightRequest = height,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }
    }
}
