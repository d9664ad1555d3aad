/*
 * View model for the audit result page: holds the result passed at construction, notifies bindings
 * when it is replaced, and exposes a command that leaves for the audit list.
 */
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Audit.Models;
using ZalleVia.Utility;
using Xamarin.Forms;

namespace ZalleVia.Modules.Audit
{
    public class AuditResultPageViewModel : BaseViewModel
    {
        private AuditResultDto _auditResultDto;
        public AuditResultDto AuditResult
        {
            get => _auditResultDto;
            set
            {
                _auditResultDto = value;
                // Notifies on every assignment, even when the same instance is set again.
                OnPropertyChanged(nameof(AuditResult));
            }
        }
        public ICommand ReturnAuditListCommand { get; set; }

        public AuditResultPageViewModel(Page currentPage, AuditResultDto auditResult) : base(currentPage)
        {
            AuditResult = auditResult;
            Init();
        }

        public void Init()
        {
            InitCommands();
        }
        public override void InitCommands()
        {
            base.InitCommands();

            ReturnAuditListCommand = new CustomCommand(async () =>
            {
                // Clears the stack down to its root before pushing a fresh list page, so back
                // navigation will not return here.
                await NavigationManager.PopToRootAndPushAsync(new AuditListPage(), false);
            });
        }
    }
}
