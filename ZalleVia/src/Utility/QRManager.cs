/*
 * Runs a QR scan gated by camera permission: ReadQr closes open popups, checks or requests camera
 * access, and then either shows a settings prompt or pushes a modal scanner page. One scanner page
 * is created on first use and kept, so its single result handler reads the callback from a field
 * that each call replaces. A counter and a flag let an optional timer close the scanner and report
 * failure only for the newest scan that has not yet produced a result. Both popup helpers clear
 * open popups before pushing their own.
 */
using System;
using System.Threading.Tasks;
using ZalleVia.Core.Base;
using ZalleVia.Globalization;
using ZalleVia.Templates.Popups;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace ZalleVia.Utility
{
    public class QRManager:IQrManager
    {
        /// <summary>
        /// Created on the first scan that passes the permission and camera checks and reused
        /// afterwards, so the result handler is attached only once.
        /// </summary>
        private ZXingScannerPage ScanPage;
        /// <summary>
        /// True from pushing the scanner until a result arrives; the timeout acts only while it is
        /// true.
        /// </summary>
        private bool IsQrPageSubscribed;
        private System.Action<string> CurrentOnRead;
        /// <summary>
        /// Incremented for each scan that reaches the scanner; each timer compares the value it
        /// captured with this field.
        /// </summary>
        private int ScanId;
        public async Task ReadQr(System.Action<string> onRead, System.Action onFail, TimeSpan? timeout = null)
        {
            await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom();
            var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();

            if (cameraStatus != PermissionStatus.Granted)
            {
                try
                {
                    // If the request throws, the exception is written to the console and the
                    // status stays not granted, which leads to the settings prompt below.
                    cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }

            if (cameraStatus == PermissionStatus.Granted)
            {
                if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable || !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
                {
                    await ShowSettingDialog();
                }
                else
                {
                    // Stored before the page check so that the handler on a reused page calls this
                    // call's callback.
                    CurrentOnRead = onRead;
                    if (ScanPage == null)
                    {
                        ScanPage = new ZXingScannerPage
                        {
                            Title = AppResources.NewDeviceViewModel_QrTarama,
                        };
                        ScanPage.OnScanResult += (result) =>
                        {
                            // Stops scanning at once so that later frames raise no more results
                            // while the modal is popped on the main thread.
                            ScanPage.IsScanning = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await NavigationManager.PopModalAsync();
                                CurrentOnRead.Invoke(result.Text);
                                IsQrPageSubscribed = false;
                            });
                        };
                    }

                    IsQrPageSubscribed = true;
                    // Example: a first call with a timeout captures 1; a second call before that
                    // timeout expires sets ScanId to 2, so the first timer finds 1 != 2 and does
                    // nothing.
                    var scanId = ++ScanId;

                    await NavigationManager.PushModalAsync(ScanPage, false);

                    if (timeout != null)
                    {
                        Device.StartTimer((TimeSpan) timeout, () =>
                        {
                            if (IsQrPageSubscribed && scanId == ScanId)
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    // ContinueWith runs onFail after the pop finishes, whether the
                                    // pop succeeded or faulted.
                                    await NavigationManager.PopModalAsync().ContinueWith(e => { onFail?.Invoke(); });
                                });
                            }

                            // Returning false makes the timer fire only once.
                            return false;
                        });
                    }
                }
            }
            else
            {
                await ShowSettingDialog();
            }
        }

        private async Task ShowSettingDialog()
        {
            // On iOS an action popup offers the app settings page, and its cancel command closes
            // popups; other platforms get a plain information popup with the same message.
            if (Device.RuntimePlatform == "iOS")
            {
                await Task.Delay(500);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The positional arguments give no button icons, an empty hidden header text,
                    // a shown header icon and no box view.
                    await ShowActionPopup(
                        message: AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya,
                        acceptButtonText: AppResources.ImageGallery_Ayarlar,
                        cancelButtonText: AppResources.ImageGallery_Vazgec,
                        "InformationIcon.svg",
                        new CustomCommand(AppInfo.ShowSettingsUI), new CustomCommand(async () =>
                        {
                            await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom();
                        }),
                        "",
                        "",
                        false,
                        false,
                        "",
                        false,
                        true,
                        false,
                        "InformationIcon.svg");
                });
            }
            else
            {
                await ShowErrorInformationPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya);
            }
        }
        protected async Task ShowActionPopup(string message, string acceptButtonText, string cancelButtonText, string headerSvgName, System.Windows.Input.ICommand acceptCommand, System.Windows.Input.ICommand cancelCommand, string cancelButtonSvgName, string acceptButtonSvgName, bool showAcceptButtonSvg, bool showCancelButtonSvg, string headerText, bool showHeaderText, bool showHeaderSvg, bool showBoxView, string svgName = "InformationIcon.svg")
        {
            var actionPopupPage = new ActionPopup
            {
                SvgName = svgName,
                ShowHeaderSvg = showHeaderSvg,
                CancelButtonText = cancelButtonText,
                AcceptButtonText = acceptButtonText,
                AcceptCommand = acceptCommand,
                CancelCommand = cancelCommand,
                Message = message,
                HeaderText = headerText,
                ShowHeaderText = showHeaderText,
                ShowAcceptButtonSvg = showAcceptButtonSvg,
                ShowCancelButtonSvg = showCancelButtonSvg,
                AcceptButtonSvgName = acceptButtonSvgName,
                CancelButtonSvgName = cancelButtonSvgName,
                ShowBoxView = showBoxView
            };
            // Open popups are removed from the current page before this one is pushed, so only
            // this popup remains.
            var currentPage = NavigationManager.GetCurrentPage();
            await currentPage.Navigation.PopAllPopupCustom();
            await currentPage.Navigation.PushPopupAsync(actionPopupPage);
        }
        public static async Task ShowErrorInformationPopup(string message, string ButtonText = null)
        {
            var currentPage = NavigationManager.GetCurrentPage();
            await currentPage.Navigation.PopAllPopupCustom();
            await Task.Delay(50);
            // A null or empty ButtonText falls back to the localized default button label.
            var actionPopupPage = new InformationPopup
            {
                SvgName = "InformationIcon.svg",
                ButtonText = string.IsNullOrEmpty(ButtonText) ? AppResources.ImageGallery_Tamam : ButtonText,
                Message = message
            };
            await currentPage.Navigation.PushPopupAsync(actionPopupPage);
        }
    }
}
