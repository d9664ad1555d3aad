/*
 * Builds the debit detail page for one record by wrapping its external id in a string-typed
 * Autofac parameter for the base constructor.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DebitDetailView : DebitDetailViewBase
    {
        public DebitDetailView (string externalId)
            : base(new TypedParameter(typeof(string), externalId))
		{
			InitializeComponent();
			// expenseList is only assigned by InitializeComponent, so the row template must be
			// attached after it.
			BindableLayout.SetItemTemplate(expenseList, LoadDataTemplate());
		}
    }
}
