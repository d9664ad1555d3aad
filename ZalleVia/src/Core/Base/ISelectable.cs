/*
 * Selection flag that an item exposes for reading and setting.
 */
namespace ZalleVia.Core.Base
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
