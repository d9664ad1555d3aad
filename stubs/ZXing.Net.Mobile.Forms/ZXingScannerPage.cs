// Stands in for ZXing.Net.Mobile.Forms' ZXingScannerPage (package not served): the camera is the
// host, which hands in what the person scanned through RaiseScanResult.
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);

        public ZXingScannerPage(MobileBarcodeScanningOptions options = null) { }

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning { get; set; }

        public bool IsAnalyzing { get; set; } = true;

        /// <summary>Called by the host with a code the person held to the camera.</summary>
        public void RaiseScanResult(Result result)
        {
            if (IsScanning && IsAnalyzing)
                OnScanResult?.Invoke(result);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }
    }
}

namespace ZXing.Mobile
{
    /// <summary>The scanner's options; the host's camera takes none.</summary>
    public class MobileBarcodeScanningOptions { }
}
