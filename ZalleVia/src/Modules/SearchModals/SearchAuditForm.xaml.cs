/*
 * Builds the compiled XAML search audit form, then calls FocusCustom on its search label.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchAuditForm : SearchAuditFormBase
    {
        public SearchAuditForm()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates searchLabel.
            searchLabel.FocusCustom();
        }
    }
}
