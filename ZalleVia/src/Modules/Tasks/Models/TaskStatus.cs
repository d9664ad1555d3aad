/*
 * Task states, with explicit values and Waiting as 0.
 */
using System.Threading.Tasks;

namespace ZalleVia.Modules.Tasks.Models
{
    public enum TaskStatus
    {
        Waiting = 0,
        Completed = 1,
        Canceled = 2,
    }
}
