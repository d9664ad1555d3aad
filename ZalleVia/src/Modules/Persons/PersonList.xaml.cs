/*
 * Code-behind for a view, derived from PersonelListBase, whose XAML is compiled.
 */
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Persons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonList : PersonelListBase
    {
        public PersonList()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
