/*
 * Runs the app's money screens end to end against the in-process back end, logging in as the
 * seeded manager before each job. Balances are read from the screen as Turkish-formatted amounts
 * and compared after a job moves money, so these checks depend on the app keeping that number
 * format. Terminal jobs go through OnTerminal, which points the receipt printer at a temporary
 * file through environment variables; the tests then read that file back as text. Static host
 * state such as network access and device info is changed only inside try blocks and restored in
 * finally, because one app session is shared by tests that run one after another.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static ZalleVia.Tests.AppSession;

namespace ZalleVia.Tests
{
    /// <summary>The money jobs: bank movements, special offers, collections, debits and current accounts.</summary>
    public class MoneyJobTests
    {
        /// <summary>
        /// tr-TR groups thousands with "." and uses "," for decimals, so Money(1250) yields
        /// "1.250,00 TL", the same form AmountAfter parses back.
        /// </summary>
        static readonly CultureInfo Turkish = new CultureInfo("tr-TR");

        /// <summary>An amount as the app writes it: 1.250,00 TL.</summary>
        static string Money(decimal value) => string.Format(Turkish, "{0:#,0.00} TL", value);

        /// <summary>The amount the screen shows on the line after the text.</summary>
        static decimal AmountAfter(string text) =>
            decimal.Parse(Regex.Match(Screen, Regex.Escape(text) + "\\s+\"(-?[\\d.]+,\\d\\d) TL\"").Groups[1].Value, NumberStyles.Number, Turkish);

        /// <summary>Logs in and reads the dashboard's bank and cash balance once it has loaded.</summary>
        static decimal LogInToTheBalance()
        {
            // The dashboard fills in after login, so WaitFor waits for any quoted amount before
            // AmountAfter reads the screen.
            LogIn();
            WaitFor(" TL\"");
            // AmountAfter matches the caption, whitespace and then a quoted amount with an
            // optional minus, digits and dots, a comma and two decimals; "1.500,00 TL" after the
            // caption parses to 1500.
            return AmountAfter("\"Banka / Kasa Bakiyesi\"");
        }

        /// <summary>Opens the account from the bank tab; returns the dashboard's balance before.</summary>
        static decimal OpenBankAccount(string name)
        {
            // The balance is read on the dashboard before leaving it, so a test can compare it
            // with the balance it finds on its return.
            var balance = LogInToTheBalance();
            Tap("Tappable \"Banka\"");
            TapRow(name);
            WaitFor("[BankDetailView]");
            return balance;
        }

        [Fact]
        public void BankTabShowsTheAccountsAndTheBalanceGap()
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Banka\"");
            Assert.Contains("Main cash box", WaitFor("Bank account"));
            // Taps the first SvgView on the bank tab, which opens the balance-difference popup.
            Tap("SvgView");
            var popup = WaitFor("[BankDifferencePopup]");
            Assert.Matches("\"Bankadaki Bakiye\"\\s+\"1.500,00 TL\"", popup);
            Assert.Contains("Bakiye Farkı", popup);
        }

        [Fact]
        public void DeletingAllMovementsEmptiesTheAccount()
        {
            OpenBankAccount("Deposit account");
            // Tümünü Sil asks for confirmation first; only after Eminim are the movements deleted.
            Tap("Tümünü Sil");
            Tap("Eminim");
            var screen = WaitFor("The bank movements were deleted.");
            Assert.DoesNotContain("AIDAT HAZIRAN", screen);
        }

        [Fact]
        public void ApprovingAMovementMatchedToItsResidentTakesItOffTheListIntoTheCashBalance()
        {
            // The movement is matched to its resident, so its detail lists the resident's debt
            // lines; approving it removes only that movement from the list, and the others stay.
            var balance = OpenBankAccount("Bank account");
            TapRow("AYSE KAYA AIDAT MAYIS");
            Assert.Contains("Heating", WaitFor("Tamamı işlendi"));
            Tap("Onayla");
            var screen = WaitFor("[BankDetailView]");
            Assert.DoesNotContain("AYSE KAYA AIDAT MAYIS", screen);
            Assert.Contains("EFT ELIF SAHIN", screen);
            Do("back");
            Tap("Tappable \"Özet\"");
            // The approved movement adds 1000 to the dashboard balance, so with 1500 before, the
            // test waits for "2.500,00 TL".
            WaitFor(Money(balance + 1000));
        }

        [Fact]
        public void AnInsuranceOffersItsPageInTheWebView()
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Size Özel\"");
            WaitFor("Sigorta");
            // The insurance offer is reached by its position: three element numbers after Tümünü
            // Gör, so a change in the screen's element order moves the tap.
            Do($"tap {Find("Tümünü Gör") + 3}");
            Assert.Contains("https://insurance.example/konut", WaitFor("[WebViewPage]"));
        }

        [Fact]
        public void AllCampaignsAreListedByCategory()
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Size Özel\"");
            Tap("Tümünü Gör");
            var screen = WaitFor("[CampaignsPage]");
            Assert.Contains("Boyada %20 indirim", screen);
            Assert.Contains("Kombi bakımı", screen);
            // The campaign list shows the category's campaigns but not the insurance offer.
            Assert.DoesNotContain("Konut sigortası", screen);
        }

        [Fact]
        public void JoiningTheCampaignOfTheMonthGivesItsPromoCode()
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Size Özel\"");
            // Taps the first campaign item on the Size Özel tab.
            Tap("CampaignListItemTemplate");
            Assert.Contains("Mayıs boyunca geçerli.", WaitFor("[CampaignDetailPage]"));
            Tap("Kampanyadan Yararlan");
            WaitFor("[CampaignRegisterPage]");
            // The join button is tapped again after each confirmation, Okudum and then
            // Onaylıyorum; only the third tap reaches the summary with the promo code.
            Tap("Ücretsiz Katıl");
            Tap("Okudum");
            Tap("Ücretsiz Katıl");
            Tap("Onaylıyorum");
            Tap("Ücretsiz Katıl");
            Assert.Contains("Tappable \"BOYA20\"", WaitFor("[CampaignSummaryPage]"));
        }

        /// <summary>Works the job on a SUNMI terminal (the model named, else the V1s-G) whose receipt printer
        /// writes to a file of its own, which the job is given.</summary>
        static void OnTerminal(Action<string> job, string terminal = null)
        {
            // A new GUID for each call keeps this job's receipt file apart from any other.
            var printer = Path.Combine(Path.GetTempPath(), $"zallevia-printer-{Guid.NewGuid():N}.bin");
            // Device manufacturer and model are saved so the finally block can write them back
            // after the terminal run.
            var device = (Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model);
            Environment.SetEnvironmentVariable("ZALLEVIA_PRINTER", printer);
            // A null terminal clears the variable, which leaves the app on its default model.
            Environment.SetEnvironmentVariable("ZALLEVIA_TERMINAL", terminal);
            try { job(printer); }
            finally
            {
                Environment.SetEnvironmentVariable("ZALLEVIA_PRINTER", null);
                Environment.SetEnvironmentVariable("ZALLEVIA_TERMINAL", null);
                (Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model) = device;
                // File.Delete does nothing when no file exists, so a job that printed nothing
                // still ends cleanly.
                File.Delete(printer);
            }
        }

        /// <summary>
        /// The printer file's bytes are decoded as UTF-8, so receipt text can be checked with
        /// Contains.
        /// </summary>
        static string Printed(string printer) => System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(printer));

        [Fact]
        public void ACollectionRecordedFromAResidentIsPrintedCorrectedAndCountedInTheBalances()
        {
            OnTerminal(printer =>
            {
                var balance = LogInToTheBalance();
                Tap("Tappable \"Menü\"");
                TapRow("Tahsilatlar");
                Tap("Toolbar \"Yeni\"");
                Pick("Picker \"Seçiniz\"", "Main cash box");
                TapAfter("Kişi Seçiniz");
                TapRow("Ayşe Kaya");
                WaitFor("Heating");
                // What the resident owes on the unit before the collection, read from the amount
                // that follows the unit's row.
                var owed = AmountAfter("Tappable \"A Block 1\"");
                // The amount and document number fields are found by their offsets from their
                // captions, two and one element numbers on.
                Do($"type {Find("Tahsil Edilecek Tutar") + 2} 1000");
                Do($"type {After("Belge No") + 1} T-77");
                Tap("Kaydet");
                // The print prompt stays over the refreshed list until it is answered.
                WaitFor("yazdırmak ister misiniz?");
                // TapLast answers the prompt's Evet rather than one on the list beneath; the
                // refreshed list then shows the new 1000 collection.
                Assert.Contains("1.000,00 TL", TapLast("Evet"));
                var receipt = Printed(printer);
                Assert.Contains("Oak Court", receipt);
                Assert.Contains("T-77", receipt);
                Assert.Contains("1.000,00 TL", receipt);

                TapRow("1.000,00 TL");
                WaitFor("[CollectionDetailView]");
                // The collection is corrected to the Heating item and 800; the first Evet confirms
                // the update before the print prompt appears.
                Pick("of [Dues", "Heating");
                Do($"type {Find("Tahsil Edilecek Tutar") + 2} 800");
                Tap("Kaydet");
                Tap("Evet");
                WaitFor("yazdırmak ister misiniz?");
                TapLast("Hayır");
                TapRow("800,00 TL");
                Assert.Contains("= \"Heating\"", WaitFor("= 800"));

                // What Ayşe owes and the cash follow the corrected collection.
                Do("back");
                Tap("Toolbar \"Yeni\"");
                TapAfter("Kişi Seçiniz");
                TapRow("Ayşe Kaya");
                WaitFor("Heating");
                // The debt falls by the corrected 800, not by the first 1000: if 2000 was owed
                // before, 1200 is expected.
                Assert.Equal(owed - 800, AmountAfter("Tappable \"A Block 1\""));
                Do("back");
                Do("back");
                Tap("Tappable \"Özet\"");
                // The cash balance likewise rises by 800 over the balance read at login.
                WaitFor(Money(balance + 800));
            });
        }

        /// <summary>
        /// Opens the debits list from the menu, picks the person and one unit, adds a Monthly dues
        /// line with the amount and saves; with removed set, a second line is added and taken off
        /// first.
        /// </summary>
        static void CreateDebit(string amount, string person = "Ayşe Kaya", string unit = "A Block 1", string removed = null)
        {
            OpenMenu("Borçlandırmalar");
            Tap("Toolbar \"Yeni\"");
            TapAfter("Borçlandırılacak Kişi");
            TapRow(person);
            Pick($"of [{unit}]", unit);   // only the person's unit
            Pick("of [Dues", "Dues");
            Tap("Ekle");
            Pick("of [Monthly dues", "Monthly dues");
            // The Number field holds the amount of the line being added.
            Do($"type {Find("Number")} {amount}");
            // The element listed right after İptal on the line dialog adds the line to the debit.
            TapAfter("Tappable \"İptal\"");
            WaitFor("Tappable \"Monthly dues\"");
            if (removed != null)
            {
                // The same expense a second time, with another amount, taken off again.
                Tap("Ekle");
                Pick("of [Monthly dues", "Monthly dues");
                Do($"type {Find("Number")} {removed}");
                TapAfter("Tappable \"İptal\"");
                // removed gets ",00 TL" appended, so it must be a whole amount without grouping:
                // "200" becomes "200,00 TL".
                var line = $"\"{removed},00 TL\"";
                WaitFor(line);
                Do($"tap {After(line)}");   // its remove icon
            }
            Tap("Kaydet");
        }

        [Fact]
        public void ADebitChargedToAResidentIsListed()
        {
            // The 750 line is kept and the 200 line removed, so the list shows the first amount
            // and not the second.
            CreateDebit("750", removed: "200");
            WaitFor("[DebitListView]");
            var screen = WaitFor("750,00 TL");
            Assert.Contains("Ayşe Kaya", screen);
            Assert.DoesNotContain("200,00 TL", screen);
        }

        [Fact]
        public void ACancelledDebitLeavesTheList()
        {
            CreateDebit("480");
            WaitFor("480,00 TL");
            TapRow("480,00 TL");
            WaitFor("[DebitDetailView]");
            // Sil needs Evet before the debit is cancelled and the list reloads without it.
            Tap("Sil");
            Tap("Evet");
            Assert.DoesNotContain("480,00 TL", WaitFor("[DebitListView]"));
        }

        [Fact]
        public void ADebtIsPaidByCardOnTheTerminalAndItsReceiptPrinted()
        {
            // The debit is created before the terminal is set, so this job pays an existing debt
            // of 640 for the second resident and unit.
            CreateDebit("640", "Mehmet Demir", "A Block 2");
            WaitFor("640,00 TL");
            // This job names its terminal model instead of taking the default.
            OnTerminal(printer =>
            {
                OpenPerson("Mehmet Demir");
                Tap("Kredi Kartı");
                WaitFor("WebView https://pay.velledor.example/pos/");
                // A number with its last digit changed is refused with the validation message, and
                // no receipt file exists yet.
                Do("card 4111111111111112");
                WaitFor("The card number is not valid.");
                Assert.False(File.Exists(printer));
                // The card command carries number, expiry and holder name; the receipt then names
                // the payer, the amount and the issuer.
                Do("card 4111111111111111 12/28 MEHMET DEMIR");
                WaitFor("Tahsilat fişiniz bastırılıyor");
                var receipt = Printed(printer);
                Assert.Contains("Mehmet Demir", receipt);
                Assert.Contains("640,00 TL", receipt);
                Assert.Contains("Deniz Aydin", receipt); // the issuer, who asked for the link (the printer writes ı as i)
                Do("back");
                // Back on the person's page, the balance reads zero after the payment.
                WaitFor("\"0,00 TL (B)\"");
                Do("back");
                Tap("Tappable \"Menü\"");
                TapRow("Tahsilatlar");
                // The card payment also shows up as a collection in the menu's collections list.
                Assert.Contains("Mehmet Demir", WaitFor("640,00 TL"));
            }, "P2-EU");
        }

        [Fact]
        public void CurrentAccountsAreListedAndAStatementIsSentToTheStoredAddress()
        {
            OpenMenu("Cari İzleme");
            Assert.Contains("Temiz Eller Temizlik", WaitFor("Asansör Bakım Ltd."));
            TapRow("Asansör Bakım Ltd.");
            Tap("Cari Ekstresi");
            // The start date is picked before Göster, and the statement then shows its closing
            // balance.
            Pick("Date =", "2024-01-01");
            Tap("Göster");
            Assert.Contains("Closing balance: -1.500,00 TL", WaitFor("Closing balance"));
            Tap("Toolbar \"Gönder\"");
            // The statement goes to the address stored for the account, named in the message.
            WaitFor("Cari Hesap Ekstresi info@asansorbakim.example e-posta adresine gönderilmiştir.");
            // Offline, another range's statement cannot be had: the earlier one does not open again.
            TapLast("Tamam");
            Do("back");
            Tap("Cari Ekstresi");
            Pick("Date =", "2025-01-01");
            try
            {
                // Network access is cut only around Göster and restored in finally; offline the
                // app reports no statement and the earlier range's preview does not open in its
                // place.
                Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.None;
                Tap("Göster");
                var screen = WaitFor("Hesap ekstresi bulunamadı.");
                Assert.Contains("Lütfen internet bağlantınızı kontrol ediniz.", screen);
                Assert.DoesNotContain("[PdfPreviewPage]", screen);
            }
            finally { Xamarin.Essentials.Connectivity.NetworkAccess = Xamarin.Essentials.NetworkAccess.Internet; }
        }
    }
}
