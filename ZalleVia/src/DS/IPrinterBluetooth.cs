namespace ZalleVia.DS
{
    public interface IPrinterBluetooth
    {
        /// <summary>
        /// Sends ESC/POS bytes to the paired printer.
        /// </summary>
        void PrintViaBluetooth(byte[] data);

        bool IsPrintableDevice();
    }
}
