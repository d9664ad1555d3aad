/*
 * View model for the main page that adds nothing to BaseViewModel beyond handing it the given
 * page.
 */
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Main;
using Xamarin.Forms;

namespace ZalleVia.Modules.Main
{
    public class MainPageViewModel : BaseViewModel
    {
        public MainPageViewModel(Page currentPage) : base(currentPage) {

        }
    }
}
