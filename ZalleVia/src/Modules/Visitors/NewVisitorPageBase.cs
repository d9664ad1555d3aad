/*
 * Base for the new-visitor page: its constructor builds a NewVisitorViewModel from the given
 * Autofac parameters, and it reports the "Visitors" authority code without the authority control
 * template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using Xamarin.Forms;

namespace ZalleVia.Modules.Visitors
{
    public class NewVisitorPageBase : BaseViewPage
    {
        /// <summary>
        /// A one-element array holding the default MenuAuthority value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public NewVisitorPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<NewVisitorViewModel>(parameters);
        }


        public override string AuthorityCode
        {
            get
            {
                return "Visitors";
            }
        }

        public override bool UseAuthorityControlTemplate
        {
            get
            {
                return false;
            }
        }
    }
}
