/*
 * Declares asynchronous feedback sending and the feedback kinds.
 */
using System.Threading.Tasks;

using ZalleVia.Core.Service;

namespace ZalleVia.Modules.Feedback
{
    public interface IFeedbackPageService
    {
        Task<ServiceResult<object>> SendFeedBack(FeedbackPageDto feedback);
    }

    public enum FeedbackType
    {
        /// <summary>
        /// No member is 0, so an unset FeedbackType matches neither name.
        /// </summary>
        Suggestion = 4,
        Complaint = 7
    }
}
