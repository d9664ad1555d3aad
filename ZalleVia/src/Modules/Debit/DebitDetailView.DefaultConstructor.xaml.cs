/*
 * Gives the debit detail view a parameterless constructor that loads its XAML-defined content.
 */
namespace ZalleVia.Modules.Debit
{
    public partial class DebitDetailView
    {
        public DebitDetailView()
        {
            InitializeComponent();
        }
    }
}
