/*
 * An Entry with a preset font and dark text and placeholder colors. It adds two bindable flags, a
 * soft-input adjust-pan setting and a one-time-code marker, which this class stores but never
 * reads.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class TransparentEntry : Entry
    {
        #region Bindable Properties
        /// <summary>
        /// Registered under the name of the iOSSetSoftInputModeAdjustPan wrapper. Both flags
        /// default to false.
        /// </summary>
        public static readonly BindableProperty iOSWindowSoftInputModeAdjustProperty = BindableProperty.Create(nameof(iOSSetSoftInputModeAdjustPan), typeof(bool), typeof(TransparentEditor));
        public static readonly BindableProperty IsOneTimeCodeProperty = BindableProperty.Create(nameof(IsOneTimeCode), typeof(bool), typeof(TransparentEntry));
        #endregion
        public bool iOSSetSoftInputModeAdjustPan
        {
            get { return (bool)GetValue(iOSWindowSoftInputModeAdjustProperty); }
            set { SetValue(iOSWindowSoftInputModeAdjustProperty, value); }
        }
        public TransparentEntry()
        {
            // Requires Application.Current and a NormalFont entry in its resources at construction
            // time. The resource value is converted to the font name with ToString.
            this.FontFamily = Application.Current.Resources["NormalFont"].ToString();
            this.PlaceholderColor = Color.FromHex("#232323");
            this.TextColor = Color.FromHex("#232323");
        }
        public bool IsOneTimeCode
		{
            get { return (bool)GetValue(IsOneTimeCodeProperty); }
            set { SetValue(IsOneTimeCodeProperty, value); }
        }
    }
}
