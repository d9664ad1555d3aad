/*
 * Carries an audit form's id, name and date between service and screens.
 */
using System;

namespace ZalleVia.Modules.Audit.Models
{
    public class AuditFormDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
    }
}
