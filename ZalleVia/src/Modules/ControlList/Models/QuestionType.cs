/*
 * Whether a question accepts one selected answer or several.
 */
namespace ZalleVia.Modules.ControlList.Models
{
    public enum QuestionType
    {
        Selection = 0,
        MultiSelection = 1
    }
}
