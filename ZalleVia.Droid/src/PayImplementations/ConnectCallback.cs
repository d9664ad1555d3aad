/*
 * Handles Sunmi pay SDK connection callbacks: on connect it writes a buzzer setting of 0 into the
 * "Reserved" system parameter; disconnect does nothing.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Sunmi.Paylib;

namespace ZalleVia.Droid.PayImplementations
{
    public class ConnectCallback : Java.Lang.Object, SunmiPayKernel.IConnectCallback {
        public void OnConnectPaySDK() {
            SunmiPayKernel.Instance.MBasicOptV2.SetSysParam("Reserved", "{\"buzzer\":0}");
        }

        public void OnDisconnectPaySDK() {
        }
    }
}
