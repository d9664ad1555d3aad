/*
 * Drives the site-management screens for meters, audits, facility reservations, pool values,
 * parcels and visitors through the AppSession helpers. Each test opens its screen by menu
 * captions, works it by tapping, typing and picking controls found by text in the screen dump, and
 * checks the messages and rows that result. Saved records are read back by reopening them from
 * their lists, and a save's success dialog is closed with Tamam before the list underneath is
 * used. The reservation test also reads the back end directly to check the message stored when a
 * reservation is approved.
 */
using Xunit;
using static ZalleVia.Tests.AppSession;

namespace ZalleVia.Tests
{
    /// <summary>The site jobs: meter readings, audits, facilities and reservations, pool values, parcels and visitors.</summary>
    public class SiteJobTests
    {
        [Fact]
        public void MeterReadingsAreListedAndFoundBySearch()
        {
            OpenMenu("Sayaç Değerleri");
            WaitFor("A Block 2");
            // A search by meter number finds its unit's reading, and a search that matches nothing
            // shows the empty-list message.
            Type("Sayaç Değeri Ara", "WM-2041");
            Assert.Contains("Deniz Aydın", WaitFor("A Block 2"));
            Type("Sayaç Değeri Ara", "nothing-like-this");
            WaitFor("Listelenecek kayıt bulunamadı.");
        }

        [Fact]
        public void AMeterReadingIsRecordedForAUnitsMeterAndCanBeDeleted()
        {
            OpenMenu("Sayaç Değerleri");
            Tap("Yeni");
            TapAfter("\"Daire\"");
            TapRow("A Block 1");
            // After a unit is chosen, the meter picker offers that unit's meters.
            Assert.Contains("of [Water meter | Heat meter]", WaitFor("Heat meter"));
            // A unit with no meters leaves none picked: the save asks for one.
            TapAfter("\"Daire\"");
            TapRow("B Block 1");
            Type("Number", "12");
            // Tap returns the dump, so the validation message is read straight from the tap's
            // result.
            Assert.Contains("\"Sayaç seçiniz.\"", Tap("Kaydet"));
            TapAfter("\"Daire\"");
            TapRow("A Block 1");
            WaitFor("Heat meter");
            // The value is typed with a dot, and the edit page shows it back in Turkish format as
            // 123,5.
            Type("Number", "123.5");
            Tap("Kaydet");
            WaitFor("Sayaç değeri başarıyla oluşturuldu.");
            Tap("Tamam");
            TapRow("A Block 1");
            Assert.Contains("Number \"0.00\" = 123,5", WaitFor("Sayaç Değeri Düzenleme"));
            Tap("Sil");
            // TapLast hits the confirmation's Sil, the later of the two on screen.
            TapLast("Sil");
            WaitFor("Sayaç değeri başarıyla silindi.");
            Assert.DoesNotContain("A Block 1", Screen);
        }

        [Fact]
        public void AuditRecordsAreListedAndOpenForEditing()
        {
            OpenMenu("Denetim Kaydı");
            TapRow("Quarterly fire drill");
            // The edit page shows the record's form and its auditor as tappables.
            var edit = WaitFor("Denetime Başla");
            Assert.Contains("Tappable \"Fire exits\"", edit);
            Assert.Contains("Tappable \"Zeynep Arslan\"", edit);
        }

        [Fact]
        public void AnAuditFormIsFoundByItsQrCode()
        {
            OpenMenu("Denetim Kaydı");
            Tap("Yeni");
            Tap("Tappable Frame");
            // The qr command hands the scanner a code, and the form bearing that code opens in the
            // new audit page.
            Do("qr a7d3c1e0-52b4-4f0a-9c6e-3d2f1a0b9c82");
            Assert.Contains("Tappable \"Fire exits\"", WaitFor("[CreateAuditRecordPage]"));
        }

        [Fact]
        public void AnAuditIsFilledInAndItsResultRecorded()
        {
            OpenMenu("Denetim Kaydı");
            Tap("Yeni");
            TapAfter("\"Denetim Formu\"");
            TapRow("Pool safety");
            Type("Entry \"\"", "Weekly pool check");
            TapAfter("\"Denetleyen Kişi\"");
            TapRow("Hasan Koç");
            Tap("Denetim Kaydı Oluştur");
            WaitFor("Are the life rings in place?");
            // Answering No to the question, with a note, and then completing leads to the result
            // picker.
            Tap("\"No\"");
            Type("Editor", "One ring missing");
            Tap("Tamamla");
            Pick("of [Suitable", "Not suitable");
            Tap("Kaydet");
            Assert.Contains("Not suitable", WaitFor("Denetim başarıyla kaydedildi."));
            Assert.Contains("\"Weekly pool check\"", Screen); // the subject, not the form's name
            Tap("Tamam");
            WaitFor("Weekly pool check");
            // The list shows the result in Turkish, while the saved dialog used the picker's
            // English option.
            Assert.Contains("Uygun Değil", Screen);
        }

