/*
 * Posts feedback to api/feedback through an ApiCallerBuilder with fallback and retry policies, and
 * runs the call on the thread pool via Task.Run.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Feedback
{
    public class FeedbackPageService : IFeedbackPageService
    {
        public Task<ServiceResult<object>> SendFeedBack(FeedbackPageDto feedback)
        {
            return Task.Run(() => new ApiCallerBuilder<object>("api/feedback").UseFallBackPolicy().UseRetryPolicy().PostAsync(feedback));
        }
    }
}
