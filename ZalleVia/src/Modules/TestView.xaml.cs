/*
 * An empty content page whose constructor runs no setup, so no XAML content is loaded.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZalleVia.Core.ViewModel; 

namespace ZalleVia.Modules
{
    public partial class TestView : ContentPage
    {

        public TestView()
        {
        }


    }
}
