/*
 * Popup page holding a HasFullAccess flag, set from the constructor argument, that raises a
 * property-change notification whenever it is assigned.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompensationPopup : PopupPage
    {
        private bool hasFullAccess;
        public bool HasFullAccess
        {
            get { return hasFullAccess; }
            set { hasFullAccess = value; OnPropertyChanged(); }
        }

        public CompensationPopup(bool fromNewDebit = false)
        {
            InitializeComponent();
            // Assigned after InitializeComponent so the notification reaches any bindings already
            // built; it is false when no argument is passed.
            HasFullAccess = fromNewDebit;
        }
    }
}
