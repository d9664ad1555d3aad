/*
 * Contract for an asynchronous reCAPTCHA check whose result arrives as a string.
 */
using System.Threading.Tasks;

namespace ZalleVia.DS
{
    public interface IReCaptchaService
    {
        Task<string> Verify();
    }
}
