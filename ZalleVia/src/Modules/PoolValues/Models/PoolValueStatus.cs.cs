/*
 * Pool value states run from Safe at 0 to Danger at 2.
 */
namespace ZalleVia.Modules.PoolValues.Models
{
    public enum PoolValueStatus
    {
        Safe = 0,
        Warning = 1,
        Danger = 2
    }
}
