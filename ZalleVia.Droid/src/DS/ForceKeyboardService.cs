/*
 * Hides the soft keyboard for whatever window the current activity is showing.
 */
using Android.Content;
using Android.Views.InputMethods;
using ZalleVia.DS;
using Xamarin.Essentials;
using Application = Android.App.Application;
using View = Android.Views.View;

namespace ZalleVia.Droid.DS
{
    public class ForceKeyboardService : IForceKeyboardService
    {
        public void DismissKeyboard()
        {
            var inputMethodManager = InputMethodManager.FromContext(Platform.AppContext);
            // The decor view's token targets the whole window, so no focused view is needed.
            // NotAlways hides the keyboard unless it was shown with the forced flag.
            inputMethodManager.HideSoftInputFromWindow(Platform.CurrentActivity.Window.DecorView.WindowToken, HideSoftInputFlags.NotAlways);
        }
    }
}
