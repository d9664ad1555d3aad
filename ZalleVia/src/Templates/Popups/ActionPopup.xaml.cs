/*
 * Defines a popup page, built on the Rg.Plugins.Popup PopupPage, that exposes bindable settings
 * for a header image or text, a message, and accept and cancel buttons with their images, texts
 * and commands. Each setting is a BindableProperty paired with a CLR wrapper that only calls
 * SetValue and GetValue. No property-changed callbacks are registered, so changing a value runs no
 * code here; any effect on the page has to come from bindings or code that read these properties.
 * The constructor loads the page's XAML, which the XamlCompilation attribute compiles at build
 * time.
 */
using Rg.Plugins.Popup.Pages;
using System.Windows.Input;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace ZalleVia.Templates.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionPopup : PopupPage
    {
        /// <summary>
        /// Registered under the name SvgName with an empty-string default, so reading SvgName
        /// before anything sets it returns an empty string rather than null. OneWay makes a binding
        /// push values from its source into the popup only.
        /// </summary>
        public static readonly BindableProperty SvgNameProperty  =  BindableProperty.Create(nameof(SvgName),  typeof( string ),  typeof( ActionPopup ),  string.Empty,  BindingMode.OneWay );
        public string SvgName
        {
            set { SetValue(SvgNameProperty, value); }

            get { return (string)GetValue(SvgNameProperty); }
        }

        /// <summary>
        /// The visibility flags do not share one default. ShowBoxView and ShowHeaderSvg start as
        /// true, while ShowHeaderText below starts as false. A popup created with no settings
        /// therefore reads ShowHeaderSvg as true and ShowHeaderText as false.
        /// </summary>
        public static readonly BindableProperty ShowBoxViewProperty  =  BindableProperty.Create(nameof(ShowBoxView),  typeof( bool ),  typeof( ActionPopup ),  true,  BindingMode.OneWay );
        public bool ShowBoxView
        {
            set { SetValue(ShowBoxViewProperty, value); }

            get { return (bool)GetValue(ShowBoxViewProperty); }
        }

        public static readonly BindableProperty ShowHeaderSvgProperty  =  BindableProperty.Create(nameof(ShowHeaderSvg),  typeof( bool ),  typeof( ActionPopup ),  true,  BindingMode.OneWay );
        public bool ShowHeaderSvg
        {
            set { SetValue(ShowHeaderSvgProperty, value); }

            get { return (bool)GetValue(ShowHeaderSvgProperty); }
        }

        public static readonly BindableProperty ShowHeaderTextProperty  =  BindableProperty.Create(nameof(ShowHeaderText),  typeof( bool ),  typeof( ActionPopup ),  false,  BindingMode.OneWay );
        public bool ShowHeaderText
        {
            set { SetValue(ShowHeaderTextProperty, value); }

            get { return (bool)GetValue(ShowHeaderTextProperty); }
        }

        public static readonly BindableProperty HeaderTextProperty  =  BindableProperty.Create(nameof(HeaderText),  typeof( string ),  typeof( ActionPopup ),  string.Empty,  BindingMode.OneWay );
        public string HeaderText
        {
            set { SetValue(HeaderTextProperty, value); }

            get { return (string)GetValue(HeaderTextProperty); }
        }

        public static readonly BindableProperty AcceptButtonSvgNameProperty  =  BindableProperty.Create(nameof(AcceptButtonSvgName),  typeof( string ),  typeof( ActionPopup ),  string.Empty,  BindingMode.OneWay );
        public string AcceptButtonSvgName
        {
            set { SetValue(AcceptButtonSvgNameProperty, value); }

            get { return (string)GetValue(AcceptButtonSvgNameProperty); }
        }

        public static readonly BindableProperty CancelButtonSvgNameProperty  =  BindableProperty.Create(nameof(CancelButtonSvgName),  typeof( string ),  typeof( ActionPopup ),  string.Empty,  BindingMode.OneWay );
        public string CancelButtonSvgName
        {
            set { SetValue(CancelButtonSvgNameProperty, value); }

            get { return (string)GetValue(CancelButtonSvgNameProperty); }
        }

        public static readonly BindableProperty ShowAcceptButtonSvgProperty  =  BindableProperty.Create(nameof(ShowAcceptButtonSvg),  typeof( bool ),  typeof( ActionPopup ),  true,  BindingMode.OneWay );
        public bool ShowAcceptButtonSvg
        {
            set { SetValue(ShowAcceptButtonSvgProperty, value); }

            get { return (bool)GetValue(ShowAcceptButtonSvgProperty); }
        }

        /// <summary>
        /// The static field is spelled ShowCanceltButtonSvgProperty, but nameof registers the
        /// property as ShowCancelButtonSvg. Bindings and styles must use the registered name
        /// ShowCancelButtonSvg. Only C# code that refers to the static field uses the field's own
        /// spelling. Any rename has to keep the wrapper and the field pointing at the same
        /// BindableProperty.
        /// </summary>
        public static readonly BindableProperty ShowCanceltButtonSvgProperty  =  BindableProperty.Create(nameof(ShowCancelButtonSvg),  typeof( bool ),  typeof( ActionPopup ),  true,  BindingMode.OneWay );
        public bool ShowCancelButtonSvg
        {
            set { SetValue(ShowCanceltButtonSvgProperty, value); }

            get { return (bool)GetValue(ShowCanceltButtonSvgProperty); }
        }

        /// <summary>
        /// Message is the only property here registered as TwoWay by default. A binding to it that
        /// sets no mode also writes values changed on the popup's side back to its source, unlike
        /// the OneWay settings around it.
        /// </summary>
        public static readonly BindableProperty MessageProperty  =  BindableProperty.Create(nameof(Message),  typeof( string ),  typeof( ActionPopup ),  string.Empty,  BindingMode.TwoWay );
        public string Message
        {
            set { SetValue(MessageProperty, value); }

            get { return (string)GetValue(MessageProperty); }
        }

        public static readonly BindableProperty CancelButtonTextProperty  =  BindableProperty.Create(nameof(CancelButtonText),  typeof( string ),  typeof( ActionPopup ),  string.Empty,  BindingMode.OneWay );
        public string CancelButtonText
        {
            set { SetValue(CancelButtonTextProperty, value); }

            get { return (string)GetValue(CancelButtonTextProperty); }
        }

        public static readonly BindableProperty AcceptButtonTextProperty  =  BindableProperty.Create(nameof(AcceptButtonText),  typeof( string ),  typeof( ActionPopup ),  string.Empty,  BindingMode.OneWay );
        public string AcceptButtonText
        {
            set { SetValue(AcceptButtonTextProperty, value); }

            get { return (string)GetValue(AcceptButtonTextProperty); }
        }

        /// <summary>
        /// Both AcceptCommand and CancelCommand default to null. A popup shown without them set has
        /// no command to invoke, so any code that executes them has to allow for null.
        /// </summary>
        public static readonly BindableProperty AcceptCommandProperty  =  BindableProperty.Create(nameof(AcceptCommand),  typeof( ICommand ),  typeof( ActionPopup ),  null,  BindingMode.OneWay );
        public ICommand AcceptCommand
        {
            set { SetValue(AcceptCommandProperty, value); }

            get { return (ICommand)GetValue(AcceptCommandProperty); }
        }

        public static readonly BindableProperty CancelCommandProperty  =  BindableProperty.Create(nameof(CancelCommand),  typeof( ICommand ),  typeof( ActionPopup ),  null,  BindingMode.OneWay );
        public ICommand CancelCommand
        {
            set { SetValue(CancelCommandProperty, value); }

            get { return (ICommand)GetValue(CancelCommandProperty); }
        }

        /// <summary>
        /// InitializeComponent builds the visual tree from the paired XAML. Elements declared there
        /// do not exist until it runs, so it has to stay first in the constructor, before any code
        /// touches them.
        /// </summary>
        public ActionPopup()
        {
            InitializeComponent();
        }
    }
}
