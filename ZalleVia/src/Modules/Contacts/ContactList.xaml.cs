/*
 * Code-behind whose constructor loads this page's XAML markup, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactList : ContactListBase
    {
        public ContactList()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
