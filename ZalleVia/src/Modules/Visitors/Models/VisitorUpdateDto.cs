/*
 * Flat payload that VisitorsService.UpdateVisitor sends with PUT. It has no validation wrappers,
 * so callers fill and check its values before they send it.
 */
using ZalleVia.Core.Base;
using System;

namespace ZalleVia.Modules.Visitors.Models
{
    public class VisitorUpdateDto
    {
        #region Props
        /// <summary>
        /// The PUT goes to the bare api/visitors path, so this field is what tells the server which
        /// visitor to change.
        /// </summary>
        public string ExternalId { get; set; }
        public string FullName { get; set; }
        public string EntranceCardExternalId { get; set; }
        public string AuthorityGroupExternalId { get; set; }
        public bool IsForbiddenUser { get; set; }
        public string IdentificationNumber { get; set; }
        public string DrivingLicenseNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string RelatedPersonExternalId { get; set; }
        public string RelatedApartmentExternalId { get; set; }
        public int ExitWarningId { get; set; }
        public string PlateNumber { get; set; }
        public string VehicleBrandExternalId { get; set; }
        public string VehicleModelExternalId { get; set; }
        public string Description { get; set; }
        public DateTime? EntranceDate { get; set; }
        public DateTime? ExitDate { get; set; }
        #endregion
    }
}
