using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// The app's NavigationPage; NavigationManager.SetToMainPage wraps pages in it and
    /// Extensions.RemoveLastPageByCount trims its stack.
    /// </summary>
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage(Page root) : base(root)
        {
        }
    }
}
