/*
 * A view page base that builds an AssociatedPersonViewModel from caller-supplied Autofac
 * parameters and declares its authority settings under the code "Person".
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Persons
{
    public class AssociatedPersonBase : BaseViewPage
    {
        public AssociatedPersonBase(params TypedParameter[] param)
        {
            // Passes all parameters on unchanged.
            InitViewModel<AssociatedPersonViewModel>(param);
        }

        /// <summary>
        /// Holds only the default MenuAuthority value, in a new array on each read.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[]
        {
            default(MenuAuthority)
        };

        public override string AuthorityCode
        {
            get => "Person";
        }

        public override bool UseAuthorityControlTemplate => true;
    }
}
