/*
 * Holds the criteria picked on the shipment filter screen, all nullable, so an unset criterion is
 * null. Clear resets every criterion to null and IsFiltered to false.
 */
using ZalleVia.Entities;
using ZalleVia.Modules.Persons.Models;
using System;

namespace ZalleVia.Modules.IncomingShipment.Models
{
    public class ShipmentFilterDto
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public PersonListDto Person { get; set; }
        public KeyValueDto Status { get; set; }
        public bool IsFiltered { get; set; }

        public void Clear()
        {
            Person = null;
            Status = null;
            StartDate = null;
            EndDate = null;
            IsFiltered = false;
        }
    }
}
