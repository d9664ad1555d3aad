/*
 * Describes a fault to be created or updated and carries any images to upload with it.
 * MultipartFaultCreateDto wraps an existing instance so the same data can be sent as multipart
 * form content.
 */
namespace ZalleVia.Modules.Fault.Models
{
    using System.Collections.Generic;
    using ZalleVia.Core.Base;
    using ZalleVia.Entities;
    using ZalleVia.Helper;

    public class FaultCreateDto : BindableBase
    {
        public string ExternalId { get; set; }
        public string DeviceExternalId { get; set; }
        public string Subject { get; set; }
        public int Status { get; set; }
        public int Priority { get; set; }
        public string Reason { get; set; }
        public string Operations { get; set; }
        public string PartsExchange { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add images or enumerate without
        /// a null check.
        /// </summary>
        public IList<ImageItem> Images { get; set; } = new List<ImageItem>();
    }

    public class MultipartFaultCreateDto : FaultCreateDto, IMultiPartFormDataContent
    {
        /// <summary>
        /// Uses reflection to copy each public property of the source onto this instance when a
        /// property of the same name exists here. Copying is shallow, so Images ends up as the same
        /// list object. An exception on one property is written to the console and the loop moves
        /// on.
        /// </summary>
        public MultipartFaultCreateDto(FaultCreateDto fault)
        {
            var properyList = fault.GetType().GetProperties();
            foreach (var property in properyList)
            {
                try
                {
                    this.GetType().GetProperty(property.Name)?.SetValue(this, property.GetValue(fault, null), null);
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex);
                }
            }
        }
    }
}
