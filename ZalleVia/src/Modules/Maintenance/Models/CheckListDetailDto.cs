/*
 * Data holder for a checklist: its ExternalId, its items, and the maintenance instructions and
 * materials list as text.
 */
using System.Collections.Generic;

namespace ZalleVia.Modules.Maintenance.Models
{
    public class CheckListDetailDto
    {
        public string ExternalId { get; set; }
        public List<CheckListDto> CheckList { get; set; }
        public string MaintenanceInstructions { get; set; }
        public string ListOfMaterials { get; set; }
    }
}
