/*
 * Holds the criteria for filtering the tour list. IsFiltered is a stored flag that is not computed
 * from the other fields, and Clear nulls every criterion and sets the flag back to false.
 */
using System;
using ZalleVia.Entities;
using ZalleVia.Modules.Personnel;
using ZalleVia.Modules.TourRoutes.Models;

namespace ZalleVia.Modules.Tours.Models
{
    public class TourFilterDto
    {
        public PersonnelDto Personnel { get; set; }
        public ControlPointDto ControlPoint { get; set; }
        public KeyValueDto Status { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsFiltered { get; set; }

        public void Clear()
        {
            Personnel = null;
            ControlPoint = null;
            Status = null;
            StartDate = null;
            EndDate = null;
            IsFiltered = false;
        }
    }
}
