/*
 * Drives the app's start, log-in, two-step code, password reset and change, site switching,
 * maintenance, forced update, menu, settings and support flows through AppSession's text commands,
 * and checks both the screen text those commands return and the back end's stored user and site
 * records. Tests that change back-end state (the manager's password, the maintenance window, the
 * minimum app version, the SMS setting, the locale) put it back in a finally block, so a failing
 * test does not leave the change for the next one. CodeSent reads the six-digit codes the back end
 * writes to the console. OpenSettings and SwitchSite log in and open the menu first, so the tests
 * that use them start from the main page.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace ZalleVia.Tests
{
    /// <summary>The jobs of start, log-in, account, menu, settings and support.</summary>
    public class AccountJobTests
    {
        /// <summary>
        /// The account most tests log in as; its record is read and restored through ManagerUser.
        /// </summary>
        const string Manager = "manager@velledor.example";
        /// <summary>
        /// The manager's normal password; tests that change it write this value back so that later
        /// log-ins still work.
        /// </summary>
        const string Password = "Velledor.2024";

        /// <summary>
        /// Looked up again on each read; tests edit the returned JsonObject in place to check or
        /// restore what the back end holds.
        /// </summary>
        static JsonObject ManagerUser => AppSession.Backend.FindUser(Manager);

        /// <summary>The code the back end sends by SMS or e-mail (it writes it to the console) while the action runs.</summary>
        static string CodeSent(Action action)
        {
            // Kept so that finally can restore the console even when the action throws; otherwise
            // later output would keep going into this test's buffer.
            var original = Console.Out;
            var captured = new StringWriter();
            // The synchronized wrapper serialises writes coming from several threads into the one
            // StringWriter.
            Console.SetOut(TextWriter.Synchronized(captured));
            try { action(); }
            finally { Console.SetOut(original); }
            // Takes the first text of the form "code for <target>: <six digits>"; for example,
            // "code for x: 482913" gives "482913".
            var match = Regex.Match(captured.ToString(), @"code for \S+: (\d{6})");
            // The message carries everything captured, so a failure shows what was written instead
            // of a code.
            Assert.True(match.Success, "no code was sent:\n" + captured);
            return match.Groups[1].Value;
        }

        /// <summary>
        /// Returns the settings screen's text, which callers search for control numbers.
        /// </summary>
        static string OpenSettings()
        {
            AppSession.LogIn();
            AppSession.WaitFor("[MainPage]");
            AppSession.Tap("\"Menü\"");
            AppSession.WaitFor("Toolbar \"Ayarlar\"");
            AppSession.Tap("Toolbar \"Ayarlar\"");
            return AppSession.WaitFor("[GeneralSettingsView]");
        }

        /// <summary>
        /// Returns the result of the raw pick command; the picker is addressed by whatever Find
        /// gives for "Picker".
        /// </summary>
        static string SwitchSite(string site)
        {
            AppSession.LogIn();
            AppSession.WaitFor("[MainPage]");
            AppSession.Tap("\"Menü\"");
            AppSession.WaitFor("Picker");
            return AppSession.Do($"pick {AppSession.Find("Picker")} {site}");
        }

        [Fact]
        public void AStoredLogInResumesAtTheMainPageWhenTheAppOpensAgain()
        {
            // Starting at the log-in page shows that no session is stored yet, so the resume after
            // Relaunch comes from this test's log-in.
            Assert.Contains("[Login]", AppSession.Start());
            AppSession.LogIn();
            var first = AppSession.WaitFor("[MainPage]");
            foreach (var tab in new[] { "Özet", "Kişiler", "Banka", "Size Özel", "Menü" })
                Assert.Contains($"Tappable \"{tab}\"", first);
            // No log-in follows the relaunch, so reaching the main page with the user's name and
            // site shows that the log-in was kept.
            AppSession.Relaunch();
            var main = AppSession.WaitFor("[MainPage]");
            Assert.Contains("Deniz Aydın", main);
            Assert.Contains("Oak Court", main);
        }

        [Fact]
        public void AUserWithTwoStepLogInEntersTheCodeSentByTextMessage()
        {
            AppSession.Start();
            AppSession.Type("E-posta veya Cep Telefonu", "security@velledor.example");
            AppSession.Type("Şifre", Password);
            // The code is captured during the tap, because the back end writes it while the log-in
            // request runs.
            var code = CodeSent(() => AppSession.Tap("Giriş Yap"));
            Assert.Contains("5557654321", AppSession.WaitFor("[VerificationPagePage]"));
            // Types the captured code into the control numbered 1 with the raw type command.
            AppSession.Do($"type 1 {code}");
            AppSession.Tap("Devam Et");
            Assert.Contains("Ece Demir", AppSession.WaitFor("[MainPage]"));
        }

        [Fact]
        public void AForgottenPasswordSendsACodeAndOpensTheRenewPage()
        {
            AppSession.Start();
            AppSession.Tap("Şifremi Unuttum");
            AppSession.Type("E-posta veya Cep Telefonu", Manager);
            CodeSent(() => AppSession.Tap("Gönder"));
            Assert.Contains($"\"{Manager}\"", AppSession.WaitFor("[RenewPasswordPage]"));
        }

        [Fact]
        public void TheResetCodeSetsANewPasswordThatLogsIn()
        {
            // The finally resets the manager's password even if a step fails, since other tests
            // log in with Password.
            try
            {
                AppSession.Start();
                AppSession.Tap("Şifremi Unuttum");
                AppSession.Type("E-posta veya Cep Telefonu", Manager);
                var code = CodeSent(() => AppSession.Tap("Gönder"));
                AppSession.WaitFor("[RenewPasswordPage]");
                AppSession.Type("Doğrulama Kodu", code);
                AppSession.Type("\"Şifre\"", "Renewed.2025");
                AppSession.Type("Tekrar Şifre", "Renewed.2025");
                AppSession.Tap("Kaydet");
                AppSession.WaitFor("[Login]");
                AppSession.Tap("Tamam");
                AppSession.Type("E-posta veya Cep Telefonu", Manager);
                AppSession.Type("Şifre", "Renewed.2025");
                AppSession.Tap("Giriş Yap");
                AppSession.WaitFor("[MainPage]");
            }
            finally { ManagerUser["Password"] = Password; }
        }

        [Fact]
        public void WithoutAnAccountTheWebSiteOpensInTheBrowser()
        {
            AppSession.Start();
            AppSession.Tap("Tappable \"Hesabınız yok mu?\"");
            AppSession.WaitFor("[DoNotHaveAccount]");
            Assert.Contains("[open] https://www.propertysite.example/", AppSession.Tap("Web Sitesine Git"));
        }

        [Fact]
        public void APendingSiteShowsTheDebtNoticeAndAnotherSiteCanBeChosen()
        {
            // Elm Gardens is the site expected to be held for debt, so choosing it leads to the
            // notice instead of the main page.
            SwitchSite("Elm Gardens");
            Assert.Contains("askıya alınmıştır", AppSession.WaitFor("[DebtInformationPage]"));
            // The picker on the debt page itself leads back to a working site.
            AppSession.Do($"pick {AppSession.Find("Picker")} Oak Court");
            Assert.Contains("Oak Court", AppSession.WaitFor("[MainPage]"));
        }

        [Fact]
        public void TheMenuSitePickerSwitchesTheActiveSite()
        {
            SwitchSite("Pine Yard");
            var main = AppSession.WaitFor("Tappable \"Pine Yard\"");
            Assert.Contains("[MainPage]", main);
            // Pine Yard's main page lacks the Size Özel tab that the first test finds for Oak
            // Court.
            Assert.DoesNotContain("Size Özel", main);
        }

        [Fact]
        public void MaintenanceShowsTheUnavailablePageUntilTheServiceIsBack()
        {
            AppSession.Start();
            AppSession.Type("E-posta veya Cep Telefonu", Manager);
            AppSession.Type("Şifre", Password);
            try
            {
                // MaxValue keeps maintenance on whatever the clock says; MinValue in finally ends
                // it, so the later Tekrar Dene finds the service back.
                AppSession.Backend.MaintenanceUntil = DateTime.MaxValue;
                AppSession.Tap("Giriş Yap");
                AppSession.WaitFor("[ServiceUnavailablePage]");
            }
            finally { AppSession.Backend.MaintenanceUntil = DateTime.MinValue; }
            // The retry returns to the log-in page, because the first phase stopped before any
            // session was made.
            AppSession.Tap("Tekrar Dene");
            AppSession.WaitFor("[Login]");
            AppSession.LogIn();
            AppSession.WaitFor("[MainPage]");
            try
            {
                // The second phase turns maintenance on for a user who is already logged in, and
                // it is caught when the menu is opened.
                AppSession.Backend.MaintenanceUntil = DateTime.MaxValue;
                AppSession.Tap("\"Menü\"");
                AppSession.WaitFor("[ServiceUnavailablePage]");
            }
            finally { AppSession.Backend.MaintenanceUntil = DateTime.MinValue; }
            AppSession.Tap("Tekrar Dene");
            AppSession.WaitFor("[MainPage]");
        }

        [Fact]
        public void AnOutdatedAppMustUpdateFromTheStore()
        {
            AppSession.Start();
            // Set after Start but before LogIn, so the version check at log-in sees 801; finally
            // puts 800 back, the minimum the other tests log in under.
            AppSession.Backend.MinimumAppVersion = 801;
            try
            {
                AppSession.LogIn();
                AppSession.WaitFor("[ForceUpdateView]");
            }
            finally { AppSession.Backend.MinimumAppVersion = 800; }
            Assert.Contains("[open] https://play.google.com/store/apps/details?id=com.zallevia.droid", AppSession.Tap("Güncelle"));
        }

        [Fact]
        public void AMenuEntryOpensItsModule()
        {
            AppSession.LogIn();
            AppSession.WaitFor("[MainPage]");
            AppSession.Tap("\"Menü\"");
            AppSession.WaitFor("Ziyaretçi Takibi");
            AppSession.Tap("Ziyaretçi Takibi");
            AppSession.WaitFor("[VisitorsPage]");
        }

        [Fact]
        public void TurningOffTheSmsSwitchIsSavedOnTheAccount()
        {
            // Held as a live reference into the back end, so the assertion and the reset both work
            // on the stored record.
            var settings = ManagerUser["Settings"]!.AsObject();
            try
            {
                var screen = OpenSettings();
                // Takes the number of the Switch on the line after the SMS label, and only if that
                // switch is on; for example, "...istiyorum."\n#42 Switch = on" gives "42".
                var sms = Regex.Match(screen, @"SMS ile bilgilendirilmek istiyorum.""\s*\n#(\d+) Switch = on").Groups[1].Value;
                AppSession.Do($"tap {sms}");
                AppSession.WaitFor("Ayarlar güncellendi.");
                // The tap must have reached the back end, which now stores 0 in place of 3, the
                // value the finally restores.
                Assert.Equal(0, (int)settings["SmsSubscription"]!);
            }
            finally { settings["SmsSubscription"] = 3; }
        }

        [Fact]
        public void ChoosingEnglishRestartsTheAppInEnglish()
        {
            try
            {
                OpenSettings();
                AppSession.Tap("Uygulama Dili");
                // Finds the number of the row whose next line reads "English" in the language
                // list.
                var english = Regex.Match(AppSession.WaitFor("English"), @"#(\d+) Row\s*\n\s*""English""").Groups[1].Value;
                AppSession.Do($"tap {english}");
                // The tab label "Summary" in place of "Özet" shows that the app came back in
                // English.
                Assert.Contains("Tappable \"Summary\"", AppSession.WaitFor("Welcome"));
                Assert.Equal("en-US", (string)ManagerUser["User"]!["Locale"]);
            }
            finally
            {
                // Both the stored locale and the host's device language are reset, so later tests
                // see Turkish labels again.
                ManagerUser["User"]!["Locale"] = "tr-TR";
                ZalleVia.Host.HostServices.DeviceLanguage = "tr-TR";
            }
        }

        [Fact]
        public void ChangingThePasswordLogsOutAndTheNewPasswordHolds()
        {
            try
            {
                OpenSettings();
                AppSession.Tap("Şifremi Değiştir");
                AppSession.WaitFor("[SettingsChangePasswordView]");
                // The first three entries are taken in screen order as current, new and repeated
                // password; fewer than three would throw here.
                var entries = Regex.Matches(AppSession.Screen, @"#(\d+) Entry").Select(m => m.Groups[1].Value).ToArray();
                AppSession.Do($"type {entries[0]} {Password}");
                AppSession.Do($"type {entries[1]} Changed.2025");
                AppSession.Do($"type {entries[2]} Changed.2025");
                AppSession.Tap("Kaydet");
                AppSession.WaitFor("Şifreniz başarıyla değiştirilmiştir.");
                AppSession.Tap("Tamam");
                AppSession.WaitFor("[Login]");
                // The change is checked in the back end's record, not only on the screen.
                Assert.Equal("Changed.2025", (string)ManagerUser["Password"]);
            }
            finally { ManagerUser["Password"] = Password; }
        }

        [Fact]
        public void TheUserAgreementOpensInTheWebView()
        {
            OpenSettings();
            AppSession.Tap("Kullanıcı Sözleşmesi");
            Assert.Contains("WebView https://www.company.example/yonetici-kullanici-sozlesmesi", AppSession.WaitFor("[WebViewPage]"));
        }

        [Fact]
        public void FeedbackIsSentToTheSite()
        {
            OpenSettings();
            AppSession.Tap("Geri Bildirim");
            AppSession.WaitFor("[FeedbackPage]");
            AppSession.Type("Editor", "The gate app is slow in the morning.");
            AppSession.Tap("Kaydet");
            AppSession.WaitFor("-- popup");
            // 1001 is the manager's site, the same number the developer options show.
            var site = AppSession.Backend.Site(ManagerUser, 1001);
            // Passes if any feedback entry on the site contains the typed text.
            Assert.Contains(site.Arr("feedback")!.OfType<JsonObject>(), f => f.ToJsonString().Contains("slow in the morning"));
        }

        [Fact]
        public void LoggingOutEndsTheSession()
        {
            OpenSettings();
            AppSession.Tap("Çıkış Yap");
            AppSession.WaitFor("[Login]");
            AppSession.Relaunch();
            AppSession.WaitFor("[Login]");
        }

        [Fact]
        public void TenTapsOpenTheDeveloperOptions()
        {
            OpenSettings();
            // Ten taps in a row on this label open the hidden developer options.
            for (var i = 0; i < 10; i++) AppSession.Tap("Kampanyalarla ilgili e-posta");
            var options = AppSession.WaitFor("[DeveloperOptionsView]");
            Assert.Contains("\"1001\"", options);
        }

        // Rules the jobs rest on.

        [Fact]
        public void AModuleTheSiteHasNotPurchasedOpensOnlyTheNoticePage()
        {
            // Pine Yard has not bought visitor tracking, so that menu entry must lead to the
            // notice page.
            SwitchSite("Pine Yard");
            AppSession.WaitFor("Tappable \"Pine Yard\"");
            AppSession.Tap("\"Menü\"");
            AppSession.WaitFor("Ziyaretçi Takibi");
            AppSession.Tap("Ziyaretçi Takibi");
            var screen = AppSession.WaitFor("[MenuOffPage]");
            Assert.Contains("Yetkiniz bulunmamaktadır.", screen);
            Assert.DoesNotContain("[VisitorsPage]", screen);
        }

        [Fact]
        public void AWrongTwoStepCodeIsRefusedAndNoSessionStarts()
        {
            AppSession.Start();
            AppSession.Type("E-posta veya Cep Telefonu", "security@velledor.example");
            AppSession.Type("Şifre", Password);
            var code = CodeSent(() => AppSession.Tap("Giriş Yap"));
            AppSession.WaitFor("[VerificationPagePage]");
            // Picks a code sure to differ from the one sent: 111111, unless that was sent, and
            // then 222222.
            AppSession.Do($"type 1 {(code == "111111" ? "222222" : "111111")}");
            AppSession.Tap("Devam Et");
            // The error shows on the verification page itself, so no main page and no session
            // follow.
            Assert.Contains("[VerificationPagePage]", AppSession.WaitFor("The verification code is wrong or has expired."));
        }

        [Fact]
        public void RetryingWhileMaintenanceLastsKeepsTheUnavailablePage()
        {
            AppSession.LogIn();
            AppSession.WaitFor("[MainPage]");
            try
            {
                AppSession.Backend.MaintenanceUntil = DateTime.MaxValue;
                AppSession.Tap("\"Menü\"");
                AppSession.WaitFor("[ServiceUnavailablePage]");
                AppSession.Tap("Tekrar Dene");
                // Retrying while maintenance lasts keeps the page and shows the still-ongoing
                // message; finally ends maintenance for the other tests.
                Assert.Contains("[ServiceUnavailablePage]", AppSession.WaitFor("Üzgünüz, bakım çalışmamız hâlâ devam ediyor."));
            }
            finally { AppSession.Backend.MaintenanceUntil = DateTime.MinValue; }
        }
    }
}
