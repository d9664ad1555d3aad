/*
 * Data for creating a maintenance: the maintenance, device and checklist identifiers, the
 * checklist items, the problems text, and attached images, which start as an empty list.
 */
#region USINGS

using ZalleVia.Entities;
using ZalleVia.Helper;
using System.Collections.Generic;
using System.Net.Http;

#endregion

namespace ZalleVia.Modules.Maintenance.Models
{
    public class MaintenanceCreateDto : IMultiPartFormDataContent
    {
        public string ExternalId { get; set; }
        public string DeviceExternalId { get; set; }
        public string CheckListExternalId { get; set; }
        public List<CheckListDto> CheckList { get; set; }
        public string FindedProblems { get; set; }
        public IList<ImageItem> ImageBytes { get; set; } = new List<ImageItem>();

        public bool ValidateCheckList()
        {
            // Every item is validated with no early exit, so each item's Validate runs, and false
            // is returned if any fails. A null CheckList counts as valid.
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
