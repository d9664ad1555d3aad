/*
 * Loads the bank overview for a list page and exposes it for binding, with a flag that tells the
 * view when there are no bank entries. The constructor stores the service and calls Init, which
 * wires the commands first and then runs GetData through LoadData. GetData fills BankOverview and
 * ShowBankNotFound from the service result. TabbedCommand opens a bank's detail page, or shows an
 * information popup when that bank has no transactions. ShowBankDifferenceCommand opens a popup
 * bound to one BankDetail.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace ZalleVia.Modules.Bank
{
    public class BankListViewModel : BaseViewModel
    {
        private readonly IBankService Service;
        public BankListViewModel(Page currentPage, IBankService service) : base(currentPage)
        {
            Service = service;
            // Service must be set before this call because GetData uses it. Init is async void, so
            // the constructor returns before the data arrives, and BankOverview stays null until
            // GetData sets it.
            Init();
        }

        private BankOverview bankOverview;

        public BankOverview BankOverview
        {
            get => bankOverview;
            set
            {
                bankOverview = value;
                OnPropertyChanged(nameof(BankOverview));
            }
        }

        private bool showBankNotFound;
        public bool ShowBankNotFound
        {
            get => showBankNotFound;
            set
            {
                showBankNotFound = value;
                OnPropertyChanged(nameof(ShowBankNotFound));
            }
        }
        public ICommand TabbedCommand { get; set; }
        public ICommand ShowBankDifferenceCommand { get; set; }


        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, GetData);
        }

        public override void InitCommands()
        {
            TabbedCommand = new CustomCommand(async (e) =>
            {
                if (e is BankTransactionsDto dto)
                {
                    // A count of 0 or less shows the popup instead of navigating, so the detail
                    // page is only opened for banks that have transactions.
                    if (dto.TransactionCount < 1)
                    {
                        await ShowInformationPopup("InformationIcon.svg",
                            AppResources.BankListViewModel_BankaHareketiBulunmamaktadir, null,null, string.Empty);
                    }
                    else
                    {
                        // The detail view gets the tapped item and the whole overview as it is at
                        // tap time.
                        await NavigationManager.NavigateTo(new BankDetailView(dto,BankOverview), true);
                    }
                }
            });

            ShowBankDifferenceCommand = new CustomCommand(async (e) =>
            {
                if (e is BankDetail dto)
                {
                    var popup = new BankDifferencePopup();
                    // A Binding with path "." and the dto as its source binds BankDetailProperty
                    // to the dto itself, whatever the popup's BindingContext is.
                    popup.SetBinding(BankDifferencePopup.BankDetailProperty, new Binding(".", BindingMode.Default, null, null, null, dto));
                    await CurrentPage.Navigation.PushPopupAsync(popup);
                }
            });

            base.InitCommands();
        }

        public async Task GetData()
        {
            var result = await Service.GetBankOverview();
            await ControlServiceResult(result);
            if (result.Success)
            {
                BankOverview = result.Data;

                // The flag is true when Data is null, Overview is null or Overview is empty; for
                // example, an overview with zero items shows the not-found state. When Success is
                // false, neither property changes and the earlier values stay.
                ShowBankNotFound = result.Data == null || result.Data.Overview == null || !result.Data.Overview.Any();
            }
        }
    }
}
