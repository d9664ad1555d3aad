/*
 * Page base that builds a ControlQuestionCreateViewModel from the given Autofac parameters and
 * ties its navigation rights to the "ControlLists" authority code.
 */
using ZalleVia.Core.View;
using Autofac;
using Autofac.Core;
using System;

namespace ZalleVia.Modules.ControlList
{
    public class ControlQuestionCreatePageBase : BaseViewPage
    {
        public ControlQuestionCreatePageBase(params NamedParameter[] parameters) => InitViewModel<ControlQuestionCreateViewModel>(parameters);

        public override Modules.Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Modules.Menu.MenuAuthority[1];
        public override String AuthorityCode => "ControlLists";
        public override bool UseAuthorityControlTemplate => true;
    }
}
