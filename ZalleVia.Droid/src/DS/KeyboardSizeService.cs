/*
 * Measures the soft keyboard by how far the visible display frame falls short of the current
 * activity's decor view. Both values are converted from pixels to density-independent units.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using ZalleVia.DS;
using Xamarin.Essentials;
using Application = Android.App.Application;

namespace ZalleVia.Droid.DS
{
    public class KeyboardSizeService : IKeyboardSizeService
    {
        /// <summary>
        ///  Returns a tuple `(keyboardHeight, bottomY)` in *DP*.
        /// </summary>
        /// <returns>`[0]` -> keyboard height, `[1]` -> bottom Y pos</returns>
        public (int, int) GetKeyboardHeightAndY()
        {
            Rect r = new Rect();
            Activity activity = Platform.CurrentActivity;
            View view = activity.Window.DecorView;
            view.GetWindowVisibleDisplayFrame(r);

            double Density = DeviceDisplay.MainDisplayInfo.Density;
            // Example: a decor bottom of 2400 px, a visible bottom of 1600 px and a density of
            // 2.75 give (800/2.75 ≈ 290.9 → 291, 1600/2.75 ≈ 581.8 → 582). Convert.ToInt16 rounds
            // to the nearest whole number.
            return ((int)System.Convert.ToInt16((view.Bottom - r.Bottom) / Density), (int) System.Convert.ToInt16((r.Bottom ) / Density));
        }
    }
}
