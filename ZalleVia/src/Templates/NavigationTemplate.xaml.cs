/*
 * A Xamarin.Forms content view, with its markup compiled from XAML, that exposes five bindable
 * properties for a host page to set or bind: two disable flags, a badge count, and next and
 * previous commands. Each wrapper property only reads or writes the bindable property store, so a
 * value set in code and one set through a binding are the same stored value.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationTemplate : ContentView
    {
        #region Dependency Properties
        /// <summary>
        /// No default value is passed, so both disable flags start false.
        /// </summary>
        public static readonly BindableProperty IsDisabledNextButtonProperty =
            BindableProperty.Create(nameof(IsDisabledNextButton), typeof(bool), typeof(NavigationTemplate));

        public static readonly BindableProperty IsDisabledPreviousButtonProperty =
            BindableProperty.Create(nameof(IsDisabledPreviousButton), typeof(bool), typeof(NavigationTemplate));

        /// <summary>
        /// The count starts at 0, and with no validation callback, negative values are stored as
        /// given.
        /// </summary>
        public static readonly BindableProperty BadgeCountProperty =
            BindableProperty.Create(nameof(BadgeCount), typeof(int), typeof(NavigationTemplate));

        /// <summary>
        /// Both commands start null, and no change callback is registered, so this class takes no
        /// action when a command is replaced.
        /// </summary>
        public static readonly BindableProperty NextCommandProperty =
            BindableProperty.Create(nameof(NextCommand), typeof(ICommand), typeof(NavigationTemplate));

        public static readonly BindableProperty PreviousCommandProperty =
            BindableProperty.Create(nameof(PreviousCommand), typeof(ICommand), typeof(NavigationTemplate));
        #endregion

        #region Dependency Property Wrappers
        public bool IsDisabledNextButton
        {
            get => (bool)GetValue(IsDisabledNextButtonProperty);
            set => SetValue(IsDisabledNextButtonProperty, value);
        }

        public bool IsDisabledPreviousButton
        {
            get => (bool)GetValue(IsDisabledPreviousButtonProperty);
            set => SetValue(IsDisabledPreviousButtonProperty, value);
        }

        public int BadgeCount
        {
            get => (int)GetValue(BadgeCountProperty);
            set => SetValue(BadgeCountProperty, value);
        }

        public ICommand NextCommand
        {
            get => (ICommand)GetValue(NextCommandProperty);
            set => SetValue(NextCommandProperty, value);
        }

        public ICommand PreviousCommand
        {
            get => (ICommand)GetValue(PreviousCommandProperty);
            set => SetValue(PreviousCommandProperty, value);
        }
        #endregion

        public NavigationTemplate()
        {
            // This loads the compiled XAML and must run before any element declared in that markup
            // is used.
            InitializeComponent();
        }
    }
}
