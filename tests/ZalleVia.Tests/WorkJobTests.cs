/*
 * Tests the ticket, task, fault, maintenance and device workflows by driving the app through the
 * statically imported AppSession helpers and asserting on the screen text that WaitFor returns or
 * that Screen holds. The static helpers chain into longer flows: NewFault registers its own device
 * with NewDevice, then fills the form through FillFault. Tests call CompleteMaintenance once the
 * maintenance instructions page is showing. Each helper leaves the app on a known page, so the
 * next step depends on where the previous one stopped.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static ZalleVia.Tests.AppSession;

namespace ZalleVia.Tests
{
    /// <summary>The work jobs: tickets, tasks, maintenance, faults and devices.</summary>
    public class WorkJobTests
    {
        /// <summary>Opens a ticket through the app, from a fresh start unless open is false, and
        /// returns the ticket list on the tab that holds it.</summary>
        static string NewTicket(string subject, string status = "Pending", string personnel = null, bool open = true)
        {
            // With open false the menu is skipped, so the caller must already be on the ticket
            // list, where a previous NewTicket call leaves it.
            if (open) OpenMenu("İş Takibi");
            Tap("Yeni İş Kaydı");
            Type("Entry \"\"", subject);
            TapAfter("\"Kişi\"");
            TapRow("Ayşe Kaya");
            Pick("of [Request", "Request");
            Pick("of [Pending", status);
            if (personnel != null)
            {
                TapAfter("\"Personel\"");
                TapRow(personnel);
                // Waiting for the chosen personnel to show on the form keeps the description from
                // being typed before the selection lands.
                WaitFor($"Tappable \"{personnel}\"");
            }
            Type("Editor", "The entrance door does not close");
            Tap("Kaydet");
            WaitFor("[TicketListLayout]");
            // Completed and Rejected tickets are looked for on the "Tamamlanmış" tab and every
            // other status on "Güncel", so "Checking" goes to "Güncel" and "Rejected" to
            // "Tamamlanmış".
            Tap(status is "Completed" or "Rejected" ? "Tamamlanmış" : "Güncel");
            // The returned screen text lets callers assert on the list contents.
            return WaitFor(subject);
        }

        [Fact]
        public void TheFilterAndTheUnassignedTileFindTheirTickets()
        {
            NewTicket("Broken gate", personnel: "Hasan Koç");
            // These calls continue from the list the first call left open.
            NewTicket("Graffiti", "Rejected", open: false);
            NewTicket("Flickering lamp", "Checking", open: false);
            Tap("Toolbar");
            // Only "Flickering lamp" has the status Checking, so the pending "Broken gate" must
            // drop out.
            Pick("of [Pending", "Checking");
            Tap("Uygula");
            Assert.DoesNotContain("Broken gate", WaitFor("Flickering lamp"));
            Tap("Toolbar");
            // Resetting clears the status filter first, since Checking combined with the personnel
            // filter would hide "Broken gate".
            Tap("Sıfırla");
            Tap("Toolbar");
            TapAfter("\"Personel\"");
            TapRow("Hasan Koç");
            WaitFor("Tappable \"Hasan Koç\"");
            Tap("Uygula");
            Assert.DoesNotContain("Flickering lamp", WaitFor("Broken gate"));
            Do("back");
            Tap("Tappable \"Özet\"");
            var tile = WaitFor("Atanmamış İş Takipleri").Split('\n');
            // The count is read from the line after the tile label, so tile text "Atanmamış İş
            // Takipleri\n \"2\"" gives "\"2\"", quotes included.
            var count = tile[Array.FindIndex(tile, l => l.Contains("Atanmamış İş Takipleri")) + 1].Trim();
            Tap("Atanmamış İş Takipleri");
            var unassigned = WaitFor("Flickering lamp");
            // "Broken gate" has personnel assigned and "Graffiti" is rejected, so neither may
            // appear in the unassigned list.
            Assert.DoesNotContain("Broken gate", unassigned);
            Assert.DoesNotContain("Graffiti", unassigned);
            // Counts the list rows marked "#n Row" and wraps the count in quotes to match the tile
            // value, e.g. two rows give "\"2\"".
            Assert.Equal($"\"{Regex.Matches(unassigned, @"#\d+ Row").Count}\"", count);
        }

        [Fact]
        public void CompletingAnOpenTicketMovesItToTheCompletedGroup()
        {
            Assert.Contains("[TicketListLayout]", NewTicket("Leaking pipe"));
            TapRow("Leaking pipe");
            WaitFor("[TicketDetail]");
            // Two new notes: the first is opened and closed unsaved before the second is added, then edited.
            Tap("Not Ekle");
            Type("Editor", "Washer worn");
            TapLast("Not Ekle");
            // Tapping the saved note reopens it, and going back closes it without saving.
            TapRow("Washer worn");
            Do("back");
            Tap("\"Notlar\"");
            Type("Editor", "Valve loose");
            TapLast("Not Ekle");
            // Editing the first note must replace its text rather than add a third note, which the
            // next two assertions check.
            TapRow("Washer worn");
            Type("Editor", "Washer replaced");
            TapLast("Not Ekle");
            Assert.Contains("Valve loose", WaitFor("Washer replaced"));
            Assert.DoesNotContain("Washer worn", Screen);
            Pick("of [Technical", "Technical");
            Pick("of [Electrical", "Plumbing");
            Pick("of [Leak", "Leak");
            // Setting the status to Completed makes the update move the ticket to the
            // "Tamamlanmış" tab.
            Pick("of [Pending", "Completed");
            Tap("Güncelle");
            WaitFor("[TicketListLayout]");
            Tap("Tamamlanmış");
            TapRow("Leaking pipe");
            var detail = WaitFor("[CompletedTicketDetail]");
            // The detail page must keep the picked category values and the request type given at
            // creation.
            Assert.Contains("\"Technical\"", detail);
            Assert.Contains("\"Leak\"", detail);
            Assert.Contains("\"Request\"", detail);
        }

        [Fact]
        public void AMessageToTheRequesterStaysInTheTicketsChat()
        {
            NewTicket("Noisy lift");
            TapRow("Noisy lift");
            WaitFor("[TicketDetail]");
            Tap("Mesaj Gönder");
            Type("Mesaj yaz", "We will check it today");
            Tap("Gönder");
            // Leaving and reopening the chat shows whether the sent message was stored.
            Do("back");
            Tap("Mesaj Gönder");
            Assert.Contains("[TicketSendMessage]", WaitFor("We will check it today"));
        }

        [Fact]
        public void ANoteOnACompletedTicketIsKept()
        {
            // A Completed status places the ticket on the "Tamamlanmış" tab, so its row opens the
            // completed detail page.
            NewTicket("Dark stairwell", "Completed");
            TapRow("Dark stairwell");
            WaitFor("[CompletedTicketDetail]");
            Tap("Not Ekle");
            Type("Editor", "Bulbs replaced");
            TapLast("Not Ekle");
            // A new note opened and closed unsaved leaves the next note a new one.
            TapRow("Bulbs replaced");
            Do("back");
            Tap("\"Notlar\"");
            Type("Editor", "Switch fixed");
            TapLast("Not Ekle");
            Tap("Kaydet");
            WaitFor("Not başarıyla kaydedilmiştir");
            WaitFor("[TicketListLayout]");
            // Reopening the ticket confirms that both notes were saved.
            TapRow("Dark stairwell");
            WaitFor("[CompletedTicketDetail]");
            Assert.Contains("[CompletedTicketDetail]", WaitFor("Bulbs replaced"));
            Assert.Contains("Switch fixed", Screen);
        }

        [Fact]
        public void ANewTaskShowsInMyTaskList()
        {
            OpenMenu("Yapılacak İşler");
            Tap("Yeni İş Kaydı");
            Type("Entry \"\"", "Check the roof");
            Pick("Time =", "08:00");
            // After locates the time picker that follows the "Bitiş Tarihi" label, so the end time
            // is set apart from the start time picked above.
            Do($"pick {After("Bitiş Tarihi", "Time =")} 23:00");
            // Each tap hits a switch shown as on, so two taps turn two switches off, which the
            // final assertion checks.
            Tap("Switch = on");
            Tap("Switch = on");
            // A task that has not been saved offers no delete button.
            Assert.DoesNotContain("\"Sil\"", Screen);
            Tap("Kaydet");
            WaitFor("[TaskListPage]");
            TapRow("Check the roof");
            Assert.DoesNotContain("Switch = on", WaitFor("Time = 23:00"));
        }

        /// <summary>Registers a device through the app, paired with a QR code when one is given, and returns the device list.</summary>
        static string NewDevice(string serial, string name, string qr = null)
        {
            OpenMenu("Bakım Onarım", "Cihaz Listesi");
            Tap("Yeni");
            Type("Entry \"\"", serial);
            Pick("of [Elevators", "Elevators");
            // The name entry is located after its label, because the serial entry above has
            // already been filled.
            Do($"type {After("\"Cihaz Adı\"", "Entry")} {name}");
            Pick("of [Working", "Working");
            TapAfter("\"Sorumlu Kişi\"");
            TapRow("Hasan Koç");
            // Pairing is optional; without a code the device is saved unpaired.
            if (qr != null)
            {
                Tap("Cihaz Eşleştir");
                Tap("QR Kod");
                Do($"qr {qr}");
            }
            Tap("Kaydet");
            WaitFor("Cihaz başarıyla eklendi");
            // The confirmation dialog must be dismissed before the list shows.
            Tap("Tamam");
            return WaitFor($"\"{name}\"");
        }

        /// <summary>Reports a fault on a device chosen from the lists, answering "Hayır" to the maintenance offer.</summary>
        static string NewFault(string device, string subject)
        {
            // Each fault gets its own device with serial "SN-" plus the name, so "Pump D" becomes
            // "SN-Pump D", the value that is checked later.
            NewDevice("SN-" + device, device);
            Do("back");
            OpenMenu("Bakım Onarım", "Arıza Kayıtları");
            Tap("Yeni");
            Pick("of [Elevators", "Elevators");
            // The device picker is found by text ending in the device name.
            Pick($"{device}]", device);
            Tap("Devam");
            FillFault(subject);
            // Declining the maintenance offer ends the flow at the success message, whereas "Bakım
            // Yap" would continue into maintenance.
            Tap("Hayır");
            return WaitFor("Arıza kaydı başarıyla oluşturuldu");
        }

        /// <summary>Fills in and saves the fault form of the chosen device, up to the offer to maintain it.</summary>
        static void FillFault(string subject)
        {
            WaitFor("[CreateFaultPage]");
            Type("Entry \"\"", subject);
            // High priority is listed as "Yüksek Öncelikli", as the first fault test asserts.
            Pick("of [Low", "High");
            Pick("of [Open", "Open");
            Type("Editor", "Worn bearing");
            Tap("Kaydet");
            // Stopping at the offer lets each caller decide whether to accept it.
            WaitFor("bakım yapmak ister misiniz");
        }

        /// <summary>
        /// Carries out the maintenance whose instructions are shown: approves them and the materials,
        /// checks the form shows the device's serial number, ticks the required check, adds a photo and completes it.
        /// </summary>
        static void CompleteMaintenance(string serial)
        {
            TapRow("Bakım Talimatı");
            Tap("Okudum, Anladım");
            TapRow("Malzeme Listesi");
            Tap("Okudum, Anladım");
            Tap("Devam Et");
            // The form must show the serial of the device being maintained before the check item
            // is ticked.
            Assert.Contains($"\"{serial}\"", WaitFor("Doors close fully"));
            TapRow("Doors close fully");
            TapLast("Fotoğraf Çek");
            var photo = System.IO.Path.GetTempFileName();
            // Writes the bytes of the embedded string to a temp file whose path is handed over as
            // the taken photo.
            System.IO.File.WriteAllBytes(photo, System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg=="));
            Do($"photo {photo}");
            Tap("Bakımı Tamamla");
            WaitFor("Bakım işlemi tamamlandı");
            WaitFor("[MaintenancesPage]");
        }

        [Fact]
        public void AFaultRecordCanBeEditedCompletedAndDeleted()
        {
            NewFault("Pump D", "Pump leaks");
            Assert.Matches("\"Pump leaks\"\\s+\"Yüksek Öncelikli\"", WaitFor("Pump leaks"));
            TapRow("Pump leaks");
            Assert.Contains("\"SN-Pump D\"", WaitFor("[CreateFaultPage]"));
            // The entry is located by its current value, so the subject is replaced rather than
            // added to an empty field.
            Type("Entry \"\" = \"Pump leaks", "Pump leaks at the seal");
            Pick("of [Open", "Completed");
            Tap("Kaydet");
            WaitFor("Arıza kaydı başarıyla güncellendi");
            TapLast("Tamam");
            Tap("Tamamlanmış");
            WaitFor("Pump leaks at the seal");
            Tap("Güncel");
            // Once completed, the fault must no longer appear on the current tab.
            Assert.DoesNotContain("Pump leaks", Screen);
            Tap("Tamamlanmış");
            TapRow("Pump leaks at the seal");
            WaitFor("[CreateFaultPage]");
            Tap("Sil");
            Tap("Eminim");
            WaitFor("Arıza kaydı başarıyla silindi");
            TapLast("Tamam");
            Tap("Tamamlanmış");
            // The deleted fault must be gone from the completed tab as well.
            Assert.DoesNotContain("Pump leaks", Screen);
        }

        [Fact]
        public void AScheduledOrderAssignedToMeIsCarriedOutAndMovesToCompleted()
        {
            OpenMenu("Bakım Onarım", "Bakım Emirleri");
            WaitFor("Generator G");
            Tap("Filtre");
            // This filter keeps only orders assigned to the signed-in user, which must drop
            // "Generator G".
            Tap("Sadece Bana Atananlar");
            TapLast("Filtrele");
            Assert.DoesNotContain("Generator G", WaitFor("Lift A"));
            TapRow("Lift A");
            WaitFor("[MaintenanceCreatePage]");
            CompleteMaintenance("OT-5521");
            Tap("Tamamlanmış");
            // The completed order shows who carried it out.
            Assert.Contains("\"Deniz Aydın\"", WaitFor("Lift A"));
            Tap("Güncel");
            Assert.DoesNotContain("Lift A", Screen);
        }

        [Fact]
        public void AMaintenanceOnADeviceFoundByQrIsListedAsCompletedAndAppliedToItsFault()
        {
            Assert.Contains("[DeviceListPage]", NewDevice("SN-Lift M", "Lift M", "LIFT-M-QR"));
            Do("back");
            OpenMenu("Bakım Onarım", "Arıza Kayıtları");
            Tap("Yeni");
            Tap("QR Kod Tara");
            // Scanning the code given at registration selects the device directly, skipping the
            // category and device pickers that NewFault uses.
            Do("qr LIFT-M-QR");
            FillFault("Lift shakes");
            Tap("Bakım Yap");
            WaitFor("Elevator monthly check");
            // The maintenance type must be chosen before the instructions appear.
            Pick("of [Elevator monthly", "Elevator monthly check");
            CompleteMaintenance("SN-Lift M");
            Tap("Tamamlanmış");
            TapRow("Lift M");
            Assert.Contains("\"Elevator monthly check\"", WaitFor("[MaintenanceDetailPage]"));
            OpenMenu("Bakım Onarım", "Arıza Kayıtları");
            TapRow("Lift shakes");
            // The fault's form now shows the same person as the completed maintenance, showing
            // that the maintenance was applied to it.
            Assert.Contains("[CreateFaultPage]", WaitFor("\"Deniz Aydın\""));
        }

        [Fact]
        public void ADevicePairedWithAnNfcTagIsFoundByThatTagForMaintenance()
        {
            NewDevice("SN-Boiler N", "Boiler N");
            TapRow("Boiler N");
            WaitFor("[NewDevicePage]");
            Tap("Cihaz Eşleştir");
            Tap("NFC");
            // Pairing writes this tag to the device, and saving stores it.
            Do("nfc 04A1B2C3D4");
            WaitFor("Eşleşme Başarılı");
            TapLast("Tappable Grid");
            Tap("Kaydet");
            WaitFor("Cihaz başarıyla güncellendi");
            Tap("Tamam");
            Do("back");
            OpenMenu("Bakım Onarım", "Bakım Emirleri");
            WaitFor("[MaintenancesPage]");
            Tap("Yeni");
            Tap("NFC Okut");
            // Reading the same tag must open an independent maintenance form for the paired
            // device, identified by its serial.
            Do("nfc 04A1B2C3D4");
            Assert.Contains("\"SN-Boiler N\"", WaitFor("[IndependentMaintenanceCreatePage]"));
        }
    }
}
