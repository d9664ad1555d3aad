using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Bank
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankCategories : BankCategoriesBase
    {

        /// <summary>
        /// Autofac matches each TypedParameter by its declared type, not by the constructor
        /// parameter's name.
        /// </summary>
        public BankCategories(BankTransactionsRow currentTransactionRow,
        BankTransactionsDto transaction) : base(new Autofac.TypedParameter[] { new Autofac.TypedParameter(typeof(BankTransactionsRow), currentTransactionRow), new Autofac.TypedParameter(typeof(BankTransactionsDto), transaction) })
        {
            InitializeComponent();
        }
    }
}
