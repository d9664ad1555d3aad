/*
 * Page that creates a SelectControlPointViewModel from the Autofac named parameters passed in and
 * gives BaseViewPage its authority settings: the code "ControlPoints", with the authority control
 * template turned on.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using ZalleVia.Core.Service;
using Xamarin.Forms;
using ControlPointDto = ZalleVia.Modules.ControlPoints.Models.ControlPointDto;

namespace ZalleVia.Modules.ControlPoints
{
    public class SelectControlPointPageBase : BaseViewPage
    {
        public SelectControlPointPageBase(params NamedParameter[] param)
        {
            this.InitViewModel<SelectControlPointViewModel>(param);
        }

        /// <summary>
        /// A one-element array holding MenuAuthority's default value, built again on each read.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "ControlPoints";

        public override bool UseAuthorityControlTemplate => true;
    }

}