        [Fact]
        public void AFacilityOpensWithItsInformation()
        {
            OpenMenu("Tesis Rezervasyon", "Tesisler");
            TapRow("Tennis court");
            var info = WaitFor("[FacilityInfoView]");
            Assert.Contains("Book up to two hours a day.", info);
        }

        [Fact]
        public void AnApprovedReservationLeavesThePendingTab()
        {
            OpenMenu("Tesis Rezervasyon", "Rezervasyonlar");
            WaitFor("Tennis court");
            // The row's second icon approves; approving offers to message the resident.
            var row = Find("Tappable SvgView");
            Do($"tap {row + 1}");
            WaitFor("Gönder");
            Type("Editor", "See you on court 2");
            Tap("Gönder");
            WaitFor("E-posta gönderiminiz başarıyla kaydedilmiştir.");
            Tap("Tamam");
            // The approved reservation leaves the pending tab and is listed under Onaylananlar as
            // Approved.
            Assert.DoesNotContain("Tennis court", Screen);
            Tap("Onaylananlar");
            Assert.Contains("Approved", WaitFor("Tennis court"));
            // Reads the back end directly: the site's stored reservation notifications must
            // include the message typed before sending.
            var sent = AppSession.Backend.Site(AppSession.Backend.FindUser("manager@velledor.example"), 1001).Arr("reservation/notification");
            // The null-conditional indexing lets entries without Text compare unequal instead of
            // throwing.
            Assert.Contains(sent, n => n?["Text"]?.ToString() == "See you on court 2");
        }

        [Fact]
        public void AReservationIsSteppedToAndRejectedAndTheNextApprovedFromTheDetail()
        {
            OpenMenu("Tesis Rezervasyon", "Rezervasyonlar");
            TapRow("Outdoor pool");
            WaitFor("Birthday party");
            // Sonraki and Önceki step through the pending reservations within the detail.
            Tap("Sonraki");
            WaitFor("Residents' meeting");
            Tap("Önceki");
            WaitFor("Birthday party");
            // The detail's count badge, beside "Önceki", follows the pending count as one is rejected.
            int Pending() => int.Parse(System.Text.RegularExpressions.Regex.Match(Screen, "\"Önceki\".*\n\\s*\"(\\d+)\"").Groups[1].Value);
            // Pending reads the number on the line after Önceki, for example "Önceki" followed by
            // "3" gives 3, and it is captured before the rejection.
            var pending = Pending();
            Tap("Reddet");
            Tap("Eminim");
            // Rejecting offers to message the resident, then moves on to the next pending one.
            WaitFor("Gönder");
            Tap("Gönder");
            WaitFor("E-posta gönderiminiz başarıyla kaydedilmiştir.");
            WaitFor("Residents' meeting");
            Assert.Equal(pending - 1, Pending());
            // Approving it here puts it in the approved tab; the rejected one is in neither.
            TapLast("Tamam");
            Tap("Onayla");
            WaitFor("Gönder");
            Tap("Gönder");
            WaitFor("E-posta gönderiminiz başarıyla kaydedilmiştir.");
            TapLast("Tamam");
            Do("back");
            Tap("Onaylananlar");
            // The wait is for a facility expected in the approved tab, and the rejected
            // reservation's facility must not be there.
            Assert.DoesNotContain("Outdoor pool", WaitFor("Meeting room"));
        }

