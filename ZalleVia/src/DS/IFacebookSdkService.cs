/*
 * Platform-implemented contract that records an app event under a given name.
 */
namespace ZalleVia.DS
{
    public interface IFacebookSdkService
    {
        void TrackAppEvent(string eventName);
    }
}
