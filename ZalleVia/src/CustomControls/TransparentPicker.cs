using Xamarin.Forms;
using ZalleVia.Globalization;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// Borderless Picker; the Android renderer shows its items in a dialog with CancelButtonText.
    /// </summary>
    public class TransparentPicker : Picker
    {
        public string CancelButtonText { set; get; }

        public TransparentPicker()
        {
            TextColor = Color.FromHex("#232323");
            FontSize = 13;
            CancelButtonText = AppResources.NfcManager_Iptal;
        }
    }
}