        [Fact]
        public void PoolValuesAreRecordedAndListed()
        {
            OpenMenu("Tesis Rezervasyon", "Havuz Değerleri");
            Tap("Yeni");
            WaitFor("Chlorine");
            // Each value field sits two positions after its measure's caption, so pH and chlorine
            // are typed by Find offsets.
            Do($"type {Find("Tappable \"pH\"") + 2} 7.2");
            Do($"type {Find("Tappable \"Chlorine\"") + 2} 1.5");
            Tap("Kaydet");
            WaitFor("Havuz değerleri oluşturuldu.");
            Tap("Tamam");
            TapRow("Ölçüm Tarihi");
            // The record opened from the list shows pH in Turkish format, 7,2.
            Assert.Contains("= 7,2", WaitFor("Sil"));
        }

        [Fact]
        public void AnIncomingParcelIsLoggedForAResident()
        {
            OpenMenu("Gönderi Takibi", "Gelen Gönderiler");
            Tap("Yeni");
            WaitFor("Gelen Gönderi Oluştur");
            // The pickers are set by option text: the carrier, then the recipient's unit after the
            // recipient is chosen, then the status.
            Pick("of [Yurtiçi", "Aras Kargo");
            TapAfter("\"Alıcı\"");
            TapRow("Ayşe Kaya");
            Pick("of [A Block 1", "A Block 1");
            Pick("of [Waiting", "Waiting");
            Tap("Kaydet");
            WaitFor("Gönderi oluşturuldu.");
            Tap("Tamam");
            TapRow("Ayşe Kaya");
            Assert.Contains("Tappable \"Ayşe Kaya\"", WaitFor("Sil"));
        }

        [Fact]
        public void IncomingParcelsAreFilteredByStatus()
        {
            OpenMenu("Gönderi Takibi", "Gelen Gönderiler");
            Tap("Filtre");
            Pick("of [Waiting", "Delivered");
            Tap("Uygula");
            WaitFor("[IncomingShipmentsPage]");
            // With the filter on delivered, no parcels remain and the empty-list message shows.
            Assert.Contains("Listelenecek kayıt bulunamadı.", WaitFor("Listelenecek"));
        }

        [Fact]
        public void AnOutgoingParcelIsLoggedFromAResidentAndEdited()
        {
            OpenMenu("Gönderi Takibi", "Giden Gönderiler");
            Tap("Yeni");
            WaitFor("Giden Gönderi Oluştur");
            Pick("of [Parcel", "Parcel");
            Pick("of [Yurtiçi", "PTT Kargo");
            TapAfter("\"Gönderen\"");
            TapRow("Elif Şahin");
            Pick("of [B Block 1", "B Block 1");
            // After gives the position following a caption, and the field sits one further on, so
            // recipient, phone and address are typed by position.
            Do($"type {After("\"Alıcı\"") + 1} Can Yıldız");
            Do($"type {After("\"Telefon\"") + 1} 5551112233");
            Do($"type {After("\"Adres\"") + 1} Ankara");
            Pick("of [Waiting", "Waiting");
            Tap("Kaydet");
            WaitFor("Gönderi oluşturuldu.");
            Assert.Contains("Elif Şahin", Screen);
            Tap("Tamam");
            TapRow("Elif Şahin");
            Pick("of [Waiting", "Handed over");
            Tap("Kaydet");
            // A status of Handed over shows as Gönderildi after the update.
            Assert.Contains("Gönderildi", WaitFor("Gönderi başarıyla güncellendi."));
        }

        [Fact]
        public void VisitorRecordsAreFoundBySearch()
        {
            OpenMenu("Ziyaretçi Takibi");
            WaitFor("Murat Ekinci");
            Type("Ziyaretçi Kaydı Ara", "Ekinci");
            Assert.Contains("B Block 3", WaitFor("Murat Ekinci"));
            Type("Ziyaretçi Kaydı Ara", "nobody-by-this-name");
            WaitFor("Listelenecek kayıt bulunamadı.");
        }

        [Fact]
        public void AVisitorIsRegisteredSentAQrEntryCodeAndKeepsItsDetailsWhenUpdated()
        {
            OpenMenu("Ziyaretçi Takibi");
            Tap("Yeni");
            WaitFor("Yeni Ziyaretçi Kaydı");
            Do($"type {After("\"Ziyaretçi Adı\"") + 1} Can Yıldız");
            Do($"type {After("\"Telefon\"") + 1} 5551112233");
            Do($"type {After("\"Ehliyet No\"") + 1} B-778899");
            TapAfter("\"İlgili Kişi\"");
            TapRow("Ayşe Kaya");
            Pick("of [A Block 1", "A Block 1");
            // The duration picker, whose options start with Süresiz, is set to 30 Dakika.
            Pick("of [Süresiz", "30 Dakika");
            TapAfter("\"Araç Marka\"");
            TapRow("Toyota");
            TapAfter("\"Araç Model\"");
            TapRow("Yaris");
            // The entry time is set through the Time picker and checked again after the update.
            Do($"pick {Find("Time =")} 18:26");
            Tap("Kaydet");
            WaitFor("Ziyaretçi kaydı başarıyla oluşturuldu.");
            Tap("Tamam");
            TapRow("Can Yıldız");
            // Sending the QR code asks for confirmation before the sent message shows.
            Tap("QR Gönder");
            Tap("Evet");
            WaitFor("QR kod gönderildi.");
            // Updated and opened again, the visitor keeps the entry time and what was chosen.
            Tap("Tamam");
            Tap("Güncelle");
            WaitFor("Ziyaretçi kaydı başarıyla güncellendi.");
            Tap("Tamam");
            TapRow("Can Yıldız");
            var detail = WaitFor("Güncelle");
            // Each check reads the reopened detail: the time, the licence number, the duration and
            // the chosen model.
            Assert.Contains("Time = 18:26", detail);
            Assert.Contains("= \"B-778899\"", detail);
            Assert.Contains("= \"30 Dakika\"", detail);
            Assert.Contains("Tappable \"Yaris\"", detail);
        }
    }
}
