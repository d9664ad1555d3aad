using Android.Runtime;
using Android.Util;
using ZalleVia.DS;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;
using System;
using Xamarin.Google.Android.Recaptcha;
using System.Threading.Tasks;
using Android.Gms.Tasks;
using Java.Lang;

namespace ZalleVia.Droid.DS
{
    public class ReCaptchaService : IReCaptchaService
    {

        public TaskCompletionSource<string> _tcsWebView;

        public Task<string> Verify()
        {
            // Each call replaces the shared completion source, and the success callback completes
            // whichever source the field holds when it fires.
            _tcsWebView = new TaskCompletionSource<string>();
            try
            {
                var mainActivity = Platform.CurrentActivity as MainActivity;
                // The token is requested for the custom action "submit" and arrives only through
                // the success listener.
                mainActivity?.ReCaptchaClient?.ExecuteTask(RecaptchaAction.Custom("submit")).AddOnSuccessListener(new OnSuccessListener(result =>
                {
                    System.Console.WriteLine(result);
                    _tcsWebView.SetResult(result.ToString());
                }));
                return _tcsWebView.Task;
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                return null;
            }

        }

    }
    /// <summary>
    /// Wraps a C# delegate as a Play services success callback; it derives from Java.Lang.Object so
    /// it can be passed to Java.
    /// </summary>
    internal class OnSuccessListener : Java.Lang.Object, IOnSuccessListener
    {
        private readonly System.Action<Java.Lang.Object> _onSuccess;

        public OnSuccessListener(System.Action<Java.Lang.Object> onSuccess)
        {
            _onSuccess = onSuccess;
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            _onSuccess?.Invoke(result);
        }
    }
}
