using System.Threading.Tasks;

namespace ZalleVia.Utility
{
    /// <summary>
    /// A list view model that loads page PageNumber (pages of 20) on each MoreCommand.
    /// </summary>
    public interface IListPagination
    {
        Task LoadListItems();
    }
}
