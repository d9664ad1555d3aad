using System;
using Xamarin.Forms;
using ZalleVia.Core.ViewModel;

namespace ZalleVia.Modules.Menu
{
    public class MenuOffPageViewModel : BaseViewModel
    {
        /// <summary>
        /// The page the user asked for and may not open.
        /// </summary>
        public Type PageType { get; }

        public MenuOffPageViewModel(Page currentPage, Type pageType) : base(currentPage)
        {
            PageType = pageType;
        }
    }
}
