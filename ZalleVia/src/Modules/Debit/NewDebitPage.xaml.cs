/*
 * Builds the page from its XAML, then gives the expenseList layout its item template for rendering
 * expense entries.
 */
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewDebitPage : NewDebitPageBase
    {
        public NewDebitPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because that call is what assigns the expenseList
            // field from the XAML.
            BindableLayout.SetItemTemplate(expenseList, CreateExpenseItemTemplate());
        }
    }
}
