/*
 * Builds the records a security tour needs through the app's tour menu and then runs a tour over
 * them. CreateList, CreatePoint and CreateRoute each start from the tour menu's list of pages, so
 * callers go back between them. CreatePoint can pair a point with a tag through the nfc command,
 * and CreateRoute ties Point, any extra points and List together. StartTour chains them into one
 * route of two points and starts it. The last test times its tag reads against the read time-outs
 * with a stopwatch.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static ZalleVia.Tests.AppSession;

namespace ZalleVia.Tests
{
    /// <summary>
    /// Security tours: control lists, control points paired with an NFC tag, tour
    /// routes, the tour list, starting a tour, reading its points and finishing it. The back end
    /// lives for the whole run, so each test names its records (and its tag) uniquely.
    /// </summary>
    public class TourJobTests
    {
        /// <summary>
        /// Takes the last six hex digits of the current ticks, for example ticks ending in A1B2C3
        /// in hex give "A1B2C3"; xUnit makes a new instance for each test, so each test gets its
        /// own suffix.
        /// </summary>
        readonly string id = DateTime.Now.Ticks.ToString("X")[^6..];
        string List => "Liste " + id;
        string Point => "Nokta " + id;
        string Missed => "Kapı " + id;
        string Route => "Rota " + id;
        /// <summary>
        /// The tag carries the same suffix as the names, so each test pairs and reads its own tag.
        /// </summary>
        string Tag => "04" + id;

        void CreateList()
        {
            TapRow("\"Kontrol Listeleri\"");
            Tap("Toolbar");
            // The list's name goes into the empty entry, and Kontrol Ekle adds a question whose
            // type is set to yes or no.
            Type("Entry \"\" = \"\"", List);
            Tap("Kontrol Ekle");
            Pick("Picker \"Soru Tipi\"", "Evet / Hayır");
            Type("Entry \"\" = \"\"", "Kapı kilitli mi");
            Tap("Switch");
            Tap("Kontrol Ekle");
            Tap("Kaydet");
            WaitFor(List);
        }

        /// <summary>
        /// Creates a point named name, or Point by default; pairing opens Point's row, so a tag
        /// always goes to Point.
        /// </summary>
        void CreatePoint(bool pairTag, string name = null)
        {
            TapRow("\"Kontrol Noktaları\"");
            Tap("Toolbar \"Yeni\"");
            Type("Entry \"\" = \"\"", name ?? Point);
            Tap("Kontrol Noktası Ekle");
            WaitFor("Yeni kontrol noktası oluşturuldu.");
            Tap("Tamam");
            if (!pairTag) return;
            TapRow(Point);
            Tap("NFC Etiketi ile Eşleştir");
            WaitFor("Eşleşmeye Hazır");
            // The nfc command presents the tag while the page waits to pair.
            Do($"nfc {Tag}");
            WaitFor("NFC etiketi başarıyla eşleştirildi.");
            // Tapping the last Grid, then Güncelle, saves the paired tag on the point.
            TapLast("Tappable Grid");
            Tap("Güncelle");
            WaitFor("Kontrol noktası başarıyla güncellendi.");
            Tap("Tamam");
        }

        /// <summary>
        /// The route gets a duration of 30 and Point plus any extra points, with List as its
        /// control list, each tapped by its exact quoted caption.
        /// </summary>
        void CreateRoute(params string[] morePoints)
        {
            TapRow("\"Tur Rotaları\"");
            Tap("Toolbar \"Yeni\"");
            Type("Entry \"\" = \"\"", Route);
            Type("Entry \"\" = \"\"", "30");
            Tap("Kontrol Noktası Ekle");
            Tap($"Tappable \"{Point}\"");
            foreach (var point in morePoints) Tap($"Tappable \"{point}\"");
            Tap("Tamamla");
            Tap("Kontrol Listesi Ekle");
            Tap($"Tappable \"{List}\"");
            Tap("Tamamla");
            Tap("Tur Rotası Ekle");
            WaitFor("Yeni tur rotası oluşturuldu.");
            Tap("Tamam");
        }

        /// <summary>A list, a point paired with the tag, a point with no tag and a route over them; then the tour started on that route.</summary>
        void StartTour()
        {
            OpenMenu("Tur Kontrol Sistemi");
            CreateList();
            Do("back");
            CreatePoint(true);
            Do("back");
            CreatePoint(false, Missed);
            Do("back");
            CreateRoute(Missed);
            Do("back");
            TapRow("\"Tur Listesi\"");
            Tap("Yeni Tura Başla");
            TapRow(Route);
            // Waiting for two control points confirms that both Point and Missed are on the route.
            WaitFor("Kontrol Noktaları (2)");
            Tap("Tappable \"Tura Başla\"");
            WaitFor("[TourRunningPage]");
        }

        [Fact]
        public void AControlListIsSavedWithItsQuestion()
        {
            OpenMenu("Tur Kontrol Sistemi");
            CreateList();
            Assert.Contains("[ControlListsPage]", Screen);
            TapRow(List);
            var detail = WaitFor("Kontrol Listesi Düzenle");
            Assert.Contains("Tappable \"Kapı kilitli mi\"", detail);
        }

        [Fact]
        public void AControlPointIsSavedAndPairedWithAnNfcTag()
        {
            OpenMenu("Tur Kontrol Sistemi");
            CreatePoint(true);
            // Takes the quoted text on the line right after the point's name, which holds the
            // pairing status.
            var row = Regex.Match(Screen, $"\"{Point}\"\\s*\\n\\s*\"(.*)\"");
            Assert.Equal("Eşleşti", row.Groups[1].Value);
        }

        [Fact]
        public void ATourRouteKeepsItsPointWithTheChosenControlList()
        {
            OpenMenu("Tur Kontrol Sistemi");
            CreateList();
            Do("back");
            CreatePoint(false);
            Do("back");
            CreateRoute();
            TapRow(Route);
            var detail = WaitFor(Point);
            Assert.Contains($"Tappable \"{List}\"", detail);
        }

        [Fact]
        public void ToursAreFilteredByPersonnelAndStatusAndAVisitShowsItsAnswersAndNote()
        {
            OpenMenu("Tur Kontrol Sistemi");
            TapRow("\"Tur Listesi\"");
            Assert.Contains("Hasan Koç", WaitFor("Night round"));
            Tap("Toolbar \"Filtre\"");
            TapAfter("\"Personel\"");
            TapRow("Hasan Koç");
            // Filtering by one person and by Not completed leaves only that person's unfinished
            // round.
            Pick("of [Completed", "Not completed");
            Tap("Uygula");
            var list = WaitFor("[ToursPage]");
            Assert.Contains("Garden round", list);
            Assert.DoesNotContain("Night round", list);
            Assert.DoesNotContain("Parking round", list);
            TapRow("Garden round");
            TapRow("Garden gate");
            var visit = WaitFor("[ControlPointActivityPage]");
            // The visit shows the numbered question, the answer indented by spaces and the note as
            // exact quoted texts.
            Assert.Contains("\"1. Are the lights on? \"", visit);
            Assert.Contains("\"   No\"", visit);
            Assert.Contains("\"Lamp 3 is out.\"", visit);
        }

        [Fact]
        public void TheStartedToursPointIsReadByItsTagAnsweredAndTheFinishedTourIsListed()
        {
            StartTour();
            Assert.Contains($"\"{Route}\"", Screen);
            Assert.Contains("Tur Başlangıcı", Screen);
            Tap("NFC Okut");
            // Started as the first read is requested, because the later sleeps are measured from
            // it.
            var firstRead = System.Diagnostics.Stopwatch.StartNew();
            Do($"nfc {Tag}");
            WaitFor("[ControlPointReadPage]");
            Tap("Evet");
            Tap("Tura Devam Et");
            // Each read point is logged as a time and its name, for example "21:05 | Nokta
            // A1B2C3".
            Assert.Matches($"\\d\\d:\\d\\d \\| {Point}", WaitFor("[TourRunningPage]"));
            // A QR scan closed by hand leaves the tour open past the scan's time-out (30 s).
            Tap("QR Kod Tara");
            WaitFor("[ZXingScannerPage]");
            Do("back");
            WaitFor("[TourRunningPage]");
            // The other point's tag can't be read: it is recorded with one of the notes the tour offers.
            // Its read stays open past the first read's time-out (58 s), which cancels only the first.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(50) - firstRead.Elapsed);
            Assert.Contains("[TourRunningPage]", Do("show"));
            Tap("NFC Okut");
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(61) - firstRead.Elapsed);
            // At 61 s the first read has timed out but the second has not, so the unread page must
            // not be showing yet.
            Assert.DoesNotContain("[ControlPointUnreadPage]", Do("show"));
            // Cancelling the second read opens the unread page, where the missed point and one of
            // the tour's notes are chosen.
            Tap("İptal");
            WaitFor("[ControlPointUnreadPage]");
            Pick("Kontrol Noktası Seçiniz", Missed);
            Tap("Not Ekle");
            Tap("Etiket okunmuyor");
            Tap("Kaydet");
            Tap("Tura Devam Et");
            Assert.Matches($"\\d\\d:\\d\\d \\| {Missed}", WaitFor("[TourRunningPage]"));
            // The last StackLayout is tapped before Turdan Çık to leave the running tour.
            TapLast("Tappable StackLayout");
            Tap("Turdan Çık");
            WaitFor("[TourCompletePage]");
            Type("Editor", "Her şey yolunda");
            Tap("Turu Bitir");
            // The completion message reports the time taken, and once it is closed the tours list
            // shows the route.
            WaitFor("sürede tamamladınız.");
            Tap("Tamam");
            var list = WaitFor("[ToursPage]");
            Assert.Contains(Route, list);
        }
    }
}
