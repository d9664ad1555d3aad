/*
 * Declares NFC tag listening, either writing a guid of a given TagType or reading, with results
 * reported through callbacks and an optional onFail.
 */
using ZalleVia.Modules.Fault.Models;
using System;
using System.Threading.Tasks;

namespace ZalleVia.Utility
{
    public interface INFCManager
    {
        Task StartListeningForWrite(string guid, TagType type, Action<string> onWrite, Action onFail = null);
        Task StartListeningForRead(Action<object> onRead, Action onFail = null);
    }
}
