/*
 * Builds a TicketSendMessageViewModel from the given Autofac parameters and opts into the
 * authority control template under the Ticket code.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;
using MvvmHelpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Utility;
using FFImageLoading.Forms;
using Acr.UserDialogs;

namespace ZalleVia.Modules.Ticket
{
    public class TicketSendMessageBase : BaseViewPage
    {
        public TicketSendMessageBase(params TypedParameter[] parameters)
        { 
            InitViewModel<TicketSendMessageViewModel>(parameters);
        }

        /// <summary>
        /// A new one-element array is returned on each read, holding the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];
        public override string AuthorityCode => "Ticket";
        public override bool UseAuthorityControlTemplate => true;
    }
}
