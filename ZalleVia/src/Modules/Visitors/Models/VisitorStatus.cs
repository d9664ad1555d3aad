/*
 * Visitor states, with None as the zero default value.
 */
namespace ZalleVia.Modules.Visitors.Models
{
    public enum VisitorStatus
    {
        None = 0,
        Active = 1,
        Waiting = 2,
        Exited = 3,
    }
}
