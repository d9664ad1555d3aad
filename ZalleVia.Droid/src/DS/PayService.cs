/*
 * Starts a card read on the payment hardware only while the credit card page is on top of the
 * navigation stack, and cancels any read otherwise. Each start first cancels a pending check. It
 * then initialises the EMV process and waits for a magnetic, chip or contactless card.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using ZalleVia.DS;
using Com.Zenvotra.Pay.Hardware.Aidl;
using ZalleVia.CustomControls;
using ZalleVia.Modules.Persons;
using Xamarin.Forms.Internals;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard;
using ZalleVia.Droid.PayImplementations;
using Sunmi.Paylib;
using static Android.Provider.Telephony;
using Plugin.FirebasePushNotification;
using Firebase.Analytics;
using Acr.UserDialogs;

namespace ZalleVia.Droid.DS
{
    public class PayService : IPayService
    {
        /// <summary>
        /// Counts the reads started on the card page for the whole life of this instance. Nothing
        /// here resets it.
        /// </summary>
        private int RetryCount = 0;
        public void Read()
        {
            if (Application.Current.MainPage is CustomNavigationPage customNavigationPage && ((NavigationPage)customNavigationPage).CurrentPage is CreditCardPage)
            {
                RetryCount += 1;

                // Every twentieth start, such as the 20th and the 40th, shows a three-second
                // toast.
                if (RetryCount % 20 == 0)
                {
                    ToastConfig LoginInfoToast = new ToastConfig("Lütfen manyetik okuyucuyu kullanın.");
                    LoginInfoToast.SetMessageTextColor(Xamarin.Forms.Color.White.ToSystemDrawingColor());
                    LoginInfoToast.SetBackgroundColor(Xamarin.Forms.Color.FromHex("#00A5DF").ToSystemDrawingColor());
                    LoginInfoToast.SetDuration(TimeSpan.FromSeconds(3));
                    Acr.UserDialogs.UserDialogs.Instance.Toast(LoginInfoToast);
                }
                
                // A bit mask that accepts all three card kinds at once.
                int cardType = AidlConstants.CardType.Magnetic.Value | AidlConstants.CardType.Ic.Value | AidlConstants.CardType.Nfc.Value;
                CancelRead();
                
                SunmiPayKernel.Instance.MEMVOptV2.InitEmvProcess();
                // The timeout is given in seconds, so 15 minutes becomes 900.
                SunmiPayKernel.Instance.MReadCardOptV2.CheckCard(cardType, new CheckCardCallback(), (int)TimeSpan.FromMinutes(15).TotalSeconds);
            }
            else
            {
                CancelRead();
            }

        }

        public void CancelRead()
        {
            SunmiPayKernel.Instance.MReadCardOptV2.CancelCheckCard();
        }
       
    }
}
