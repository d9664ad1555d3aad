using System.Text.RegularExpressions;
using Xunit;
using static ZalleVia.Tests.AppSession;

namespace ZalleVia.Tests
{
    /// <summary>The work jobs: tickets, tasks, maintenance, faults and devices.</summary>
    public class WorkJobTests
    {
        static string Pick(string options, string item) => Do($"pick {Find(options)} {item}");

        /// <summary>Taps the first element listed after the line holding the text (a field under its caption).</summary>
        static string TapAfter(string text)
        {
            var rest = Screen.Substring(Screen.IndexOf(text, System.StringComparison.Ordinal));
            var number = Regex.Match(rest, @"^\s*#(\d+) ", RegexOptions.Multiline).Groups[1].Value;
            return Do($"tap {number}");
        }

        /// <summary>Taps the row that shows the text (the last element listed up to its line).</summary>
        static string TapRow(string text)
        {
            var upTo = Screen.Substring(0, Screen.IndexOf(text, System.StringComparison.Ordinal));
            var rows = Regex.Matches(upTo, @"^\s*#(\d+) ", RegexOptions.Multiline);
            return Do($"tap {rows[rows.Count - 1].Groups[1].Value}");
        }

        /// <summary>The number of the first element after the line holding the text whose line holds what.</summary>
        static int After(string text, string what)
        {
            var rest = Screen.Substring(Screen.IndexOf(text, System.StringComparison.Ordinal));
            return int.Parse(Regex.Match(rest, @"^\s*#(\d+) .*" + Regex.Escape(what), RegexOptions.Multiline).Groups[1].Value);
        }

        static void OpenMenu(string item)
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("Menü");
            Tap(item);
        }

        /// <summary>Taps the last element whose line holds the text (a popup's button over the page's).</summary>
        static string TapLast(string text)
        {
            var rows = Regex.Matches(Screen, @"^\s*#(\d+) .*" + Regex.Escape(text), RegexOptions.Multiline);
            return Do($"tap {rows[rows.Count - 1].Groups[1].Value}");
        }

        /// <summary>Opens a ticket through the app (job 47) and returns the ticket list.</summary>
        static string NewTicket(string subject, string status = "Pending")
        {
            OpenMenu("İş Takibi");
            Tap("Yeni İş Kaydı");
            Type("Entry \"\"", subject);
            TapAfter("\"Kişi\"");
            TapRow("Ayşe Kaya");
            Pick("of [Request", "Request");
            Pick("of [Pending", status);
            Type("Editor", "The entrance door does not close");
            Tap("Kaydet");
            return WaitFor(subject);
        }

        [Fact]
        public void ANewTicketShowsInTheCurrentTicketList()
        {
            Assert.Contains("[TicketListLayout]", NewTicket("Broken door"));
        }

        [Fact]
        public void CompletingAnOpenTicketMovesItToTheCompletedGroup()
        {
            NewTicket("Leaking pipe");
            TapRow("Leaking pipe");
            WaitFor("[TicketDetail]");
            Pick("of [Technical", "Technical");
            Pick("of [Pending", "Completed");
            Tap("Güncelle");
            WaitFor("[TicketListLayout]");
            TapRow("Leaking pipe");
            var detail = WaitFor("[CompletedTicketDetail]");
            Assert.Contains("\"Technical\"", detail);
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
            Do("back");
            Tap("Mesaj Gönder");
            Assert.Contains("[TicketSendMessage]", WaitFor("We will check it today"));
        }

        [Fact]
        public void ANoteOnACompletedTicketIsKept()
        {
            NewTicket("Dark stairwell", "Completed");
            TapRow("Dark stairwell");
            WaitFor("[CompletedTicketDetail]");
            Tap("Not Ekle");
            Type("Editor", "Bulbs replaced");
            TapLast("Not Ekle");
            Tap("Kaydet");
            WaitFor("Not başarıyla kaydedilmiştir");
            WaitFor("[TicketListLayout]");
            TapRow("Dark stairwell");
            WaitFor("[CompletedTicketDetail]");
            Assert.Contains("[CompletedTicketDetail]", WaitFor("Bulbs replaced"));
        }

        [Fact]
        public void ANewTaskShowsInMyTaskList()
        {
            OpenMenu("Yapılacak İşler");
            Tap("Yeni İş Kaydı");
            Type("Entry \"\"", "Check the roof");
            Do($"pick {Find("Time =")} 08:00");
            Do($"pick {After("Bitiş Tarihi", "Time =")} 23:00");
            Tap("E-posta Ekle");
            TapLast("Ekle");
            Tap("Telefon Ekle");
            TapLast("Ekle");
            Tap("Kaydet");
            Assert.Contains("Check the roof", WaitFor("[TaskListPage]"));
        }

        [Fact]
        public void ANewDeviceShowsInTheDeviceList() => Assert.Contains("[DeviceListPage]", NewDevice("SN-100", "Lift A"));

        /// <summary>Registers a device through the app (job 61) and returns the device list.</summary>
        static string NewDevice(string serial, string name)
        {
            OpenMenu("Bakım Onarım");
            TapRow("Cihaz Listesi");
            Tap("Yeni");
            Type("Entry \"\"", serial);
            Pick("of [Elevators", "Elevators");
            Do($"type {After("\"Cihaz Adı\"", "Entry")} {name}");
            Pick("of [Working", "Working");
            TapAfter("\"Sorumlu Kişi\"");
            TapRow("Hasan Koç");
            Tap("Kaydet");
            WaitFor("Cihaz başarıyla eklendi");
            Tap("Tamam");
            return WaitFor($"\"{name}\"");
        }

        [Fact]
        public void Explore()
        {
            NewDevice("SN-200", "Pump B");
            TapRow("Pump B");
            var a = WaitFor("[NewDevicePage]");
            Tap("Cihaz Eşleştir");
            var b = Screen;
            Do("back"); Do("back"); Do("back");
            TapRow("Arıza Kayıtları");
            var c = Screen;
            Tap("Yeni");
            Assert.Fail(a + b + c + Screen);
        }
    }
}
