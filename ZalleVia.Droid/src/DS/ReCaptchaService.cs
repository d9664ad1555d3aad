/*
 * Gets a reCAPTCHA token for the submit action through the main activity's client and exposes it
 * as a .NET task. Verify creates a fresh completion source. The Java task's success and failure
 * listeners, wrapped in small adapter classes, complete it with the token text or the error.
 */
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

        /// <summary>
        /// Holds the completion source of the latest Verify call. The listeners read this field
        /// when they fire.
        /// </summary>
        public TaskCompletionSource<string> _tcsWebView;

        public Task<string> Verify()
        {
            _tcsWebView = new TaskCompletionSource<string>();
            try
            {
                // This is null when the current activity is not MainActivity, which leads to the
                // not-available exception below.
                var mainActivity = Platform.CurrentActivity as MainActivity;
                // The token is requested for the custom action "submit" and arrives through
                // the success listener; a failure completes the task with the error.
                var recaptchaTask = mainActivity?.ReCaptchaClient?.ExecuteTask(RecaptchaAction.Custom("submit"));
                // The activity or its client is missing, so the returned task is already faulted
                // instead of being left pending.
                if (recaptchaTask == null)
                {
                    _tcsWebView.TrySetException(new System.InvalidOperationException("ReCaptcha client is not available."));
                    return _tcsWebView.Task;
                }
                recaptchaTask.AddOnSuccessListener(new OnSuccessListener(result =>
                {
                    System.Console.WriteLine(result);
                    // The text form of the Java result object is used as the token.
                    _tcsWebView.SetResult(result.ToString());
                })).AddOnFailureListener(new OnFailureListener(error =>
                {
                    System.Console.WriteLine(error);
                    _tcsWebView.TrySetException(error);
                }));
                return _tcsWebView.Task;
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                return null;
            }

        }

        /// <summary>
        /// Adapts a .NET delegate to the Java failure-listener interface. Deriving from
        /// Java.Lang.Object lets it be passed into Java.
        /// </summary>
        private class OnFailureListener : Java.Lang.Object, IOnFailureListener
        {
            private readonly System.Action<Java.Lang.Exception> _onFailure;

            public OnFailureListener(System.Action<Java.Lang.Exception> onFailure)
            {
                _onFailure = onFailure;
            }

            public void OnFailure(Java.Lang.Exception e)
            {
                _onFailure?.Invoke(e);
            }
        }

    }
    /// <summary>
    /// The success counterpart of the failure adapter, declared as internal at namespace level
    /// instead of being nested.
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
