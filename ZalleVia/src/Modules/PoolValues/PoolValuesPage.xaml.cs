/*
 * Page code-behind whose markup is compiled ahead of time and loaded during construction.
 */
using ZalleVia.CustomControls;
using ZalleVia.Modules.PoolValues.Models;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.PoolValues
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PoolValuesPage: PoolValuesPageBase
    {
        public PoolValuesPage() : base()
        {
            // Builds the XAML content; named element fields stay null before this call.
            InitializeComponent();
        }
    }
}
