using Android.OS;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard;
using Xamarin.Forms;
using ZalleVia.DS;
using ZalleVia.Utility;
using static ZalleVia.Modules.Debit.CompensationDto;

namespace ZalleVia.Droid.PayImplementations
{
    /// <summary>
    /// Answers PayService's card check. A swiped card's number, expiry and holder go to the payment
    /// page (PaymentViewCreditCardRead); a chip or contactless card found starts the check again,
    /// so that PayService asks for the magnetic reader every twentieth time.
    /// </summary>
    public class CheckCardCallback : Java.Lang.Object, ICheckCardCallbackV2
    {
        /// <summary>
        /// Track 2 is PAN=YYMM..., track 1 is B PAN^NAME^YYMM...; the expiry is passed on as YYMM.
        /// </summary>
        public void FindMagCard(Bundle info)
        {
            string track1 = info?.GetString("TRACK1") ?? "";
            string track2 = info?.GetString("TRACK2") ?? "";
            string[] track2Parts = track2.Split('=');
            string[] track1Parts = track1.Split('^');

            Event.Send(EventType.PaymentViewCreditCardRead, new CreditCardDto
            {
                CardNumber = track2Parts[0],
                ExpireDate = track2Parts.Length > 1 && track2Parts[1].Length >= 4 ? track2Parts[1].Substring(0, 4) : "",
                CardHolderName = track1Parts.Length > 2 ? track1Parts[1].Trim() : "",
            });
        }

        public void FindICCard(string atr) => ReadAgain();

        public void FindICCardEx(Bundle info) => ReadAgain();

        public void FindRFCard(string uuid) => ReadAgain();

        public void FindRFCardEx(Bundle info) => ReadAgain();

        public void OnError(int code, string message)
        {
        }

        public void OnErrorEx(Bundle info)
        {
        }

        /// <summary>
        /// The service reaches a callback through its binder, which the vendor's
        /// CheckCardCallbackV2.Stub gives; 003 binds no Stub (see the README), so none is given here.
        /// </summary>
        public IBinder AsBinder() => null;

        void ReadAgain() => DependencyService.Get<IPayService>().Read();
    }
}
