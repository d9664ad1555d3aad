/*
 * Contract for recording an app event given only its name.
 */
namespace ZalleVia.DS
{
    public interface IAdjustService
    {
        void TrackAppEvent(string eventName);
    }
}
