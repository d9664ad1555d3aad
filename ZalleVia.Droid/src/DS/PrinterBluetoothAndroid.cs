using Android.Bluetooth;
using Android.Content;
using Android.Graphics;
using Android.Util;
using ZalleVia.DS;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using Application = Android.App.Application;
using System;

namespace ZalleVia.Droid.DS
{
    public class PrinterBluetoothAndroid : IPrinterBluetooth
    {
        const int EnableTimeoutMs = 5000;

        public void PrintViaBluetooth(byte[] data)
        {
            BluetoothAdapter bluetoothAdapter = BluetoothUtil.GetBTAdapter();
            // Called for its side effect of enabling the adapter and waiting until it is on (or the
            // wait runs out).
            BluetoothIsEnabled();
            BluetoothDevice btDevice = BluetoothUtil.GetDevice(bluetoothAdapter);
            BluetoothSocket bluetoothSocket = BluetoothUtil.GetSocket(btDevice);
            BluetoothUtil.SendData(data, bluetoothSocket);

        }

        public byte[] GetVelledorLogoByte()
        {
            Bitmap bitmap = BitmapFactory.DecodeResource(Platform.AppContext.Resources, Resource.Drawable.icon);
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            // PNG is lossless, so the quality argument 0 has no effect.
            bitmap.Compress(Bitmap.CompressFormat.Png, 0, stream);
            var data = stream.ToArray();

            return data;

        }

        public bool IsPrintableDevice()
        {
            BluetoothAdapter bluetoothAdapter = BluetoothUtil.GetBTAdapter();
            if ( BluetoothIsEnabled())
            {
                BluetoothDevice btDevice = BluetoothUtil.GetDevice(bluetoothAdapter);
                
                // A device counts as printable only when an adapter is on and BluetoothUtil finds
                // a device.
                return btDevice != null;
            }
            
            return  false; 
        }

        private bool BluetoothIsEnabled()
        {
            BluetoothAdapter bluetoothAdapter = BluetoothUtil.GetBTAdapter();
            if (bluetoothAdapter == null)
            {
                return false;
            }
            if (!bluetoothAdapter.IsEnabled)
            {
                bluetoothAdapter.Enable();
            }
            // Polls every 30 ms, so the calling thread blocks until the adapter reports enabled, or
            // for EnableTimeoutMs when the user or the system does not turn it on. Avoid calling this
            // from the UI thread.
            for (var waited = 0; !bluetoothAdapter.IsEnabled && waited < EnableTimeoutMs; waited += 30)
            {
                Thread.Sleep(30);
            }
            return bluetoothAdapter.IsEnabled;

        }

    }
}
