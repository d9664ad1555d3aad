/*
 * A member-less, non-generic class that fixes ContentBasePage's type argument to
 * AuditFillingViewModel.
 */
namespace ZalleVia.Modules.Audit
{
    public class AuditFillingPageBase : ContentBasePage<AuditFillingViewModel>
    {
    }
}
