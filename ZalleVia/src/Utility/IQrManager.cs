/*
 * Declares QR reading with a result callback, an optional failure callback and an optional
 * timeout.
 */
using System;
using System.Threading.Tasks;

namespace ZalleVia.Utility
{
    public interface IQrManager
    {
        Task ReadQr(Action<string> onRead, Action onFail = null, TimeSpan? timeout = null);
    }
}
