/*
 * Drives a detail screen for one bank's group of transactions, taken from a bank overview list.
 * The user can step between the groups that still hold transactions, approve or remove single rows
 * (reported back through events), and delete every row in the group through the bank service.
 * CurrentTransaction and BankOverview are the shared state. UpdateNavigationProperties finds where
 * the current group sits among the non-empty groups and sets the previous/next button flags.
 * SetRemoveAllButtonStatus runs whenever CurrentTransaction is assigned.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Bank
{
    public class BankDetailViewModel : BaseViewModel
    {
        #region Initialize

        public IBankService BankService
        {
            get;
            set;
        }

        private BankTransactionsDto currentTransaction;
        /// <summary>
        /// The setter also refreshes the remove-all flag, so switching banks updates that button
        /// with no separate call.
        /// </summary>
        public BankTransactionsDto CurrentTransaction
        {
            get
            {
                return currentTransaction;
            }
            set
            {
                currentTransaction = value;
                OnPropertyChanged(nameof(CurrentTransaction));
                SetRemoveAllButtonStatus();
            }
        }

        private bool isRemoveAllButtonDisabled;
        public bool IsRemoveAllButtonDisabled
        {
            get
            {
                return isRemoveAllButtonDisabled;
            }
            set
            {
                isRemoveAllButtonDisabled = value;
                OnPropertyChanged(nameof(IsRemoveAllButtonDisabled));
            }
        }

        public BankOverview BankOverview
        {
            get;
            set;
        }

        private int bankCount;
        public int BankCount
        {
            get
            {
                return bankCount;
            }
            set
            {
                bankCount = value;
                OnPropertyChanged(nameof(BankCount));
            }
        }

        /// <summary>
        /// BankOverview must be assigned before UpdateNavigationProperties runs, because that
        /// method dereferences it. BankCount counts only groups with at least one transaction, and
        /// is 0 when Overview is null.
        /// </summary>
        public BankDetailViewModel(BankTransactionsDto transaction, BankOverview bankOverview, Page currentPage, IBankService service):base(currentPage)
        {
            CurrentTransaction = transaction;
            BankOverview = bankOverview;
            BankService = service;
            UpdateNavigationProperties();
            BankCount = BankOverview.Overview?.Count(c => c.BankTransactions.Any()) ?? 0;
            
            // When a row is approved elsewhere, it is dropped from the current group and the
            // counts, button and navigation are refreshed. A group emptied this way leaves the
            // filtered list. For example, with three groups, emptying the one at index 1 leaves
            // ItemsCount at 2 and CurrentItemIndex at -1, so Previous is disabled and Next goes to
            // index 0.
            Event.Subscribe<BankTransactionsRow>("BankDetailTransactionRowApprove",row=> {
                if (row != null)
                {
                    CurrentTransaction.BankTransactions.Remove(row);
                    CurrentTransaction.TransactionCountChanged();
                    SetRemoveAllButtonStatus();
                    UpdateNavigationProperties();
                    ShowSuccessToast(AppResources.BankDetailViewModel_HareketOnaylandi, TimeSpan.FromSeconds(3));
                }
            });

            // Same steps as the approve handler, but with a removal toast. Both handlers ignore
            // null rows.
            Event.Subscribe<BankTransactionsRow>("BankDetailTransactionRowRemove", row => {
                if (row != null)
                {
                    CurrentTransaction.BankTransactions.Remove(row);
                    CurrentTransaction.TransactionCountChanged();
                    SetRemoveAllButtonStatus();
                    UpdateNavigationProperties();
                    ShowSuccessToast(AppResources.BankDetailViewModel_HareketSilindi, TimeSpan.FromSeconds(3));
                }
            });

            Init();
        }

        private void Init()
        {
            InitCommands();
        }
        #endregion

        public override void InitCommands()
        {
            RemoveAllTransactionCommand=new CustomCommand(async () =>await LoadData(true, false,RemoveAllTransaction));
            CancelPopupCommand = new CustomCommand(async () => await CurrentPage.Navigation.PopAllPopupCustom());
            // The current row count is formatted into the confirmation text. Confirming runs
            // RemoveAllTransactionCommand, and cancelling closes all open popups.
            ShowRemoveAllTransactionPopup = new CustomCommand(async () => {
                var transactionCount = CurrentTransaction.BankTransactions.Count;
                await ShowActionPopup(string.Format(AppResources.BankDetailViewModel_IliskilendirilmisTumHareketleriSilmek, transactionCount), AppResources.BankDetailViewModel_Eminim, AppResources.NfcManager_Iptal, "InformationIcon.svg", RemoveAllTransactionCommand, CancelPopupCommand, "", "", true, true);
            });

            // The non-empty list is rebuilt on each press, so CurrentItemIndex must match it. At
            // the last index, for example index 2 of 3, the test 3 < 3 fails and the view stays on
            // the last group. If no groups remain, CurrentTransaction becomes null.
            NextBankCommand = new CustomCommand(() => {
                var stations = BankOverview.Overview.Where(c => c.BankTransactions.Any()).ToList();
                CurrentTransaction = CurrentItemIndex + 1 < stations.Count ? stations[CurrentItemIndex + 1] : stations.LastOrDefault();
                UpdateNavigationProperties();
            });        
            
            // Index 0, or -1 after the current group was emptied, falls back to the first
            // non-empty group.
            PreviousBankCommand = new CustomCommand(() => {
                var stations = BankOverview.Overview.Where(c => c.BankTransactions.Any()).ToList();
                CurrentTransaction = CurrentItemIndex - 1 >=0 ? stations[CurrentItemIndex - 1] : stations.FirstOrDefault();              
                UpdateNavigationProperties();
            });         
            
            // Only a tapped BankTransactionsRow opens the category screen, together with its
            // parent group; any other parameter is ignored.
            TabbedCommand = new CustomCommand(async (e) => {
                if (e is BankTransactionsRow selectedExpense)
                    await NavigationManager.NavigateTo(new BankCategories(selectedExpense, CurrentTransaction), true);
            });

            base.InitCommands();
        }

        public ICommand RemoveAllTransactionCommand
        {
            get;
            set;
        }
        public ICommand CancelPopupCommand
        {
            get;
            set;
        }
        public ICommand ShowRemoveAllTransactionPopup
        {
            get;
            set;
        }
        public ICommand NextBankCommand
        {
            get;
            set;
        }
        public ICommand PreviousBankCommand
        {
            get;
            set;
        }
        public ICommand TabbedCommand
        {
            get;
            set;
        }

        private bool disabledPreviousBankButton;
        public bool DisabledPreviousBankButton
        {
            get
            {
                return disabledPreviousBankButton;
            }
            set
            {
                disabledPreviousBankButton = value;
                OnPropertyChanged(nameof(DisabledPreviousBankButton));
            }
        }

        private bool disabledNextBankButton;
        public bool DisabledNextBankButton
        {
            get
            {
                return disabledNextBankButton;
            }
            set
            {
                disabledNextBankButton = value;
                OnPropertyChanged(nameof(DisabledNextBankButton));
            }
        }

        private int ItemsCount
        {
            get;
            set;
        }

        /// <summary>
        /// Position within the non-empty groups only. It is -1 when the current group is not among
        /// them or Overview is null. It is set only by UpdateNavigationProperties.
        /// </summary>
        private int CurrentItemIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Must be re-run after every change to CurrentTransaction or to a group's rows, because
        /// both buttons and the next/previous commands rely on these cached values.
        /// </summary>
        private void UpdateNavigationProperties()
        {
            ItemsCount = BankOverview.Overview?.Count(c => c.BankTransactions.Any()) ?? 0;
            CurrentItemIndex = BankOverview.Overview?.Where(c => c.BankTransactions.Any()).ToList().FindIndex(c => c == CurrentTransaction) ?? -1;
            DisabledPreviousBankButton = CurrentItemIndex < 1;
            // With three groups, index 0 disables Previous and index 2 disables Next. When the
            // index is -1, Next stays enabled unless no groups remain.
            DisabledNextBankButton = CurrentItemIndex >= ItemsCount - 1;
        }

        /// <summary>
        /// The button is disabled when there is no current group, when its row list is null, or
        /// when the list is empty.
        /// </summary>
        private void SetRemoveAllButtonStatus()
        {
            if (CurrentTransaction != null && CurrentTransaction.BankTransactions != null)
            {
                IsRemoveAllButtonDisabled = !CurrentTransaction.BankTransactions.Any();
                return;
            }
            IsRemoveAllButtonDisabled = true;
        }

        public async Task RemoveAllTransaction()
        {
            // An empty group shows an error popup without calling the service.
            if (!CurrentTransaction.BankTransactions.Any())
            {
                await ShowErrorInformationPopup(AppResources.BankDetailViewModel_SilinecekBankaHareketiBulunmuyor);
                return;
            }

            // Every row's external id is sent. The service answers with the ids it actually
            // deleted.
            var serviceResult = await BankService.RemoveAllTransaction(CurrentTransaction.BankTransactions.Select(c => c.BankTransactionExternalId).ToList());
            // The generic result check finishes before Success is examined.
            await ControlServiceResult(serviceResult);

            if (serviceResult.Success)
            {
                if (serviceResult.Data!=null && serviceResult.Data.Any())
                {
                    try
                    {
                        // Only rows the service confirmed are removed locally. For example, if A,
                        // B and C are sent and A and C come back, row B stays and the remove-all
                        // button stays enabled.
                        var silinenler = CurrentTransaction.BankTransactions?.Where(c => serviceResult.Data.Contains(c.BankTransactionExternalId)).ToList();
                        CurrentTransaction.BankTransactions?.RemoveRange(silinenler);
                        SetRemoveAllButtonStatus();
                        UpdateNavigationProperties();
                        CurrentTransaction.TransactionCountChanged();
                    }
                    catch { }
                }
                // The success popup appears whenever Success is true, even if no ids came back.
                await ShowSuccessInformationPopup(serviceResult.Message);
            }
        }
    }
}
