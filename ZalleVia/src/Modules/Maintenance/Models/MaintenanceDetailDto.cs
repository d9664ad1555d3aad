/*
 * Details of one existing maintenance: device info, plan name, instruction and material texts,
 * checklist items, image URLs starting as an empty list, and the problems text.
 */
#region USINGS

using ZalleVia.Entities;
using ZalleVia.Modules.Devices;
using System.Collections.Generic;

#endregion

namespace ZalleVia.Modules.Maintenance.Models
{
    public class MaintenanceDetailDto
    {
        public DeviceInfoDto DeviceDetail { get; set; }
        public string PlanName { get; set; }
        public string MaintenanceInstructionText { get; set; }
        public string ListOfMaterials { get; set; }
        public List<CheckListDto> CheckList { get; set; }
        public IList<ImageUrlItem> ImageUrls { get; set; } = new List<ImageUrlItem>();
        public string FindedProblems { get; set; }

        public bool ValidateCheckList()
        {
            // Runs Validate on each item without stopping at the first failure and returns false
            // if any item fails. A null or empty CheckList returns true.
            var isValid = true;
            if (CheckList != null)
            {
                foreach (var checkList in CheckList)
                {
                    if (!checkList.Validate())
                    {
                        isValid = false;
                    }
                }
            }

            return isValid;
        }
    }
}
