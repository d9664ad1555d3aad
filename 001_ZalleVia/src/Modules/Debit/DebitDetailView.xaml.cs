using System.CodeDom.Compiler;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DebitDetailView : DebitDetailViewBase
    {
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private DebitDetailViewBase DebitDetailRoot;
        
        public DebitDetailView (string externalId)
            : base(new TypedParameter(typeof(string), externalId))
		{
			InitializeComponent();
		}
    }
}
