/*
 * Switches the status bar icons between light and dark by toggling LightStatusBar on the current
 * activity's decor view, on the UI thread.
 */
using Android.App;
using Android.Views;
using ZalleVia.DS;
using System;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;

namespace ZalleVia.Droid.DS
{
    public class StatusBarStyleManager : IStatusBarStyleManager
    {
        public void UpdateStatusBarTheme(bool isLight)
        {
            // Window changes must run on the main thread, so this method returns before the flag
            // actually changes.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    var window = Platform.CurrentActivity.Window;
                    if (window?.DecorView != null)
                    {
                        // Clearing the flag draws light icons, and setting it draws dark icons.
                        if (isLight)
                            window.DecorView.SystemUiVisibility &= ~(StatusBarVisibility)SystemUiFlags.LightStatusBar;
                        else
                            window.DecorView.SystemUiVisibility |= (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex); // Hata ayıklama amacıyla log
                }
            });
        }
    }
}
