/*
 * Request shapes for submitting a tour, nested from the tour, to each control point, to its
 * questions, to their answers. The tour carries an id and a note; each point carries its status,
 * arrival time and note; each answer carries its id and whether it is selected.
 */
using System;
using System.Collections.Generic;

namespace ZalleVia.Modules.Tours.Models
{
    public class TourPostDto
    {
        public string ExternalId { get; set; }
        
        /// <summary>
        /// TourInfoDto.ToPost fills this with a deferred query, so the points are read only when it
        /// is enumerated, for example during serialization.
        /// </summary>
        public IEnumerable<ControlPointPostDto> ControlPoints { get; set; }
        public string Note { get; set; }
    }
    
    public class ControlPointPostDto
    {
        public string ExternalId { get; set; }
        public ControlPointStatus Status { get; set; }
        public DateTime? ArrivalTime { get; set; }
        public string Note { get; set; }
        public IEnumerable<QuestionPostDto> ControlQuestions { get; set; }
    }

    public class QuestionPostDto
    {
        public string ExternalId { get; set; }
        public IEnumerable<AnswerPostDto> Answers { get; set; }
    }

    public class AnswerPostDto
    {
        public string ExternalId { get; set; }
        public bool IsSelected { get; set; }
    }
    
}
