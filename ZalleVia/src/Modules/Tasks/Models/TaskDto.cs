/*
 * Describes a task in a list, carrying its id, header, start time and status, plus a display color
 * derived from the status.
 */
using ZalleVia.Entities;
using Xamarin.Forms;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Tasks.Models
{
    public class TaskDto
    {
        public string ExternalId { get; set; }
        public string Header { get; set; }
        public DateTime? BeginTime { get; set; }
        public KeyValueDto Status { get; set; }
        /// <summary>
        /// Casts Status.Id to TaskStatus, so Status must be non-null when this is read. Waiting and
        /// every unlisted id share one color, while Completed and Canceled each get their own.
        /// </summary>
        [JsonIgnore]
        public Color StatusColor
        {
            get
            {
                switch ((TaskStatus)Status.Id)
                {
                    case TaskStatus.Waiting:
                        return Color.FromHex("#ffcf15");
                    case TaskStatus.Completed:
                        return Color.FromHex("#4cd964");
                    case TaskStatus.Canceled:
                        return Color.FromHex("#fb3a2f");
                    default:
                        return Color.FromHex("#ffcf15");
                }
            }
        }
    }
}
