/*
 * Code-behind for a content page that only loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules
{
    public partial class CheckboxTestPage : ContentPage
    {
        public CheckboxTestPage()
        {
            InitializeComponent();
        }
    }
}
