/*
 * Code-behind for a compiled XAML page; its constructor only loads the markup, and behavior comes
 * from CurrentAccountListBase.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.CurrentAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentAccountList : CurrentAccountListBase
    {
        public CurrentAccountList()
        {
            // Named XAML elements stay null until this call builds the markup.
            InitializeComponent();
        }
    }
}
