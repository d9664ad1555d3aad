/*
 * Carries only an answer's title in the payload that ToPost builds.
 */
namespace ZalleVia.Modules.ControlList.Models
{
    public class AnswerPostDto
    {
        public string Title { get; set; }
    }
}
