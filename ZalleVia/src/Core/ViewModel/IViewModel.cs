/*
 * Contract for view models that expose access-level flags and authorization text.
 */
namespace ZalleVia.Core.ViewModel
{
    public interface IViewModel
    {
        bool HasInsertAccess { get; set; }
        bool HasFullAccess { get; set; }
        string AuthorizationText { get; set; }
    }
}
