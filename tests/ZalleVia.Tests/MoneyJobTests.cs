using System;
using System.IO;
using Xunit;
using static ZalleVia.Tests.AppSession;

namespace ZalleVia.Tests
{
    /// <summary>The money jobs: bank movements, special offers, collections, debits and current accounts.</summary>
    public class MoneyJobTests
    {
        static void OpenBankAccount(string name)
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Banka\"");
            TapRow(name);
            WaitFor("[BankDetailView]");
        }

        [Fact]
        public void BankTabShowsTheAccountsAndTheBalanceGap()   // job 23
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Banka\"");
            Assert.Contains("Main cash box", WaitFor("Bank account"));
            Tap("SvgView");
            Assert.Contains("+300,00 TL", WaitFor("[BankDifferencePopup]"));
        }

        [Fact]
        public void DeletingAllMovementsEmptiesTheAccount()   // job 24
        {
            OpenBankAccount("Deposit account");
            Tap("Tümünü Sil");
            Tap("Eminim");
            var screen = WaitFor("Listelenecek kayıt bulunamadı.");
            Assert.DoesNotContain("AIDAT HAZIRAN", screen);
        }

        [Fact]
        public void ApprovingAMovementMatchedToItsResidentTakesItOffTheList()   // job 25
        {
            OpenBankAccount("Bank account");
            TapRow("AYSE KAYA AIDAT MAYIS");
            Assert.Contains("Heating", WaitFor("Tamamı işlendi"));
            Tap("Onayla");
            var screen = WaitFor("[BankDetailView]");
            Assert.DoesNotContain("AYSE KAYA AIDAT MAYIS", screen);
            Assert.Contains("EFT ELIF SAHIN", screen);
        }

        [Fact]
        public void AnInsuranceOffersItsPageInTheWebView()   // job 26
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Size Özel\"");
            WaitFor("Sigorta");
            Do($"tap {Find("Tümünü Gör") + 3}");
            Assert.Contains("https://insurance.example/konut", WaitFor("[WebViewPage]"));
        }

        [Fact]
        public void AllCampaignsAreListedByCategory()   // job 27
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Size Özel\"");
            Tap("Tümünü Gör");
            var screen = WaitFor("[CampaignsPage]");
            Assert.Contains("Boyada %20 indirim", screen);
            Assert.Contains("Kombi bakımı", screen);
            Assert.DoesNotContain("Konut sigortası", screen);
        }

        [Fact]
        public void JoiningTheCampaignOfTheMonthGivesItsPromoCode()   // jobs 28, 29
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Tappable \"Size Özel\"");
            Tap("CampaignListItemTemplate");
            Assert.Contains("Mayıs boyunca geçerli.", WaitFor("[CampaignDetailPage]"));
            Tap("Kampanyadan Yararlan");
            WaitFor("[CampaignRegisterPage]");
            Tap("Ücretsiz Katıl");
            Tap("Okudum");
            Tap("Ücretsiz Katıl");
            Tap("Onaylıyorum");
            Tap("Ücretsiz Katıl");
            Assert.Contains("Tappable \"BOYA20\"", WaitFor("[CampaignSummaryPage]"));
        }

        [Fact]
        public void ACollectionRecordedFromAResidentIsListedAndItsReceiptPrinted()   // jobs 38-40
        {
            var printer = Path.Combine(Path.GetTempPath(), $"zallevia-printer-{Guid.NewGuid():N}.bin");
            var device = (Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model);
            Environment.SetEnvironmentVariable("ZALLEVIA_PRINTER", printer);
            try
            {
                OpenMenu("Tahsilatlar");
                Tap("Toolbar \"Yeni\"");
                Pick("Picker \"Seçiniz\"", "Main cash box");
                TapAfter("Kişi Seçiniz");
                TapRow("Ayşe Kaya");
                WaitFor("Heating");
                Do($"type {Find("Tahsil Edilecek Tutar") + 2} 1000");
                Do($"type {After("Belge No") + 1} T-77");
                Tap("Kaydet");
                TapRow("1.000,00 TL");
                WaitFor("[CollectionDetailView]");
                Tap("Toolbar \"\"");
                Tap("Evet");
                var receipt = System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(printer));
                Assert.Contains("Oak Court", receipt);
                Assert.Contains("T-77", receipt);
                Assert.Contains("1000", receipt);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ZALLEVIA_PRINTER", null);
                (Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model) = device;
                File.Delete(printer);
            }
        }

        static void CreateDebit(string amount)
        {
            OpenMenu("Borçlandırmalar");
            Tap("Toolbar \"Yeni\"");
            TapAfter("Borçlandırılacak Kişi");
            TapRow("Ayşe Kaya");
            Pick("of [A Block 1", "A Block 1");
            Pick("of [Dues", "Dues");
            Tap("Ekle");
            Pick("of [Monthly dues", "Monthly dues");
            Do($"type {Find("Number")} {amount}");
            TapAfter("Tappable \"İptal\"");
            WaitFor("Tappable \"Monthly dues\"");
            Tap("Kaydet");
        }

        [Fact]
        public void ADebitChargedToAResidentIsListed()   // jobs 41, 42
        {
            CreateDebit("750");
            WaitFor("[DebitListView]");
            Assert.Contains("Ayşe Kaya", WaitFor("750,00 TL"));
        }

        [Fact]
        public void ACancelledDebitLeavesTheList()   // job 43
        {
            CreateDebit("480");
            WaitFor("480,00 TL");
            TapRow("480,00 TL");
            WaitFor("[DebitDetailView]");
            Tap("Sil");
            Tap("Evet");
            Assert.DoesNotContain("480,00 TL", WaitFor("[DebitListView]"));
        }

        [Fact]
        public void CurrentAccountsAreListedAndAStatementIsSentToTheStoredAddress()   // jobs 44, 45
        {
            OpenMenu("Cari İzleme");
            Assert.Contains("Temiz Eller Temizlik", WaitFor("Asansör Bakım Ltd."));
            TapRow("Asansör Bakım Ltd.");
            Tap("Cari Ekstresi");
            Pick("Date =", "2024-01-01");
            Tap("Göster");
            Assert.Contains("Closing balance: -1.500,00 TL", WaitFor("Closing balance"));
            Tap("Toolbar \"Gönder\"");
            WaitFor("Cari Hesap Ekstresi info@asansorbakim.example e-posta adresine gönderilmiştir.");
        }
    }
}
