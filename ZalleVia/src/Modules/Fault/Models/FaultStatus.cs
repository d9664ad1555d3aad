
/*
 * Defines the fault workflow statuses and the tag kinds; None is 0 in both, so unset values read
 * as None.
 */
namespace ZalleVia.Modules.Fault.Models
{
    public enum FaultStatus
    {
        None = 0,
        Forwarded = 1,
        Pending = 2,
        Reviewed = 3,
        Continues = 4,
        Completed = 5,
        ReplacementRequired = 6
    }

    public enum TagType {
        None = 0,
        Device = 1,
        Tour = 2,
    }
}
