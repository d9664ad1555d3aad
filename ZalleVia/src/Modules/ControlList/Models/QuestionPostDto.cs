/*
 * Question payload that ToPost builds; Answers starts as an empty list, so a question without
 * answers serializes an empty array, not null.
 */
using ZalleVia.Core.Base;

using System.Collections.Generic;

namespace ZalleVia.Modules.ControlList.Models
{
    public class QuestionPostDto : BindableBase
    {
        public string Title { get; set; }


        public bool IsRequired { get; set; }

        public QuestionType Type { get; set; }

        public List<AnswerPostDto> Answers { get; set; }

        public QuestionPostDto() 
        {
            Answers = new List<AnswerPostDto>();
        }
    }
}
