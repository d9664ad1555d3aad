/*
 * Drives the app's people and dashboard screens and checks what they show. The AppSession helpers
 * open a screen by logging in, opening a menu or opening a person, and the test then taps, types
 * and picks controls found by their text in a plain-text screen dump. WaitFor holds the test until
 * an expected text is in the dump and returns the dump, so assertions read a screen that has
 * finished loading. In the dump, controls appear as kinds such as Tappable, Picker or Entry
 * followed by quoted captions, so a regex with \s+ between a caption and its value ties the two
 * together. Steps that save data, such as a collection, a vehicle or an approved person, change
 * what later screens read from the back end.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static ZalleVia.Tests.AppSession;

namespace ZalleVia.Tests
{
    /// <summary>
    /// Jobs of the dashboard, the persons tab, communication, staff, site information, phone book
    /// and vehicles, worked through the host against the back end.
    /// </summary>
    public class PeopleJobTests
    {
        [Fact]
        public void DashboardShowsTheUserAndTheFiguresCountedFromTheSitesRecords()
        {
            LogIn();
            var screen = WaitFor(" TL\""); // the bank and cash balance, once the figures have loaded
            Assert.Contains("\"Deniz Aydın\"", screen);
            // The \s+ lets a line break sit between the tile's caption and its count, so "2" must
            // be the next quoted text after the caption.
            Assert.Matches("Tappable \"Ödenmemiş Faturalar\"\\s+\"2\"", screen);
        }

        [Fact]
        public void BellListsNotificationsAndATapOpensTheLinkedScreen()
        {
            LogIn();
            WaitFor(" TL\"");
            Tap("Tappable \"2\""); // the bell and its count
            WaitFor("The water invoice of June is unpaid.");
            TapRow("Water invoice");
            // The returned dump must carry the invoice number, which shows the notification opened
            // the view on its linked invoice.
            Assert.Contains("WA-2024-06", WaitFor("[UnpaidInvoiceView]"));
            Do("back");
            TapRow("Pine Yard tickets"); // a notice of another site
            WaitFor("[TicketListLayout]");
            Do("back");
            // The wait for the other site's name ensures the dashboard has switched sites before
            // the caption is checked as absent.
            Assert.DoesNotContain("Size Özel", WaitFor("Tappable \"Pine Yard\""));
        }

        [Fact]
        public void SiteFinanceShowsTheSafesAndThePeriodFilterOfTheCharts()
        {
            LogIn();
            // Captures the balance digits in Turkish format, for example "12.345,67" from
            // "12.345,67 TL", so the finance screen can be compared as text without parsing a
            // number.
            var balance = Regex.Match(WaitFor(" TL\""), "\"Banka / Kasa Bakiyesi\"\\s+\"([\\d.]+,\\d\\d) TL\"").Groups[1].Value;
            Tap("\"Oak Court\"");
            var safes = WaitFor("Deposit account");
            Assert.Matches("\"Deposit account\"\\s+\"5.000,00 TL\"", safes);
            Assert.Contains($"\"+{balance} TL\"", safes); // the safes add up to the dashboard's balance
            Tap("\"Gelir\"");
            // Both series are read from the same dump, the one returned once the Dues series has
            // appeared.
            Assert.Contains("PieSeries \"Pool fees\" = 3000", WaitFor("PieSeries \"Dues\" = 12000"));
            Tap("3 Aylık");
            Tap("6 Aylık");
            // Moving from the three-month period to the six-month one doubles Dues from 12000 to
            // 24000, and the six-month option is still on screen.
            Assert.Contains("Tappable \"6 Aylık\"", WaitFor("PieSeries \"Dues\" = 24000"));
        }

        [Fact]
        public void UnpaidInvoicesListAndFilterByDateRange()
        {
            LogIn();
            WaitFor(" TL\"");
            Tap("Ödenmemiş Faturalar");
            WaitFor("EL-2024-05");
            Tap("Filtre");
            WaitFor("Date =");
            // Nth selects the first and second date pickers by their order in the dump, which set
            // the start and the end of the range.
            Do($"pick {Nth("Date =", 1)} 2024-06-01");
            Do($"pick {Nth("Date =", 2)} 2024-06-30");
            Tap("\"Filtrele\"");
            var screen = WaitFor("[UnpaidInvoiceView]");
            Assert.DoesNotContain("EL-2024-05", screen);
            Assert.Contains("WA-2024-06", screen);
            // Once the earlier invoice is filtered out, the total covers only the invoices left in
            // the range, here 620,00 TL.
            Assert.Matches("\"Toplam Ödenecek Tutar\"\\s+\"620,00 TL\"", screen);
        }

        [Fact]
        public void PersonsTabSearchesResidentsByName()
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("\"Kişiler\"");
            WaitFor("Ayşe Kaya");
            // Type finds the search box by its placeholder, and the list narrows to matching names
            // while the match keeps its unit.
            Type("Kişi veya bağımsız bölüm ara", "Elif");
            var screen = WaitFor("Elif Şahin");
            Assert.DoesNotContain("Ayşe Kaya", screen);
            Assert.Contains("B Block 1", screen);
        }

        [Fact]
        public void PersonDetailShowsContactAndUnit()
        {
            OpenPerson("Elif Şahin");
            // Waiting for the e-mail ensures the contact fields have loaded; note that the detail
            // writes the unit with a hyphen, unlike the persons list.
            var screen = WaitFor("elif.sahin@mail.example");
            Assert.Contains("\"5550000003\"", screen);
            Assert.Contains("\"B Block-1\"", screen);
            Assert.Contains("Tappable \"SMS Gönder\"", screen);
        }

        [Fact]
        public void EmailFromAPersonIsPreviewedFromItsTemplateAndSent()
        {
            OpenPerson("Elif Şahin");
            Tap("\"E-posta\"");
            WaitFor("[CommunicationView]");
            var screen = WaitFor("Meeting notice");
            // The channel picker already shows e-mail because the e-mail button opened the view.
            Assert.Contains("= \"E-mail\"", screen);
            Pick("Special message", "Meeting notice");
            Tap("Önizleme");
            // The preview fills the template with the person's name, so the whole sentence must
            // match.
            WaitFor("Dear Elif Şahin, the residents' meeting is on Friday at 19:00.");
            Do($"tap {Nth("\"Gönder\"", 2)}"); // the popup's
            WaitFor("E-mail sent to elif.sahin@mail.example.");
        }
        [Fact]
        public void InvitationToANewNumberCanSaveTheNumberAndIsSent()
        {
            OpenPerson("Selin Öztürk");
            Tap("Davetiye Gönder");
            // A number the person does not have makes Gönder ask whether to save it, and choosing
            // save-and-send is why the number then shows on the page.
            Type("Telefon numaranız", "5550000099");
            Tap("\"Gönder\"");
            Tap("Kaydet ve Gönder");
            var screen = WaitFor("Invitation sent to 5550000099.");
            Assert.Contains("\"5550000099\"", screen);
        }

        [Fact]
        public void StatementShowsTheYearsCollectionAndIsEmailedToThePerson()
        {
            // First records a collection of 120 into a cash box, so the statement opened
            // afterwards has a movement to show.
            OpenMenu("Tahsilatlar");
            Tap("Toolbar \"Yeni\"");
            Pick("Picker \"Seçiniz\"", "Main cash box");
            TapAfter("Kişi Seçiniz");
            TapRow("Elif Şahin");
            WaitFor("Tahsil Edilecek Tutar");
            // Find returns a position in the dump, and the amount field sits two positions after
            // its caption.
            Do($"type {Find("Tahsil Edilecek Tutar") + 2} 120");
            Tap("Kaydet");
            WaitFor("[CollectionListView]");
            OpenPerson("Elif Şahin");
            Tap("Hesap Ekstresi");
            Tap("\"Göster\"");
            // The year's statement carries the collection: it takes 120 off the opening balance.
            var statement = WaitFor("Closing balance");
            // Figure parses a signed amount with the Turkish culture, where a dot groups thousands
            // and a comma marks decimals, so "-1.234,50" becomes -1234.50.
            decimal Figure(string caption) => decimal.Parse(Regex.Match(statement, caption + @": (-?[\d.]+,\d\d) TL").Groups[1].Value, new System.Globalization.CultureInfo("tr-TR"));
            Assert.Equal(Figure("Opening balance") - 120, Figure("Closing balance"));
            Tap("Toolbar \"Gönder\"");
            // The send popup opens prefilled with the person's e-mail, and waiting for it ensures
            // a second Gönder exists for Nth.
            WaitFor("= \"elif.sahin@mail.example\"");
            Do($"tap {Nth("\"Gönder\"", 2)}"); // the popup's
            WaitFor("Hesap ekstresi elif.sahin@mail.example e-posta adresine gönderilmiştir.");
        }

        [Fact]
        public void RemovingTheConnectedUserLeavesThePersonNotConnected()
        {
            OpenPerson("Elif Şahin");
            WaitFor("\"Bağlı Kullanıcı\"");
            Do("tap 1"); // the remove icon beside the connected user
            Tap("Eminim");
            WaitFor("Kullanıcı bağlantısı kaldırılmıştır.");
            Tap("Tamam");
            Do("back");
            Type("Kişi veya bağımsız bölüm ara", "Elif");
            WaitFor("Elif Şahin");
            TapRow("Elif Şahin");
            // The person is reopened through a fresh search, so it is read again rather than from
            // the page that was left.
            Assert.Contains("Davetiye Gönder", WaitFor("Bağlı Olmayan Kullanıcı"));
        }

        [Fact]
        public void PendingRequestApprovedAsANewPersonJoinsThePersonsWithTheChosenUnit()
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Onay Bekleyen Kişiler");
            WaitFor("Can Yıldız");
            // Row gives the position of the request's row; the approve icon is two positions on
            // and the reject icon one.
            Do($"tap {Row("Can Yıldız") + 2}"); // the row's approve icon
            // Opens the choice of the person the request becomes.
            Tap("Tappable Grid");
            WaitFor("Yeni Kişi Oluştur");
            Assert.DoesNotContain("Ayşe Kaya", Screen); // only persons with no connected user
            Tap("Yeni Kişi Oluştur");
            Tap("Onayla");
            WaitFor("[AssociatedPerson]");
            Tap("Tappable Grid"); // the unit
            WaitFor("A Block 3");
            TapRow("A Block 3");
            // The role picker, whose options start with Daire Sakini, is set to Kat Maliki after
            // the unit row is chosen.
            Pick("of [Daire Sakini", "Kat Maliki");
            Tap("Onayla");
            // The approved request leaves the pending list, and the new person is then found in
            // the persons tab with the chosen unit.
            Assert.DoesNotContain("Can Yıldız", WaitFor("[PendingPersonsView]"));
            Do("back");
            Tap("\"Kişiler\"");
            Type("Kişi veya bağımsız bölüm ara", "Can");
            Assert.Contains("A Block 3", WaitFor("Can Yıldız"));
        }

        [Fact]
        public void RejectingAPendingRequestAfterConfirmationRemovesIt()
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Onay Bekleyen Kişiler");
            WaitFor("Burak Çelik");
            Do($"tap {Row("Burak Çelik") + 1}"); // the row's reject icon
            Tap("\"Evet\"");
            var screen = WaitFor("Kullanıcının bağlantı isteği reddedildi.");
            Assert.DoesNotContain("Burak Çelik", screen);
        }

        [Fact]
        public void StaffSearchOpensDetailWithCallAndEmail()
        {
            // The caption is quoted so only the exact menu item matches, not longer captions that
            // contain the word.
            OpenMenu("\"Personel\"");
            WaitFor("Hasan Koç");
            Type("Personel Ara", "Zeynep");
            WaitFor("Zeynep Arslan");
            Assert.DoesNotContain("Hasan Koç", Screen);
            TapRow("Zeynep Arslan");
            WaitFor("[PersonnelDetail]");
            // Do returns the command's output, where an [open] line reports the URI the app
            // launched; the element right after the phone caption is the call control.
            Assert.Contains("[open] tel:05550000102", Do($"tap {Find("Telefon") + 1}"));
        }

        /// <summary>
        /// Opens the site information menu, then the named item, quoted so only its exact caption
        /// matches.
        /// </summary>
        static void OpenSiteInformation(string item) => OpenMenu("\"Site Bilgileri\"", $"\"{item}\"");

        [Fact]
        public void SiteDetailsShowTheSitesRecord()
        {
            OpenSiteInformation("Site Detayları");
            var screen = WaitFor("1 Oak Street, Istanbul");
            // Each regex pairs a record field's caption with the value quoted right after it.
            Assert.Matches("\"Daire Sayısı\"\\s+\"6\"", screen);
            Assert.Matches("\"Vergi Dairesi\"\\s+\"Kadıköy\"", screen);
        }

        [Fact]
        public void PhoneBookSearchOpensAContactToEmail()
        {
            OpenSiteInformation("Telefon Rehberi");
            WaitFor("Oak Plumbing");
            // The search box is typed into by its position, as the first Entry in the dump.
            Do($"type {Find("Entry")} Elev");
            WaitFor("City Elevators");
            Assert.DoesNotContain("Oak Plumbing", Screen);
            TapRow("City Elevators");
            WaitFor("[ContactDetail]");
            // The element right after the e-mail caption launches a mailto: URI with the contact's
            // address.
            Assert.Contains("[open] mailto:service@cityelevators.example", Do($"tap {Find("E-posta Adresi") + 1}"));
        }

        [Fact]
        public void NewVehicleIsListedWithOwnerAndModelAndFoundByPlate()
        {
            NewVehicle("34 ABC 123");
            var screen = WaitFor("Araç kaydı başarıyla oluşturuldu.");
            // The row must show plate, owner, model and status in that order, with only whitespace
            // between them.
            Assert.Matches("\"34 ABC 123\"\\s+\"Ayşe Kaya\"\\s+\"Toyota Yaris\"\\s+\"Aktif\"", screen);
            Tap("Tamam");
            Type("Araç plaka ya da kişi ara", "34 XYZ");
            // A search on another plate shows the empty-list message, and the new plate is not in
            // it.
            Assert.DoesNotContain("34 ABC 123", WaitFor("Listelenecek kayıt bulunamadı."));
        }

        [Fact]
        public void VehicleIsDeactivatedThenDeleted()
        {
            NewVehicle("06 DEF 456");
            WaitFor("Araç kaydı başarıyla oluşturuldu.");
            Tap("Tamam");
            TapRow("06 DEF 456");
            WaitFor("Toyota");
            // Turning off the switch and updating sets the row's status to Pasif.
            Tap("Switch = on");
            Tap("Güncelle");
            Assert.Contains("\"Pasif\"", WaitFor("Araç başarıyla güncellendi."));
            Tap("Tamam");
            TapRow("06 DEF 456");
            WaitFor("Toyota");
            Tap("\"Sil\"");
            Do($"tap {Nth("\"Sil\"", 2)}"); // the confirmation's
            // Deleting returns to the list with a dialog, and once it is closed a search on the
            // plate finds nothing.
            WaitFor("[VehiclesPage]");
            Tap("Tamam");
            Type("Araç plaka ya da kişi ara", "06 DEF");
            WaitFor("Listelenecek kayıt bulunamadı.");
        }

        /// <summary>Registers the plate for Ayşe Kaya: a Toyota Yaris car of 2020 on petrol.</summary>
        static void NewVehicle(string plate)
        {
            OpenSiteInformation("Araç Listesi");
            WaitFor("[VehiclesPage]");
            Tap("Toolbar \"Yeni\"");
            // Waiting for the fuel option means the form has loaded before the plate entry is
            // located.
            WaitFor("Petrol");
            Do($"type {Find("Entry")} {plate}");
            Do($"tap {Find("Entry") + 1}"); // owner
            WaitFor("Ayşe Kaya");
            TapRow("Ayşe Kaya");
            WaitFor("[NewVehiclePage]");
            // A picker is matched by the start of its option list, for example "of [2026" for the
            // year picker whose first option is 2026, and is set to one of those options.
            Pick("of [Car", "Car");
            Pick("of [2026", "2020");
            Do($"tap {Find("of [2026") + 1}"); // brand
            WaitFor("Toyota");
            TapRow("Toyota");
            // Each chooser returns to the form, and waiting for the form's marker keeps the next
            // Find from reading the chooser's dump.
            WaitFor("[NewVehiclePage]");
            // The model control is the element right after the chosen brand, so the brand must be
            // set first.
            Do($"tap {Find("Tappable \"Toyota\"") + 1}"); // model
            WaitFor("Yaris");
            TapRow("Yaris");
            WaitFor("[NewVehiclePage]");
            Pick("of [Petrol", "Petrol");
            Tap("Kaydet");
        }
    }
}
