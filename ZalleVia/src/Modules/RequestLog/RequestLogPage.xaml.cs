/*
 * Lists the request logs held by PerformanceProfiler, newest first, and lets the user copy, share
 * or view each request as a curl command, or clear every log. The four commands take a RequestLog
 * as their parameter and ignore any other value. They are assigned before InitializeComponent; as
 * plain properties, setting them later would raise no change notice for XAML bindings.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using ZalleVia.CustomControls;
using ZalleVia.Helper;
using ZalleVia.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.RequestLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestLogPage : ContentPage
    {
        public ICommand CopyCommand { get; set; }
        public ICommand ShareCommand { get; set; }
        public ICommand RequestDetailCommand { get; set; }
        public ICommand ClearCommand { get; set; }

        public RequestLogPage()
        {
            CopyCommand = new Command(async e =>
            {
                if (e is RequestLog log)
                {
                    // ToCurl is awaited, so the clipboard is written only once the whole command
                    // text exists.
                    string curl = await log.Request.ToCurl();
                    await Clipboard.SetTextAsync(curl);
                    ShowToast("Curl panoya kopyalandı.", TimeSpan.FromSeconds(3));
                }
            });

            ShareCommand = new Command(async e =>
            {
                if (e is RequestLog log)
                {
                    string curl = await log.Request.ToCurl();
                    // The log's Url serves as both subject and title of the share sheet.
                    await Share.RequestAsync(new ShareTextRequest
                    {
                        Subject = log.Url,
                        Title = log.Url,
                        Text = curl
                    });
                }
            });

            RequestDetailCommand = new Command(async e =>
            {
                if (e is RequestLog log)
                {
                    string curl = await log.Request.ToCurl();
                    await Application.Current.MainPage.DisplayAlert("Request Curl", curl, "Kapat");
                }
            });

            ClearCommand = new MvvmHelpers.Commands.Command(() =>
            {
                PerformanceProfiler.ClearRequestLogs();
                // Swaps in an empty collection rather than reading the profiler again.
                lv_requestLogs.ItemsSource = new MvvmHelpers.ObservableRangeCollection<RequestLog>();
            });


            InitializeComponent();
            // The list is a snapshot sorted by Date descending, so logs recorded afterwards do not
            // appear until the page is rebuilt.
            lv_requestLogs.ItemsSource = new MvvmHelpers.ObservableRangeCollection<RequestLog>(PerformanceProfiler.GetRequestLogs().OrderByDescending(x => x.Date));
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await NavigationManager.PopModalAsync();
        }

        public void ShowToast(string message, TimeSpan duration)
        {
            try
            {
                // Two leading spaces pad the message text inside the toast.
                var y = new ToastConfig($"  {message}");

                y = y.SetMessageTextColor(Color.White)
                    .SetBackgroundColor(Color.FromHex("#00A5DF"))
                    .SetDuration(duration);

                UserDialogs.Instance.Toast(y);
            }
            catch (Exception ex)
            {
                // A failure to build or show the toast is only written to the console, so the copy
                // still counts as done.
                Console.WriteLine(ex);
            }
        }
    }
}
