/*
 * Builds a page whose view model is a BankCategoriesViewModel made from the given Autofac
 * parameters, and declares the "Bank" authority code and use of the authority control template.
 */
using Autofac;

using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Bank
{

    public class BankCategoriesBase : BaseViewPage
    {
        public BankCategoriesBase(params TypedParameter[] parameters)
        {
            InitViewModel<BankCategoriesViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "Bank";

        public override bool UseAuthorityControlTemplate => true;
    }
}
