/*
 * Fault priorities run from Critical at 1 to Low at 4, with None at 0.
 */
namespace ZalleVia.Modules.Fault.Models
{
    /// <summary>
    /// Faults Priorities
    /// </summary>
    public enum FaultPriority
    {
        None = 0,
        Critical = 1,
        High = 2,
        Normal = 3,
        Low = 4
    }
}
