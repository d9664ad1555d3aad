/*
 * Declares a single asynchronous method whose result is a string.
 */
namespace Manager.CustomControls
{
    using System.Threading.Tasks;

    public interface IVideoPicker
    {
        Task<string> GetVideoFileAsync();
    }
}
