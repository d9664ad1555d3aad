/*
 * Carries a feedback submission, and its image lists start empty rather than null, so callers can
 * add items without creating the lists first.
 */
using System.Collections.Generic;
using ZalleVia.Entities;

namespace ZalleVia.Modules.Feedback
{
    public class FeedbackPageDto 
    {
        public FeedbackType Type { get; set; }
        public string Exception { get; set; }
        public string Description { get; set; }
        public string EmailAddress { get; set; }
        public IList<ImageItem> ImageBytes { get; set; } = new List<ImageItem>();
        public IList<ImageUrlItem> ImageUrls { get; set; } = new List<ImageUrlItem>();
    }
}
