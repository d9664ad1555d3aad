namespace ZalleVia.Modules.Audit.Models
{
    /// <summary>
    /// Radio is answered with a single choice; Comment and Point have their own templates.
    /// </summary>
    public enum QuestionType
    {
        Radio,
        Comment,
        Point
    }
}
