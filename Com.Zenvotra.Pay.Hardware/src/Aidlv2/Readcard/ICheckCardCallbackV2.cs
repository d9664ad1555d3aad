/*
 * Declares a Java callback interface for card detection so that C# code can receive its calls,
 * with each method routed through a handler getter on ICheckCardCallbackV2Invoker in PaySDK.
 * Results arrive in two forms: FindICCard and FindRFCard take a String, while FindICCardEx,
 * FindRFCardEx and FindMagCard take an Android Bundle. Errors likewise arrive either as an int and
 * a String in OnError or as a Bundle in OnErrorEx.
 */
using Android;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;


namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard
{
    [Register ("com/zenvotra/pay/hardware/aidlv2/readcard/CheckCardCallbackV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2Invoker")]
    public interface ICheckCardCallbackV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        [Register ("findICCard", "(Ljava/lang/String;)V", "GetFindICCard_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2Invoker, PaySDK")]
        void FindICCard (string p0);

        [Register ("findICCardEx", "(Landroid/os/Bundle;)V", "GetFindICCardEx_Landroid_os_Bundle_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2Invoker, PaySDK")]
        void FindICCardEx (global::Android.OS.Bundle p0);

        /// <summary>
        /// Unlike the IC and RF cases, magnetic cards have no String-taking variant, so this method
        /// receives only a Bundle.
        /// </summary>
        [Register ("findMagCard", "(Landroid/os/Bundle;)V", "GetFindMagCard_Landroid_os_Bundle_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2Invoker, PaySDK")]
        void FindMagCard (global::Android.OS.Bundle p0);

        [Register ("findRFCard", "(Ljava/lang/String;)V", "GetFindRFCard_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2Invoker, PaySDK")]
        void FindRFCard (string p0);

        [Register ("findRFCardEx", "(Landroid/os/Bundle;)V", "GetFindRFCardEx_Landroid_os_Bundle_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2Invoker, PaySDK")]
        void FindRFCardEx (global::Android.OS.Bundle p0);

        /// <summary>
        /// The signature (ILjava/lang/String;)V delivers an int and then a String and returns
        /// nothing.
        /// </summary>
        [Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2Invoker, PaySDK")]
        void OnError (int p0, string p1);

        [Register ("onErrorEx", "(Landroid/os/Bundle;)V", "GetOnErrorEx_Landroid_os_Bundle_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2Invoker, PaySDK")]
        void OnErrorEx (global::Android.OS.Bundle p0);
    }
}
