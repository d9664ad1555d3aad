/*
 * Code-behind for a view whose XAML markup is compiled at build time.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Personnel
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class PersonnelList
    {
        public PersonnelList()
        {
            // Creates the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
