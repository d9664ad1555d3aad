/*
 * Carries one applied maintenance entry: identifier, date and the PersonalName value.
 */
namespace ZalleVia.Modules.Fault.Models
{
    using System;

    public class AppliedMaintenanceDto
    {
        public string ExternalId { get; set; }
        public DateTime Date { get; set; }
        public string PersonalName { get; set; }
    }
}
