/*
 * Reports the device language as the current thread's UI culture name, such as "en-US".
 */
using ZalleVia.DS;
using System.Threading;

namespace ZalleVia.Droid.DS
{
    public class LanguageService : ILanguageService
    {
        public string GetDeviceLanguage()
        {
            return Thread.CurrentThread.CurrentUICulture.Name;
        }
    }
}
