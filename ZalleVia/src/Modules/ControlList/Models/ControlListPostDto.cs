/*
 * Payload for submitting a control list; the constructor starts ControlQuestions as an empty list
 * rather than null.
 */
using System.Collections.Generic;

namespace ZalleVia.Modules.ControlList.Models
{
    public class ControlListPostDto
    {
        public string Title { get; set; }
        public List<QuestionPostDto> ControlQuestions { get; set; }

        public ControlListPostDto() 
        {
            ControlQuestions = new List<QuestionPostDto>();
        }
    }
}
