/*
 * Flat counterpart of CompensationDto, with no change notifications or validation wrappers. Rate
 * is an int here instead of a decimal, and the option lists are plain Lists that start empty.
 */
namespace ZalleVia.Modules.Debit
{
    using ZalleVia.Entities;
    using System;
    using System.Collections.Generic;

    public class CompensationPostDto
    {
        public bool Apply { get; set; }

        public DateTime? StartDate { get; set; }

        public int Rate { get; set; }

        public int SelectedCalculatedType { get; set; }

        public int SelectedDateType { get; set; }

        public List<KeyValueDto> CalculateType { get; set; } = new List<KeyValueDto>();

        public List<KeyValueDto> DateType { get; set; } = new List<KeyValueDto>();
    }
}
