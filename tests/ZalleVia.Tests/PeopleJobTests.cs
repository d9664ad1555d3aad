using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static ZalleVia.Tests.AppSession;

namespace ZalleVia.Tests
{
    /// <summary>
    /// Jobs of the dashboard, the persons tab, communication, staff, site information, phone book
    /// and vehicles (survey jobs 11–22, 86–92), worked through the host against the back end.
    /// </summary>
    public class PeopleJobTests
    {
        /// <summary>The number of the n-th element (from 1) whose line holds the text.</summary>
        static int Nth(string text, int n) => Regex.Matches(Screen, @"^\s*#(\d+) (.*)$", RegexOptions.Multiline)
            .Where(m => m.Groups[2].Value.Contains(text)).Select(m => int.Parse(m.Groups[1].Value)).ElementAt(n - 1);

        /// <summary>The number of the list row that shows the text.</summary>
        static int RowOf(string text)
        {
            var row = Regex.Matches(Screen, @"^\s*#(\d+) Row\n((?:\s+"".*""\n)+)", RegexOptions.Multiline)
                .FirstOrDefault(m => m.Groups[2].Value.Contains(text));
            Assert.True(row != null, $"no row \"{text}\":\n{Screen}");
            return int.Parse(row.Groups[1].Value);
        }

        static void OpenPerson(string name)
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("\"Kişiler\"");
            Type("Kişi veya bağımsız bölüm ara", name);
            WaitFor(name);
            Do($"tap {RowOf(name)}");
            WaitFor("[ConnectedPersonDetail]");
        }

        [Fact] // job 11
        public void DashboardShowsTheUserAndTheFiguresCountedFromTheSitesRecords()
        {
            LogIn();
            var screen = WaitFor("20.000,00 TL");
            Assert.Contains("\"Deniz Aydın\"", screen);
            Assert.Matches("Tappable \"Ödenmemiş Faturalar\"\\s+\"2\"", screen);
            Assert.Matches("Tappable \"Onay Bekleyen Kişiler\"\\s+\"1\"", screen);
        }

        [Fact] // job 12
        public void BellListsNotificationsAndATapOpensTheLinkedScreen()
        {
            LogIn();
            WaitFor("20.000,00 TL");
            Tap("Tappable \"1\"");
            WaitFor("The water invoice of June is unpaid.");
            Do($"tap {RowOf("Water invoice")}");
            Assert.Contains("WA-2024-06", WaitFor("[UnpaidInvoiceView]"));
        }

        [Fact] // job 13
        public void SiteFinanceShowsTheSafesAndThePeriodFilterOfTheCharts()
        {
            LogIn();
            WaitFor("20.000,00 TL");
            Tap("\"Oak Court\"");
            var safes = WaitFor("Garanti Bank");
            Assert.Contains("\"15.800,00 TL\"", safes);
            Assert.Contains("\"+20.000,00 ", safes);
            Tap("\"Gelir\"");
            Tap("3 Aylık");
            Tap("6 Aylık");
            Assert.Contains("Tappable \"6 Aylık\"", WaitFor("Gelir Dağılımı"));
        }

        [Fact] // job 14
        public void UnpaidInvoicesListAndFilterByDateRange()
        {
            LogIn();
            WaitFor("20.000,00 TL");
            Tap("Ödenmemiş Faturalar");
            WaitFor("EL-2024-05");
            Tap("Filtre");
            WaitFor("Date =");
            Do($"pick {Nth("Date =", 1)} 2024-06-01");
            Do($"pick {Nth("Date =", 2)} 2024-06-30");
            Tap("\"Filtrele\"");
            var screen = WaitFor("[UnpaidInvoiceView]");
            Assert.DoesNotContain("EL-2024-05", screen);
            Assert.Contains("WA-2024-06", screen);
            Assert.Matches("\"Toplam Ödenecek Tutar\"\\s+\"620,00 TL\"", screen);
        }

        [Fact] // job 15
        public void PersonsTabSearchesResidentsByName()
        {
            LogIn();
            WaitFor("[MainPage]");
            Tap("\"Kişiler\"");
            WaitFor("Ayşe Kaya");
            Type("Kişi veya bağımsız bölüm ara", "Elif");
            var screen = WaitFor("Elif Şahin");
            Assert.DoesNotContain("Ayşe Kaya", screen);
            Assert.Contains("B Block 1", screen);
        }

        [Fact] // job 16
        public void PersonDetailShowsContactAndUnit()
        {
            OpenPerson("Elif Şahin");
            var screen = WaitFor("elif.sahin@mail.example");
            Assert.Contains("\"5550000003\"", screen);
            Assert.Contains("\"B Block-1\"", screen);
            Assert.Contains("Tappable \"SMS Gönder\"", screen);
        }

        [Fact] // job 86
        public void EmailFromAPersonIsPreviewedFromItsTemplateAndSent()
        {
            OpenPerson("Elif Şahin");
            Tap("\"E-posta\"");
            WaitFor("[CommunicationView]");
            var screen = WaitFor("Meeting notice");
            Assert.Contains("= \"E-mail\"", screen);
            Do($"pick {Find("Special message")} Meeting notice");
            Tap("Önizleme");
            WaitFor("Dear Elif Şahin, the residents' meeting is on Friday at 19:00.");
            Do($"tap {Nth("\"Gönder\"", 2)}"); // the popup's
            WaitFor("E-mail sent to elif.sahin@mail.example.");
        }
    }
}
