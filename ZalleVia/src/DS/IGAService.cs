/*
 * Contract for tracking app events by category, exceptions flagged fatal or not, and page views.
 */
namespace ZalleVia.DS
{
    public interface IGAService
    {
        void Track_App_Event(string GAEventCategory, string EventToTrack);

        void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException);

        void Track_App_Page(string PageNameToTrack);
    }
}
