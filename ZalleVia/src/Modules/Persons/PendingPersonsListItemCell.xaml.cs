/*
 * A row view for a pending person that exposes a reject command, an accept command and a flag for
 * showing update buttons as bindable properties, so a parent page or list template can bind them;
 * compiled XAML supplies the layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;

namespace ZalleVia.Modules.Persons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingPersonsListItemCell : ContentView
    {
        /// <summary>
        /// Registered under the same name as the CLR property below so bindings resolve to it; the
        /// default is null, so an unbound row has no reject command.
        /// </summary>
        public static readonly BindableProperty RejectCommandProperty =
           BindableProperty.Create("RejectCommand", typeof(ICommand), typeof(PendingPersonsListItemCell), null, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty AcceptCommandProperty =
            BindableProperty.Create("AcceptCommand", typeof(ICommand), typeof(PendingPersonsListItemCell), null, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to false, so the update-buttons flag stays off until a binding or setter
        /// changes it.
        /// </summary>
        public static readonly BindableProperty ShowUpdateButtonsProperty =
            BindableProperty.Create("ShowUpdateButtons", typeof(bool), typeof(PendingPersonsListItemCell), false, defaultBindingMode: BindingMode.OneWay);

        public ICommand RejectCommand
        {
            // Reads from the bindable property store, so a value set through a binding and one set
            // in code are the same value.
            get { return (ICommand)GetValue(RejectCommandProperty); }
            set { SetValue(RejectCommandProperty, value); }
        }

        public ICommand AcceptCommand
        {
            get { return (ICommand)GetValue(AcceptCommandProperty); }
            set { SetValue(AcceptCommandProperty, value); }
        }

        public bool ShowUpdateButtons
        {
            get { return (bool)GetValue(ShowUpdateButtonsProperty); }
            set { SetValue(ShowUpdateButtonsProperty, value); }
        }

        public PendingPersonsListItemCell()
        {
            // Builds the view's child elements from its XAML markup.
            InitializeComponent();
        }
    }
}
