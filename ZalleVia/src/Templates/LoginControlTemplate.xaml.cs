/*
 * A reusable login view whose XAML binds its inner controls to this view's own properties. These
 * cover a footer (icon, label, tap command, shadow) and an optional description line. Callers
 * configure the view through the public properties. The header icon is looked up once, when the
 * view is built. There are no property-changed callbacks, so bindings alone push new values to the
 * visuals.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginControlTemplate : ContentView
    {
        /// <summary>
        /// All of these properties are one-way, with false or empty defaults. The footer icon,
        /// description and shadow therefore stay hidden unless a caller turns them on.
        /// </summary>
        public static readonly BindableProperty FooterShowIconProperty = BindableProperty.Create(nameof(FooterShowIcon), typeof(bool), typeof(LoginControlTemplate), false, BindingMode.OneWay, propertyChanged: null);
        public static readonly BindableProperty FooterIconNameProperty = BindableProperty.Create(nameof(FooterIconName), typeof(string), typeof(LoginControlTemplate), String.Empty, BindingMode.OneWay, propertyChanged: null);
        public static readonly BindableProperty FooterLabelNameProperty = BindableProperty.Create(nameof(FooterLabelName), typeof(string), typeof(LoginControlTemplate), String.Empty, BindingMode.OneWay, propertyChanged: null);
        /// <summary>
        /// Defaults to null, so a footer tap runs no command until one is supplied.
        /// </summary>
        public static readonly BindableProperty FooterTabbedCommandProperty = BindableProperty.Create(nameof(FooterTabbedCommand), typeof(ICommand), typeof(LoginControlTemplate), null, BindingMode.OneWay, propertyChanged: null);
        public static readonly BindableProperty ShowDescriptionProperty = BindableProperty.Create(nameof(ShowDescription), typeof(bool), typeof(LoginControlTemplate), false, BindingMode.OneWay, propertyChanged: null);
        public static readonly BindableProperty ShowFooterShadowProperty = BindableProperty.Create(nameof(ShowFooterShadow), typeof(bool), typeof(LoginControlTemplate), false, BindingMode.OneWay, propertyChanged: null);
        public static readonly BindableProperty DescriptionTextProperty = BindableProperty.Create(nameof(DescriptionText), typeof(string), typeof(LoginControlTemplate), string.Empty, BindingMode.OneWay, propertyChanged: null);
        /// <summary>
        /// A plain backing field, not a bindable property, so callers can set it in code but cannot
        /// bind it.
        /// </summary>
        private string _headerIconSource;


        public string HeaderIconSource
        {
            get => _headerIconSource;
            set
            {
                _headerIconSource = value;
                // Raising the change here refreshes any XAML binding to the header icon.
                OnPropertyChanged(nameof(HeaderIconSource));
            }
        }

        public bool FooterShowIcon
        {
            get => (bool)GetValue(FooterShowIconProperty);
            set => SetValue(FooterShowIconProperty, value);
        }

        public string FooterIconName
        {
            get => (string)GetValue(FooterIconNameProperty);
            set => SetValue(FooterIconNameProperty, value);
        }
        public string FooterLabelName
        {
            get => (string)GetValue(FooterLabelNameProperty);
            set => SetValue(FooterLabelNameProperty, value);
        }
        public ICommand FooterTabbedCommand
        {
            get => (ICommand)GetValue(FooterTabbedCommandProperty);
            set => SetValue(FooterTabbedCommandProperty, value);
        }

        public bool ShowDescription
        {
            get => (bool)GetValue(ShowDescriptionProperty);
            set => SetValue(ShowDescriptionProperty, value);
        }

        public bool ShowFooterShadow
        {
            get => (bool)GetValue(ShowFooterShadowProperty);
            set => SetValue(ShowFooterShadowProperty, value);
        }

        public string DescriptionText
        {
            get => (string)GetValue(DescriptionTextProperty);
            set => SetValue(DescriptionTextProperty, value);
        }

        public LoginControlTemplate()
        {
            InitializeComponent();
            // Inner bindings resolve against this view. A binding a consuming page puts on these
            // properties also resolves against the view unless it names a Source.
            BindingContext = this;
            // Goes through the setter after the context is set, so the bound header image is
            // notified and updates.
            HeaderIconSource = Helper.LanguageProvider.GetManagerLogo();
        }
    }
}
