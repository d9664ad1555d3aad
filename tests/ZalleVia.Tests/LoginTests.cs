/*
 * Drives the login page through AppSession from a fresh install each time: the language of its
 * strings, a wrong password reported by the back end, and empty fields stopped on the page before
 * any request.
 */
using Xunit;

namespace ZalleVia.Tests
{
    public class LoginTests
    {
        [Fact]
        public void StringsFollowTheDeviceLanguageTurkishByDefault()
        {
            try
            {
                // DeviceLanguage is static host state that outlives this test, so the finally
                // block restores Turkish even when an assertion fails; other tests find their
                // controls by Turkish captions.
                ZalleVia.Host.HostServices.DeviceLanguage = "en-US";
                var english = AppSession.Start();
                Assert.Contains("Entry \"Password\"", english);
                Assert.Contains("Tappable \"Log In\"", english);
            }
            finally
            {
                ZalleVia.Host.HostServices.DeviceLanguage = "tr-TR";
            }
            Assert.Contains("Entry \"Şifre\"", AppSession.Start());
        }

        [Fact]
        public void WrongPasswordShowsTheBackEndsMessageOnLogin()
        {
            AppSession.Start();
            AppSession.Type("E-posta veya Cep Telefonu", "manager@velledor.example");
            AppSession.Type("Şifre", "wrong-password");
            AppSession.Tap("Giriş Yap");
            var screen = AppSession.WaitFor("password is incorrect");
            Assert.Contains("[Login]", screen);
        }

        [Fact]
        public void AnEmptyUserNameOrPasswordIsRefusedBeforeAnyRequest()
        {
            AppSession.Start();
            // With both fields empty, the wrong-credentials message shows; once it is closed and
            // only the e-mail is filled, the password prompt shows and the Login page stays.
            AppSession.Tap("Giriş Yap");
            AppSession.WaitFor("Kullanıcı adı veya şifreniz hatalı.");
            AppSession.Tap("Tamam");
            AppSession.Type("E-posta veya Cep Telefonu", "manager@velledor.example");
            AppSession.Tap("Giriş Yap");
            Assert.Contains("[Login]", AppSession.WaitFor("Giriş yapabilmeniz için şifrenizi giriniz."));
        }
    }
}
