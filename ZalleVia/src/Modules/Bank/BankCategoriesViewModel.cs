/*
 * Backs a page for splitting one bank transaction across a chosen person's apartment categories
 * and then approving or removing it. The constructor stores the row and its parent transaction,
 * builds the commands, and then resets the navigation state for the current row. Picking a person,
 * either from the row's related profile or from the search modal, loads that person's apartments
 * through the bank service into ApartmentList. Each edit to a typed amount reruns
 * ValueChangedCommand, which compares the sum with the row amount and enables approval only on an
 * exact match. Next and previous step through the parent's rows and clear the loaded state each
 * time.
 */
using ZalleVia.Core;
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using MvvmHelpers;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Bank
{
	public class BankCategoriesViewModel : ZalleVia.Core.ViewModel.BaseViewModel
	{
		private readonly IBankService BankService;
		public ObservableRangeCollection<BankTransactionDetailRow> ApartmentList { get; set; } = new ObservableRangeCollection<BankTransactionDetailRow>();

		/// <summary>
		/// True when the category already has a typed amount, has a positive Value, or has no
		/// external id.
		/// </summary>
		public Func<object, bool> HidePredicate { get; set; } = (c) => (((VoucherCategories)c).InternalValueForPost.Value > 0 || ((VoucherCategories)c).Value > 0 || string.IsNullOrEmpty(((VoucherCategories)c).VoucherCategoryExternalId));
		public Func<object, bool> ShowPredicate { get; set; } = (c) => true;
		/// <summary>
		/// Orders categories by their Value.
		/// </summary>
		public Func<object, object> InitOrderPredicate { get; set; } = (c) => ((VoucherCategories)c).Value;

		public BankCategoriesViewModel(BankTransactionsRow currentTransactionRow, BankTransactionsDto transaction, Page currentPage, IBankService service) : base(currentPage)
		{
			BankService = service;
			// The rows must be set before InitCommands, because UpdateNavigationProperties reads
			// both of them.
			CurrentTransactionRow = currentTransactionRow;
			CurrentTransaction = transaction;
			InitCommands();
			Init();
		}

		#region Actions
		/// <summary>
		/// Loads the row's related person when it has a usable id, and otherwise leaves approval
		/// disabled until a person is chosen.
		/// </summary>
		private void AttachRelatedProfile()
		{
			if (CurrentTransactionRow.RelatedProfile != null && !string.IsNullOrEmpty(CurrentTransactionRow.RelatedProfile.ProfileExternalId))
			{
				// An all-zero GUID counts as no profile, and the command check covers a call made
				// before InitCommands has assigned it.
				if (CurrentTransactionRow.RelatedProfile.ProfileExternalId != Guid.Empty.ToString() && UserBankDetailCommand != null)
				{
					UserBankDetailCommand.Execute(new PersonListDto() { ExternalId = CurrentTransactionRow.RelatedProfile.ProfileExternalId, FullName = CurrentTransactionRow.RelatedProfile.FullName });
					return;
				}
			}
			ApproveButtonIsDisabled = true;
		}

		public void Init()
		{
		}

		/// <summary>
		/// Callback handed to the SearchUser modal, and it is ignored unless the selection is a
		/// PersonListDto.
		/// </summary>
		public void OnPersonSelect(object e)
		{
			if (e is PersonListDto person)
			{

				UserBankDetailCommand?.Execute(person);
			}
		}
		#endregion

		#region Commands

		public override void InitCommands()
		{
			TabbedCommand = new CustomCommand(() =>
			{
			});

			ApproveTransactionCommand = new CustomCommand(async () =>
			{
				await LoadData(true, false, ApproveTransaction);
			});

			RemoveTransactionCommand = new CustomCommand(async () =>
			{
				await LoadData(true, false, RemoveTransaction);
			});

			CancelPopupCommand = new CustomCommand(async () =>
			{
				await CurrentPage.Navigation.PopAllPopupCustom();
			});
			// Asks for confirmation first, and choosing the confirm button runs
			// RemoveTransactionCommand, while choosing cancel closes the popup.
			ShowRemoveTransactionPopup = new CustomCommand(async () =>
			{
				await ShowActionPopup(AppResources.BankCategoriesViewModel_BankaHareketiniSilmekIstediginizden, AppResources.BankDetailViewModel_Eminim, AppResources.NfcManager_Iptal, "InformationIcon.svg", RemoveTransactionCommand, CancelPopupCommand);
			});

			UserBankDetailCommand = new Command(async (e) =>
			{
				if (e is PersonListDto person)
				{
					SelectedUser = person;
					// Clearing first means no apartments from the previous person remain if the
					// load fails.
					ApartmentList.Clear();
					await LoadData(true, false, GetUserBankDetail);
				}
			});

			NavigateToUserCommand = new Command(async () =>
			{
				await NavigationManager.PushModalAsync(new SearchUser(OnPersonSelect, false, true, false, false, false, false, null));
			});

			NextBankCommand = new CustomCommand(() =>
			{
				// Uses the index saved by the last UpdateNavigationProperties, and assigning the
				// row also queues AttachRelatedProfile.
				var nextTransactionItem = CurrentTransaction.BankTransactions.ElementAt(CurrentItemIndex + 1);
				CurrentTransactionRow = nextTransactionItem;
				UpdateNavigationProperties();
			});

			PreviousBankCommand = new CustomCommand(() =>
			{
				var nextTransactionItem = CurrentTransaction.BankTransactions.ElementAt(CurrentItemIndex - 1);
				CurrentTransactionRow = nextTransactionItem;
				UpdateNavigationProperties();
			});

			// Recomputes the typed total from every apartment's categories and sets the status
			// text, colours and approval flag, and it is also run with a null argument just to
			// refresh them.
			ValueChangedCommand = new Command(e =>
			{
				if (e is ValidatableProperty<decimal> valProperty)
				{
					valProperty.Validate();
					valProperty.RaiseValuePropertyChanged();
				}

				TotalAmountUserTyped = ApartmentList.Sum(c => c.Categories.Sum(t => t.InternalValueForPost.Value));

				// With a row amount of 100, a total of 120 shows a surplus of 20, a total of 80
				// shows a shortfall of 20, and only exactly 100 enables approval.
				if (TotalAmountUserTyped > CurrentTransactionRow.Amount)
				{
					// The background uses the text colour's RGB with a low alpha prefix.
					TotalAmountUserTypedBackgroundColor = Color.FromHex("#1Afeb900");
					TotalAmountUserTypedTextColor = Color.FromHex("#feb900");
					TotalAmountUserTypedText = $"{AppResources.BankCategoriesViewModel_FazlaTutar} : {(TotalAmountUserTyped - CurrentTransactionRow.Amount).DecimalToMoney(CurrentTransactionRow.Currency)}";
					ApproveButtonIsDisabled = true;
					return;
				}
				if (TotalAmountUserTyped < CurrentTransactionRow.Amount)
				{
					TotalAmountUserTypedBackgroundColor = Color.FromHex("#1Afb3a2f");
					TotalAmountUserTypedTextColor = Color.FromHex("#fb3a2f");
					TotalAmountUserTypedText = $"{AppResources.BankCategoriesViewModel_EksikTutar} : {(CurrentTransactionRow.Amount - TotalAmountUserTyped).DecimalToMoney(CurrentTransactionRow.Currency)}";
					ApproveButtonIsDisabled = true;
					return;
				}
				TotalAmountUserTypedBackgroundColor = Color.FromHex("#1A4cd964");
				TotalAmountUserTypedTextColor = Color.FromHex("#4cd964");
				TotalAmountUserTypedText = AppResources.BankCategories_TamamiIslendi;
				ApproveButtonIsDisabled = false;
			});

			// Posted to the main thread, so it runs after the constructor has returned and all
			// commands exist.
			Device.BeginInvokeOnMainThread(() => AttachRelatedProfile());
			// Must come after ValueChangedCommand is assigned, because it executes that command.
			UpdateNavigationProperties();
			base.InitCommands();
		}


		public ICommand TabbedCommand { get; set; }

		public ICommand ApproveTransactionCommand { get; set; }

		public ICommand RemoveTransactionCommand { get; set; }

		public ICommand CancelPopupCommand { get; set; }

		public ICommand ShowRemoveTransactionPopup { get; set; }

		public ICommand UserBankDetailCommand { get; set; }

		public ICommand NavigateToUserCommand { get; set; }

		public ICommand NextBankCommand { get; set; }

		public ICommand PreviousBankCommand { get; set; }

		public ICommand ValueChangedCommand { get; set; }
		#endregion Commands

		#region Properties
		private PersonListDto selectedUser;
		public PersonListDto SelectedUser { get => selectedUser; set { selectedUser = value; OnPropertyChanged("SelectedUser"); } }

		private bool approveButtonIsDisabled;
		public bool ApproveButtonIsDisabled { get => approveButtonIsDisabled; set { approveButtonIsDisabled = value; OnPropertyChanged("ApproveButtonIsDisabled"); } }

		private decimal totalAmountUserTyped;
		public decimal TotalAmountUserTyped { get => totalAmountUserTyped; set { totalAmountUserTyped = value; OnPropertyChanged("TotalAmountUserTyped"); } }

		private string totalAmountUserTypedText;
		public string TotalAmountUserTypedText { get => totalAmountUserTypedText; set { totalAmountUserTypedText = value; OnPropertyChanged("TotalAmountUserTypedText"); } }

		private Color totalAmountUserTypedBackgroundColor;
		public Color TotalAmountUserTypedBackgroundColor { get => totalAmountUserTypedBackgroundColor; set { totalAmountUserTypedBackgroundColor = value; OnPropertyChanged("TotalAmountUserTypedBackgroundColor"); } }

		private Color totalAmountUserTypedTextColor;
		public Color TotalAmountUserTypedTextColor { get => totalAmountUserTypedTextColor; set { totalAmountUserTypedTextColor = value; OnPropertyChanged("TotalAmountUserTypedTextColor"); } }

		private BankTransactionsRow currentTransactionRow;
		public BankTransactionsRow CurrentTransactionRow
		{
			get => currentTransactionRow; set
			{
				currentTransactionRow = value;
				OnPropertyChanged("CurrentTransactionRow");
				Device.BeginInvokeOnMainThread(() => AttachRelatedProfile());
			}
		}
		public BankTransactionsDto CurrentTransaction { get; set; }

		private bool disabledPreviousBankButton;
		public bool DisabledPreviousBankButton { get => disabledPreviousBankButton; set { disabledPreviousBankButton = value; OnPropertyChanged("DisabledPreviousBankButton"); } }

		private bool disabledNextBankButton;
		public bool DisabledNextBankButton { get => disabledNextBankButton; set { disabledNextBankButton = value; OnPropertyChanged("DisabledNextBankButton"); } }

		private int ItemsCount { get; set; }
		private int CurrentItemIndex { get; set; }

		/// <summary>
		/// Resets the page for the current row by clearing the apartments and the person,
		/// recomputing the totals, and setting the button flags from the row's position.
		/// </summary>
		private void UpdateNavigationProperties()
		{
			ItemsCount = CurrentTransaction.BankTransactions.Count();
			CurrentItemIndex = CurrentTransaction.BankTransactions.IndexOf(CurrentTransactionRow);
			ApartmentList.Clear();
			SelectedUser = null;
			// With the list now empty the total is 0, so any nonzero row amount shows as a
			// shortfall and approval stays disabled.
			ValueChangedCommand.Execute(null);
			// For example, with 3 rows and index 2, previous is enabled and next is disabled.
			DisabledPreviousBankButton = CurrentItemIndex < 1;
			DisabledNextBankButton = CurrentItemIndex >= (ItemsCount - 1);
		}

		private BankTransactionDetail userBankDetail;
		public BankTransactionDetail UserBankDetail
		{
			get => userBankDetail;
			set
			{
				userBankDetail = value;
				OnPropertyChanged(nameof(UserBankDetail));
			}
		}

		/// <summary>
		/// Requires SelectedUser to be set, which UserBankDetailCommand does before calling it.
		/// </summary>
		public async Task GetUserBankDetail()
		{
			var result = await BankService.GetUserBankDetail(SelectedUser.ExternalId, CurrentTransactionRow.BankTransactionExternalId);
			await ControlServiceResult(result);
			if (result.Success)
			{
				// With no apartments there is nothing to split, so approval is enabled directly
				// and the return skips the total check that would disable it again.
				if (result.Data == null || !result.Data.Apartments.Any())
				{
					ShowSuccessToast(AppResources.BankCategoriesViewModel_SecilenProfilinIliskiliBir, TimeSpan.FromSeconds(3));
					UserBankDetail = result.Data;
					ApproveButtonIsDisabled = false;
					return;
				}
				ApartmentList.Clear();
				// Fills in starting amounts from the row amount before the rows are shown, so the
				// first total check reflects them.
				result.Data.AddDefaultAmounts(currentTransactionRow.Amount);
				foreach (var apartment in result.Data.Apartments)
				{
					apartment.AddValidationRules();
				}
				ApartmentList.AddRange(result.Data.Apartments);
				UserBankDetail = result.Data;
			}
			// Also runs when the call fails, which leaves the empty list showing a shortfall.
			ValueChangedCommand.Execute(null);
		}

		/// <summary>
		/// Does nothing until a person's detail has been loaded, and GetPostObject may return null
		/// to stop the post.
		/// </summary>
		public async Task ApproveTransaction()
		{
			if (UserBankDetail == null || CurrentTransaction == null || SelectedUser == null)
			{
				return;
			}
			var post = UserBankDetail.GetPostObject(CurrentTransactionRow.BankTransactionExternalId, SelectedUser.ExternalId);
			if (post == null)
			{
				return;
			}
			var result = await BankService.ApproveTransactionDetail(post);
			await ControlServiceResult(result);
			if (result.Success)
			{
				// Listeners receive the approved row, and this page is then closed.
				Event.Send("BankDetailTransactionRowApprove", CurrentTransactionRow);
				await NavigationManager.PopAsync();
			}
		}

		public async Task RemoveTransaction()
		{
			// Closes the confirmation popup before calling the service.
			await CurrentPage.Navigation.PopAllPopupCustom();
			var result = await BankService.RemoveTransactionDetail(CurrentTransactionRow.BankTransactionExternalId);
			await ControlServiceResult(result);
			if (result.Success)
			{
				Event.Send("BankDetailTransactionRowRemove", CurrentTransactionRow);
				await NavigationManager.PopAsync();
			}
		}

		#endregion
	}
}
