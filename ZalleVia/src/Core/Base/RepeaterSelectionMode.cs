/*
 * Whether one item or several may be selected at once.
 */
namespace ZalleVia.Core.Base
{
    public enum RepeaterSelectionMode
    {
        Single,
        Multiple
    }
}
