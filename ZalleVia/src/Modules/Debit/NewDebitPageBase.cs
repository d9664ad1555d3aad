/*
 * Page base that creates a NewDebitPageViewModel with no constructor parameters. It declares its
 * authority settings: the code "DebitEntry", the authority control template turned on, and
 * OnlyRead and UnAuthority listed as the types not allowed to navigate here.
 */
using System;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac.Core;

namespace ZalleVia.Modules.Debit
{
    public class NewDebitPageBase : BaseViewPage
    {
        public NewDebitPageBase()
        {
            InitViewModel<NewDebitPageViewModel>(Array.Empty<ConstantParameter>());
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.OnlyRead, MenuAuthority.UnAuthority };
        public override string AuthorityCode {get
            {
                return "DebitEntry";
            }
        }
        public override bool UseAuthorityControlTemplate => true;
    }
}
