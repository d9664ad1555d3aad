/*
 * Holds one answer of a question, with IsSelected flagging it as chosen.
 */
namespace ZalleVia.Modules.Tours.Models
{
    public class AnswerDto
    {
        public string ExternalId { get; set; }
        public string Title { get; set; }
        public bool IsSelected { get; set; }
    }
}
