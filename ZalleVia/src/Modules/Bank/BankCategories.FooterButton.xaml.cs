/*
 * Adds two private fields and a click handler to BankCategories.
 */
namespace ZalleVia.Modules.Bank
{
    public partial class BankCategories
    {
        bool  isBusy;
        string nodeText;

        void ActionButton_Clicked(System.Object sender, System.EventArgs e)
        {
        }
    }
}
