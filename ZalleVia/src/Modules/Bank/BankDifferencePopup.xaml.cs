/*
 * Shows a BankDetail in a popup page, received through a one-way bindable property, with a command
 * that awaits the PopAllPopupCustom navigation extension to dismiss it.
 */
using Rg.Plugins.Popup.Extensions;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Bank
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankDifferencePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region Commands

        public ICommand ClosePopupCommand { get; set; }

        #endregion

        #region BindableProperties

        /// <summary>
        /// One-way by default, so values flow from the binding source into the popup and are never
        /// pushed back.
        /// </summary>
        public static readonly BindableProperty BankDetailProperty =
           BindableProperty.Create(nameof(BankDetail), typeof(BankDetail), typeof(BankDifferencePopup), defaultBindingMode: BindingMode.OneWay);

        #endregion

        #region Properties

        public BankDetail BankDetail
        {
            get => (BankDetail)GetValue(BankDetailProperty);
            set => SetValue(BankDetailProperty, value);
        }

        #endregion

        #region Constructors

        public BankDifferencePopup()
        {
            // Set before InitializeComponent because this plain property raises no change
            // notification, so bindings created there would read null and never update.
            ClosePopupCommand = new Core.Base.CustomCommand(async () =>
            {
                await Navigation.PopAllPopupCustom(true);
            });
            InitializeComponent();
        }
        #endregion
    }
}
