/*
 * Drives a paged list of audit records. The constructor creates an empty collection and calls
 * Init, which wires the commands and then starts the base LoadData with LoadListItems as the
 * loader. Each load fetches the page for the current PageNumber from the service and passes the
 * result to ControlServiceResult. On success it updates EndOfPage and appends the items. Both
 * commands open the audit record page, with an empty id for a new record or the selected item's
 * ExternalId for an existing one.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.Audit.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Audit
{
    public class AuditListPageViewModel : BaseViewModel, IListPagination
    {
        private ObservableRangeCollection<AuditListDto> _audits;
        private readonly IAuditService Service;

        public ObservableRangeCollection<AuditListDto> Audits
        {
            get { return _audits; }
            set
            {
                _audits = value;
                OnPropertyChanged(nameof(Audits));
            }
        }
        public ICommand NewAuditCommand { get; set; }
        public ICommand AuditDetailCommand { get; set; }

        public AuditListPageViewModel(Page currentPage, IAuditService service) : base(currentPage)
        {
            this.Service = service;

            // Created before Init so that LoadListItems always has a collection to append to.
            Audits = new ObservableRangeCollection<AuditListDto>();

            Init();
        }

        /// <summary>
        /// Async void lets the constructor start loading without awaiting, so the constructor
        /// returns before the first page arrives.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems);
        }

        public override void InitCommands()
        {
            NewAuditCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new CreateAuditRecordPage(""), true);
            });

            AuditDetailCommand = new CustomCommand(async (e) =>
            {
                // Parameters that are not AuditListDto are ignored and no navigation happens.
                if (e is AuditListDto audit)
                    await NavigationManager.NavigateTo(new CreateAuditRecordPage(audit.ExternalId), true);
            });
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetAuditList(PageNumber);
            await ControlServiceResult(result);

            if (result.Success)
            {
                // EndOfPage is passed by reference so the result can update the shared pagination
                // flag.
                result.CheckIsLastPage(ref EndOfPage);
                // Items are appended rather than replaced, so rows from earlier pages stay in the
                // list.
                Audits.AddRange(result.Data);
            }
        }
    }
}
