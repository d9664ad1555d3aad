/*
 * A view page that creates its UnpaidInvoiceViewModel on construction and declares the
 * "UnPaidInvoice" authority code without the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.UnpaidInvoices
{
    public class UnpaidInvoiceViewBase : BaseViewPage
    {
        public UnpaidInvoiceViewBase() : base()
        {
            InitViewModel<UnpaidInvoiceViewModel>();
        }

        /// <summary>
        /// The array holds one element with the enum's default value, and each read of the property
        /// builds a new array.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "UnPaidInvoice";

        public override bool UseAuthorityControlTemplate => false;
    }
}
