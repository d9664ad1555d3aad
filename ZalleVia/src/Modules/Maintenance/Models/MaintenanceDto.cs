/*
 * One row of a maintenance list: its ExternalId, the device, plan and person names, and the
 * maintenance date.
 */
#region USINGS

using System;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using Xamarin.Forms;

#endregion

namespace ZalleVia.Modules.Maintenance.Models
{
    public class MaintenanceDto
    {
        public string ExternalId { get; set; }
        public string DeviceName { get; set; }
        public string PlanName { get; set; }
        public DateTime MaintenanceDate { get; set; }
        public string PersonalName { get; set; }
    }
}
