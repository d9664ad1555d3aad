using System.Linq;
using Android.Bluetooth;
using Java.Util;

namespace ZalleVia.Droid.DS
{
    /// <summary>
    /// The SUNMI terminal's built-in printer is a paired Bluetooth device at a fixed address, spoken
    /// to over the serial port profile.
    /// </summary>
    public static class BluetoothUtil
    {
        const string InnerPrinterAddress = "00:11:22:33:44:55";
        static readonly UUID SerialPortProfile = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        public static BluetoothAdapter GetBTAdapter()
        {
            return BluetoothAdapter.DefaultAdapter;
        }

        /// <summary>
        /// Null when the built-in printer is not among the paired devices.
        /// </summary>
        public static BluetoothDevice GetDevice(BluetoothAdapter bluetoothAdapter)
        {
            return bluetoothAdapter?.BondedDevices?.FirstOrDefault(device => device.Address == InnerPrinterAddress);
        }

        public static BluetoothSocket GetSocket(BluetoothDevice device)
        {
            BluetoothSocket socket = device.CreateRfcommSocketToServiceRecord(SerialPortProfile);
            socket.Connect();
            return socket;
        }

        /// <summary>
        /// Closing the stream closes the socket too.
        /// </summary>
        public static void SendData(byte[] bytes, BluetoothSocket socket)
        {
            using (var stream = socket.OutputStream)
                stream.Write(bytes, 0, bytes.Length);
        }
    }
}
