/*
 * Page built from one transaction and its overview, which go to the base view before the compiled
 * XAML layout loads.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using ZalleVia.CustomControls;
using ZalleVia.Effects;
using ZalleVia.Globalization;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Bank
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class BankDetailView : BankDetailViewBase
	{
		/// <summary>
		/// Both arguments become Autofac TypedParameters, which are matched by declared type rather
		/// than by parameter name.
		/// </summary>
		public BankDetailView (BankTransactionsDto transaction, BankOverview bankOverview)
		    : base (new TypedParameter (typeof(BankTransactionsDto), transaction),
		            new TypedParameter (typeof(BankOverview), bankOverview))
		{
			InitializeComponent ();
		}
	}
}
