/*
 * Pairs a control point's ExternalId with its images, as multipart form data content for
 * uploading.
 */
using System.Collections.Generic;
using ZalleVia.Entities;
using ZalleVia.Helper;

namespace ZalleVia.Modules.Tours.Models
{
    public class ControlPointImageDto : IMultiPartFormDataContent
    {
        public string ExternalId { get; set; }
        
        public IList<ImageItem> Images { get; set; }
    }
}
