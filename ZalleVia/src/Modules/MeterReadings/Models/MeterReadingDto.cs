/*
 * Summary row for one meter reading in a list, with display names, serial number, lock state and
 * reading time but no reading value.
 */
using System;

namespace ZalleVia.Modules.MeterReadings.Models
{
  public class MeterReadingDto
  {
    public string ExternalId { get; set; }

    public string ApartmentName { get; set; }

    public string TypeName { get; set; }

    public string SerialNumber { get; set; }

    public bool IsLocked { get; set; }

    public DateTime ReadingDate { get; set; }

    public string PersonnelName { get; set; }
  }
}
