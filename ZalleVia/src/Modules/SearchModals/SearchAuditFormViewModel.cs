/*
 * Loads audit forms into a bindable list and keeps a second, unfiltered copy so that searches can
 * filter by name. The constructor sets up both lists and then calls Init. Init builds the commands
 * and hands LoadListItems to the base LoadData. Choosing a form closes the modal and broadcasts
 * the chosen form as an event.
 */
using ZalleVia.Modules.Audit.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Threading.Tasks;
using ZalleVia.Core.Base;

namespace ZalleVia.Modules.SearchModals
{
    public class SearchAuditFormViewModel : ZalleVia.Core.ViewModel.BaseViewModel
    {
        private MvvmHelpers.ObservableRangeCollection<ZalleVia.Modules.Audit.Models.AuditFormDto> _auditForms;
        private readonly IAuditService Service;
        string SearchText { get; set; }
        /// <summary>
        /// Holds every loaded form without filtering, so each search rebuilds AuditForms from the
        /// full set and a wider search can bring back items that a narrower one removed.
        /// </summary>
        List<AuditFormDto> OriginalAuditForms { get; set; }
        public MvvmHelpers.ObservableRangeCollection<ZalleVia.Modules.Audit.Models.AuditFormDto> AuditForms
        {
            get => _auditForms;
            set
            {
                _auditForms = value;
                OnPropertyChanged(nameof(AuditForms));
            }
        }

        public System.Windows.Input.ICommand? TabbedCommand { get; set; }
        public System.Windows.Input.ICommand? PopupModalCommand { get; set; }
        public System.Windows.Input.ICommand? SearchCommand { get; set; }
        public SearchAuditFormViewModel(Page currentPage, IAuditService service) : base(currentPage)
        {
            Service = service;
            OriginalAuditForms = new List<AuditFormDto>();
            AuditForms = new ObservableRangeCollection<AuditFormDto>();

            Init();
        }
        /// <summary>
        /// The constructor calls this without awaiting it, so the constructor returns before the
        /// service call finishes.
        /// </summary>
        public async void Init()
        {
            InitCommands();

            await LoadData(true, true,
                LoadListItems);
        }
        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(async (e) =>
            {
                await NavigationManager.PopModalAsync();
                // The modal is closed first in every case; a parameter that is not an AuditFormDto
                // only closes it.
                if (e is AuditFormDto data)
                {
                    ZalleVia.Utility.Event.Send("CreateAuditRecordAuditFormSelect", data);
                }
            });
            PopupModalCommand = new CustomCommand(async (e) =>
            {
                await NavigationManager.PopModalAsync();

            });
            SearchCommand = new CustomCommand(async (e) =>
            {
                string text = e as string;
                if (text is not null)
                {
                    IsSearchRunning = true;
                    // The 500 ms wait comes before SearchText is stored and the list is rebuilt.
                    await Task.Delay(500);
                    SearchText = text;
                    AuditForms.Clear();
                    // Lower-casing both sides makes the match case-insensitive, so "safe" matches
                    // "Fire Safety". An empty search matches every form and restores the full
                    // list.
                    var filtredList = OriginalAuditForms.Where(c => c.Name.ToLower().Contains(SearchText.ToLower()));
                    AuditForms.AddRange(filtredList);

                    IsSearchRunning = false;
                }
            });
            base.InitCommands();
        }
        public async Task LoadListItems()
        {
            var result = await Service.GetAuditForms();
            await ControlServiceResult(result);
            if (result.Success)
            {
                // EndOfPage is a base-class field, and it is updated here through ref.
                result.CheckIsLastPage(ref EndOfPage);
                // The new data is appended to both lists rather than replacing them, so the two
                // stay in step.
                AuditForms.AddRange(result.Data);
                OriginalAuditForms.AddRange(result.Data);
            }
        }
    }
}
