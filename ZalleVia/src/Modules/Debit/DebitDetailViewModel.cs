/*
 * Loads one existing debit by its external id and lets the user edit it, remove it and print its
 * receipt. Init builds the commands and validation rules, then runs the loaders through LoadData:
 * fiscal quarters, categories, expense types, site VAT settings, the debit itself and the
 * compensation settings. FillDebitForEdit then copies the loaded debit into the editable state.
 * Expense lines live in ExpenseUserSelectedList and the totals are recomputed after each add or
 * remove. Compensation settings are kept twice: CurrentCompensationInfo is edited in its popup,
 * and CompensationPostDto holds the last saved values that UpdateDebit sends.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.DS;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.CollectionEntry;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.Debit
{
    public class DebitDetailViewModel : ZalleVia.Core.ViewModel.BaseViewModel
    {
        /// <summary>
        /// Popups are created on first use and bound to this view model, so they show and edit its
        /// properties directly.
        /// </summary>
        AddExpensePopup AddExpensePopup;
        InfoExpensePopup InfoExpensePopup;
        CompensationPopup CompensationPopup;

        /// <summary>
        /// Holds the last saved compensation settings. SaveCompensationCommand copies into it,
        /// CancelCompensationPopupCommand restores from it, and UpdateDebit sends it.
        /// </summary>
        CompensationPostDto _compensationPostDto;
        public CompensationPostDto CompensationPostDto
        {
            get
            {
                return _compensationPostDto;
            }
            set
            {
                _compensationPostDto = value;
                OnPropertyChanged(nameof(CompensationPostDto));
            }
        }

        /// <summary>
        /// Compensation settings as edited in the popup. GetCompensationInfo loads it and
        /// FillDebitForEdit overwrites it with the debit's own values.
        /// </summary>
        CompensationDto _currentCompensationInfo;
        public CompensationDto CurrentCompensationInfo
        {
            get
            {
                return _currentCompensationInfo;
            }
            set
            {
                _currentCompensationInfo = value;
                OnPropertyChanged(nameof(CurrentCompensationInfo));
            }
        }

        decimal _totalExpenseAmount;
        public decimal TotalExpenseAmount
        {
            get
            {
                return _totalExpenseAmount;
            }
            set
            {
                _totalExpenseAmount = value;
                OnPropertyChanged(nameof(TotalExpenseAmount));
            }
        }

        decimal _totalVatAmount;
        public decimal TotalVatAmount
        {
            get
            {
                return _totalVatAmount;
            }
            set
            {
                _totalVatAmount = value;
                OnPropertyChanged(nameof(TotalVatAmount));
            }
        }

        decimal _totalAmount;
        public decimal TotalAmount
        {
            get
            {
                return _totalAmount;
            }
            set
            {
                _totalAmount = value;
                OnPropertyChanged(nameof(TotalAmount));
            }
        }

        /// <summary>
        /// Expense line shown by the info popup, set just before that popup opens.
        /// </summary>
        ExpenseItemDto _tappedExpense;
        public ExpenseItemDto TappedExpense
        {
            get
            {
                return _tappedExpense;
            }
            set
            {
                _tappedExpense = value;
                OnPropertyChanged(nameof(TappedExpense));
            }
        }

        /// <summary>
        /// The debit being edited. The Selected* setters below write into its validatable ids, so
        /// it must already be loaded before they are assigned.
        /// </summary>
        DebitDetailDto _newDebitDetail;
        public DebitDetailDto NewDebitDetail
        {
            get
            {
                return _newDebitDetail;
            }
            set
            {
                _newDebitDetail = value;
                OnPropertyChanged(nameof(NewDebitDetail));
            }
        }

        readonly IDebitService DebitService;

        /// <summary>
        /// Receipt data to print. It is set only on the gated device paths in
        /// AddPrintButtonToToolbarItem and UpdateDebit, and a null value makes both print commands
        /// show the not-found error.
        /// </summary>
        DebitReceiptPrintDto PrintDto { get; set; }

        string _expenseDescription;
        public string ExpenseDescription
        {
            get
            {
                return _expenseDescription;
            }
            set
            {
                _expenseDescription = value;
                OnPropertyChanged(nameof(ExpenseDescription));
            }
        }

        bool _showUserApartment;
        public bool ShowUserApartment
        {
            get
            {
                return _showUserApartment;
            }
            set
            {
                _showUserApartment = value;
                OnPropertyChanged(nameof(ShowUserApartment));
            }
        }

        /// <summary>
        /// Both flags start false until GetSiteVatInfo replaces this value, so before then the VAT
        /// rate is not required and the totals leave VAT out.
        /// </summary>
        SiteVat _vatInfo = new SiteVat { UsingCategory = false, UsingVat = false };
        public SiteVat VatInfo
        {
            get
            {
                return _vatInfo;
            }
            set
            {
                _vatInfo = value;
                OnPropertyChanged(nameof(VatInfo));
            }
        }

        ExpenseItemListDto _selectedExpense;
        public ExpenseItemListDto SelectedExpense
        {
            get
            {
                return _selectedExpense;
            }
            // Copies the chosen expense type's id and VAT rate into the validatable inputs the
            // popup checks. On null it resets them to empty and zero, which the rules from
            // AddValidations then reject. The VAT rate also raises its value change itself, so the
            // popup picks up the new rate.
            set
            {
                _selectedExpense = value;
                if (value != null)
                {
                    InternalExpense.Value = value.ExternalId;
                    InternalVatRate.Value = value.VatRate;
                    InternalVatRate.RaiseValuePropertyChanged();
                }
                else
                {
                    InternalExpense.Value = string.Empty;
                    InternalVatRate.Value = decimal.Zero;
                    InternalVatRate.RaiseValuePropertyChanged();
                }
                OnPropertyChanged(nameof(SelectedExpense));
            }
        }

        KeyValueDto _selectedFiscalQuarter;
        public KeyValueDto SelectedFiscalQuarter
        {
            get
            {
                return _selectedFiscalQuarter;
            }
            set
            {
                _selectedFiscalQuarter = value;
                OnPropertyChanged(nameof(SelectedFiscalQuarter));
                // Null maps to an empty string, so clearing the picker also clears the id that
                // NewDebitDetail validates.
                NewDebitDetail.InternalFiscalQuarterId.Value = value?.ExternalId ?? string.Empty;
            }
        }

        KeyValueDto _selectedApartment;
        public KeyValueDto SelectedApartment
        {
            get
            {
                return _selectedApartment;
            }
            set
            {
                _selectedApartment = value;
                // Writes into NewDebitDetail, so assigning this before the debit has loaded would
                // fail; GetUserApartments guards its reset for that reason.
                NewDebitDetail.InternalApartmentId.Value = value?.ExternalId ?? string.Empty;
                OnPropertyChanged(nameof(SelectedApartment));
            }
        }

        KeyValueDto _selectedCategory;
        public KeyValueDto SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                _selectedCategory = value;
                OnPropertyChanged(nameof(SelectedCategory));
                NewDebitDetail.InternalCategoryId.Value = value?.ExternalId ?? string.Empty;
            }
        }

        PersonListDto _selectedUser;
        public PersonListDto SelectedUser
        {
            get
            {
                return _selectedUser;
            }
            set
            {
                _selectedUser = value;
                OnPropertyChanged(nameof(SelectedUser));
                // The profile id is taken from the stored field, so clearing the user also clears
                // the id sent with the debit.
                NewDebitDetail.InternalUserId.Value = _selectedUser?.ExternalId ?? string.Empty;
            }
        }

        /// <summary>
        /// Display value used until GetSiteVatInfo supplies the site's currency.
        /// </summary>
        string currency = "TL";
        public string Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                OnPropertyChanged(nameof(Currency));
            }
        }

        /// <summary>
        /// Identifies the debit for GetDebitById and RemoveDebit.
        /// </summary>
        public string CurrentDebitExternalId { get; set; }
        public ValidatableProperty<string> InternalExpense { get; set; } = new ValidatableProperty<string>();
        public ValidatableProperty<decimal> InternalExpenseAmount { get; set; } = new ValidatableProperty<decimal>();
        public ValidatableProperty<decimal> InternalVatRate { get; set; } = new ValidatableProperty<decimal>();
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> CategoryList { get; set; } = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> FiscalQuarterList { get; set; } = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
        public MvvmHelpers.ObservableRangeCollection<KeyValueDto> ApartmentList { get; set; } = new MvvmHelpers.ObservableRangeCollection<KeyValueDto>();
        /// <summary>
        /// Lines the user has added to this debit. CalculateAmounts sums it, and UpdateDebit sends
        /// a snapshot of it.
        /// </summary>
        public ObservableCollection<ExpenseItemDto> ExpenseUserSelectedList { get; set; } = new ObservableCollection<ExpenseItemDto>();
        public MvvmHelpers.ObservableRangeCollection<ExpenseItemListDto> ExpenseList { get; set; } = new MvvmHelpers.ObservableRangeCollection<ExpenseItemListDto>();

        /// <summary>
        /// The printer service and CompensationPostDto are set before Init, because the print check
        /// and UpdatePostCompensation use them during loading.
        /// </summary>
        public DebitDetailViewModel(Page currentPage, string debitExternalId, IDebitService debitService) : base(currentPage)
        {
            CurrentDebitExternalId = debitExternalId;
            this.DebitService = debitService;
            PrinterService = DependencyService.Get<IPrinterBluetooth>();
            CompensationPostDto = new CompensationPostDto();
            Init();
        }

        /// <summary>
        /// Commands must exist before loading, because GetDebitById adds a toolbar item bound to
        /// PrintToolbarCommand and FillDebitForEdit executes UserSelectedCommand. Being async void,
        /// this returns to the constructor at the first await. FillDebitForEdit runs only after the
        /// whole LoadData task finishes, so every list and both debit objects are filled when it
        /// runs.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            AddValidations();
            await LoadData(false, true, GetFiscalQuarterList, GetCategoryList, GetExpenseList, GetSiteVatInfo,
                GetDebitById, GetCompensationInfo);
            FillDebitForEdit();
        }

        /// <summary>
        /// Callback handed to the user search page. Anything other than a PersonListDto is ignored.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            if (e is PersonListDto temp)
            {
                UserSelectedCommand?.Execute(temp);
            }
        }

        public override void InitCommands()
        {
            // Closes every open popup. Used as the "no" and cancel action of several confirmation
            // dialogs.
            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            // LoadData wraps RemoveDebit, which first closes the confirmation popup this command
            // is run from.
            RemoveCommand = new CustomCommand(async () => { await LoadData(true, false, RemoveDebit); });

            ShowRemovePopupCommand = new CustomCommand(async () =>
            {
                await ShowActionPopup(
                    AppResources.DebitDetailViewModel_IptalEtmekIstediginizeEmin,
                    AppResources.BaseViewModel_Evet,
                    AppResources.BaseViewModel_Hayir,
                    "InformationIcon.svg",
                    RemoveCommand,
                    CancelPopupCommand);
            });

            NavigateToUserCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SearchUser(OnPersonSelect));
            });

            // Shows the tapped line's details. Any open popup is closed before the cached info
            // popup is pushed.
            ShowExpenseInfoPopupCommand = new CustomCommand(async e =>
            {
                if (e is ExpenseItemDto temp)
                {
                    TappedExpense = temp;
                    if (InfoExpensePopup == null)
                    {
                        InfoExpensePopup = new InfoExpensePopup { BindingContext = this };
                    }
                    await CurrentPage.Navigation.PopAllPopupCustom(true);
                    await CurrentPage.Navigation.PushPopupAsync(InfoExpensePopup);
                }
            });

            // The add-expense popup is reused until ResetExpensePopup replaces it after a save.
            AddExpenseCommand = new CustomCommand(async e =>
            {
                if (AddExpensePopup == null)
                {
                    AddExpensePopup = new AddExpensePopup { BindingContext = this };
                }
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await CurrentPage.Navigation.PushPopupAsync(AddExpensePopup);
            });

            // The tapped line itself is removed. The same expense can be added more than once,
            // so each removal drops one line.
            RemoveExpenseCommand = new CustomCommand(e =>
            {
                // An empty list has nothing to remove, so the totals stay as they are.
                if (ExpenseUserSelectedList.IsNullOrEmpty())
                    return;

                if (e is ExpenseItemDto expenseWillRemove)
                {
                    var find = ExpenseUserSelectedList
                        .FirstOrDefault(c => ReferenceEquals(c, expenseWillRemove));
                    if (find != null)
                    {
                        ExpenseUserSelectedList.Remove(find);
                        CalculateAmounts();
                    }
                }
            });

            // The new line copies the chosen expense type's id and name plus the typed amount and
            // description. The VAT rate is truncated toward zero to an int, so 18.9 is stored as
            // 18. The totals are recomputed before the popup closes, and the inputs are reset
            // afterwards.
            SaveExpenseCommand = new CustomCommand(async () =>
            {
                if (ValidateExpenseInsert())
                {
                    ExpenseUserSelectedList.Add(new ExpenseItemDto
                    {
                        ExternalId = SelectedExpense.ExternalId,
                        Amount = InternalExpenseAmount.Value,
                        VatRate = decimal.ToInt32(InternalVatRate.Value),
                        Name = SelectedExpense.Name,
                        Description = ExpenseDescription
                    });
                    CalculateAmounts();
                    await CurrentPage.Navigation.PopAllPopupCustom(true);
                    ResetExpensePopup();
                }
            });

            // Choosing a user shows the apartment picker and reloads that user's apartments, which
            // also clears any apartment picked for the previous user.
            UserSelectedCommand = new CustomCommand(async e =>
            {
                if (e is PersonListDto temp)
                {
                    SelectedUser = temp;
                    ShowUserApartment = true;
                    await LoadData(true, false, GetUserApartments);
                }
            });

            SaveCommand = new CustomCommand(async () =>
            {
                await LoadData(true, false, UpdateDebit);
            });

            // Checks run in order and each failure stops the save: debit fields, at least one
            // expense line, the compensation date question, then at least one apartment. When the
            // due date is after the saved compensation start date and the edited settings have
            // compensation applied, the user must confirm. On confirm, ConfirmCommand calls
            // UpdateDebit directly, so the apartment check is not reached on that path.
            ShowAmountPopup = new CustomCommand(async () =>
            {
                if (NewDebitDetail.ValidateFields())
                {
                    if (!ExpenseUserSelectedList.Any())
                    {
                        await ShowInformationPopup("InformationIcon.svg", AppResources.DebitDetailViewModel_GiderKalemiSecmelisiniz);
                        return;
                    }

                    // The start date comes from the saved CompensationPostDto, while Apply comes
                    // from the popup's CurrentCompensationInfo.
                    if (NewDebitDetail.InternalDebitDueDate.Value > CompensationPostDto.StartDate && CurrentCompensationInfo.Apply)
                    {
                        await ShowActionPopup(
                            AppResources.DebitDetailViewModel_SonOdemeTarihiTazminat,
                            AppResources.BaseViewModel_Evet,
                            AppResources.NfcManager_Iptal,
                            "InformationIcon.svg",
                            ConfirmCommand,
                            CancelPopupCommand);
                        return;
                    }

                    if (!ApartmentList.Any())
                    {
                        ShowSuccessToast(AppResources.BankCategoriesViewModel_SecilenProfilinIliskiliBir, TimeSpan.FromSeconds(3));
                        return;
                    }

                    await LoadData(true, false, UpdateDebit);
                }
            });

            ConfirmCommand = new CustomCommand(async () =>
            {
                await LoadData(true, false, UpdateDebit);
            });

            // UsingVat is copied from the site settings into the receipt before the document bytes
            // are built, so the printed layout follows the current VAT setting.
            PrintCommand = new CustomCommand(async () =>
            {
                if (PrintDto == null)
                {
                    await ShowErrorInformationPopup(AppResources.CollectionEntryViewModel_YazdirilacakEvrakBulunamadi);
                    return;
                }
                var documentNodes = new PrintableCollectionDocument();
                PrintDto.UsingVat = VatInfo.UsingVat;
                var bytes = documentNodes.GenerateDebitDocument(PrintDto);
                PrinterService.PrintViaBluetooth(bytes);
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            CancelCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            // HasFullAccess is passed only when the popup is first created, so the popup keeps the
            // value it had at that first opening.
            ShowCompensationPopupCommand = new CustomCommand(async () =>
            {
                if (CompensationPopup == null)
                {
                    CompensationPopup = new CompensationPopup(HasFullAccess) { BindingContext = this };
                }
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await CurrentPage.Navigation.PushPopupAsync(CompensationPopup);
            });

            // Cancelling discards popup edits: the last saved values are copied back into
            // CurrentCompensationInfo, then its validatable fields are refilled from them.
            CancelCompensationPopupCommand = new CustomCommand(async () =>
            {
                UpdateCurrentCompensationInfo();
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                CurrentCompensationInfo.FillValidatablePropertiesForEdit();
            });

            // Only validated popup values are copied into CompensationPostDto, so UpdateDebit
            // never sends compensation values that failed validation.
            SaveCompensationCommand = new CustomCommand(async () =>
            {
                if (CurrentCompensationInfo.ValidateFields())
                {
                    UpdatePostCompensation();
                    await CurrentPage.Navigation.PopAllPopupCustom(true);
                }
            });

            // Asks for confirmation only when there is something to print; otherwise shows the
            // same not-found error as PrintCommand.
            PrintToolbarCommand = new CustomCommand(async () =>
            {
                if (PrintDto != null)
                {
                    await ShowActionPopup(
                        AppResources.DebitDetailViewModel_BorcEvrakiniYazdirmakIstediginize,
                        AppResources.BaseViewModel_Evet,
                        AppResources.BaseViewModel_Hayir,
                        "Print.svg",
                        PrintCommand,
                        CancelPopupCommand);
                    return;
                }
                await ShowErrorInformationPopup(AppResources.CollectionEntryViewModel_YazdirilacakEvrakBulunamadi);
            });

            base.InitCommands();
        }

        #region Popup

        public ICommand RemoveCommand { get; set; }
        public ICommand ShowRemovePopupCommand { get; set; }
        public ICommand NavigateToUserCommand { get; set; }
        public ICommand ShowExpenseInfoPopupCommand { get; set; }
        public ICommand AddExpenseCommand { get; set; }
        public ICommand RemoveExpenseCommand { get; set; }
        public ICommand SaveExpenseCommand { get; set; }
        public ICommand UserSelectedCommand { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand ShowAmountPopup { get; set; }
        public ICommand ConfirmCommand { get; set; }
        public ICommand PrintCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand ShowCompensationPopupCommand { get; set; }
        public ICommand CancelCompensationPopupCommand { get; set; }
        public ICommand SaveCompensationCommand { get; set; }

        /// <summary>
        /// Each call adds rules to the current instances. It runs once in Init and again in
        /// ResetExpensePopup, only after the three properties have been replaced with new, empty
        /// ones.
        /// </summary>
        private void AddValidations()
        {
            InternalExpenseAmount.Validations.Add(new IsNotZeroRule<decimal> { ValidationMessage = AppResources.DebitDetailViewModel_TutarGirmelisiniz });
            InternalVatRate.Validations.Add(new IsNotZeroRule<decimal> { ValidationMessage = AppResources.DebitDetailViewModel_KdvTutariGirmelisiniz });
            InternalExpense.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.DebitDetailViewModel_GiderSecmelisiniz });
        }

        /// <summary>
        /// All three inputs are validated so each shows its own message. The VAT rate only counts
        /// when the site uses VAT, so with UsingVat false a zero rate still passes.
        /// </summary>
        private bool ValidateExpenseInsert()
        {
            InternalExpense.Validate();
            InternalExpenseAmount.Validate();
            InternalVatRate.Validate();

            if (VatInfo.UsingVat)
            {
                return InternalExpense.IsValid && InternalExpenseAmount.IsValid && InternalVatRate.IsValid;
            }
            return InternalExpense.IsValid && InternalExpenseAmount.IsValid;
        }

        /// <summary>
        /// Does nothing if the debit failed to load. Each stored line is copied into a new object,
        /// so removing a line, which matches by reference, only changes this list. The totals are
        /// taken from the server values rather than recomputed, with a missing VAT or subtotal
        /// shown as 0.
        /// </summary>
        private void FillDebitForEdit()
        {
            if (NewDebitDetail != null)
            {
                NewDebitDetail.FillValidatablePropertiesForEdit();

                if (NewDebitDetail.ExpenseItem != null && NewDebitDetail.ExpenseItem.Any())
                {
                    foreach (var expense in NewDebitDetail.ExpenseItem)
                    {
                        ExpenseUserSelectedList.Add(new ExpenseItemDto
                        {
                            Amount = expense.Amount,
                            Description = expense.Description,
                            ExternalId = expense.ExternalId,
                            Name = expense.Name,
                            InvoiceDetailExternalId = expense.InvoiceDetailExternalId,
                            VatRate = expense.VatRate
                        });
                    }
                }
                TotalAmount = NewDebitDetail.Total;
                TotalVatAmount = NewDebitDetail.VatTotal.GetValueOrDefault();
                TotalExpenseAmount = NewDebitDetail.SubTotal.GetValueOrDefault();

                // ICommand.Execute returns void, so the category and fiscal quarter lookups below
                // do not wait for the apartment load this starts. GetUserApartments itself
                // preselects the debit's stored apartment.
                UserSelectedCommand.Execute(new PersonListDto
                {
                    ExternalId = NewDebitDetail.ProfileExternalId,
                    FullName = NewDebitDetail.ProfileName
                });

                // FirstOrDefault gives null when the stored id is not in the loaded list, which
                // clears the matching id on NewDebitDetail.
                SelectedCategory = CategoryList.FirstOrDefault(c => c.ExternalId == NewDebitDetail.CategoryExternalId);
                SelectedFiscalQuarter = FiscalQuarterList.FirstOrDefault(c => c.ExternalId == NewDebitDetail.FiscalQuarterExternalId);

                CurrentCompensationInfo.Apply = NewDebitDetail.CompensationApply;
                // The rate is truncated to an int, so 2.75 becomes 2.
                CurrentCompensationInfo.Rate = decimal.ToInt32(NewDebitDetail.CompensationRate);
                CurrentCompensationInfo.StartDate = NewDebitDetail.CompensationStartDate;
                CurrentCompensationInfo.SelectedCalculatedType = NewDebitDetail.CompensationCalculateType;
                CurrentCompensationInfo.SelectedDateType = NewDebitDetail.CompensationDateType;

                // After refreshing the popup fields, the saved copy is filled too, so a later
                // cancel restores these loaded values.
                CurrentCompensationInfo.FillValidatablePropertiesForEdit();
                UpdatePostCompensation();
            }
        }

        /// <summary>
        /// TotalVatAmount sums each line's AmountWithVatRate, and TotalAmount adds it to the
        /// amounts only when the site uses VAT. For two lines with amounts 100 and 50 and
        /// AmountWithVatRate values 18 and 9, the totals are 150, 27 and 177; with UsingVat false,
        /// TotalAmount is 150.
        /// </summary>
        private void CalculateAmounts()
        {
            TotalExpenseAmount = ExpenseUserSelectedList.Sum(c => c.Amount);
            TotalVatAmount = ExpenseUserSelectedList.Sum(c => c.AmountWithVatRate);
            TotalAmount = VatInfo.UsingVat ? ExpenseUserSelectedList.Sum(c => c.AmountWithVatRate + c.Amount) : ExpenseUserSelectedList.Sum(c => c.Amount);
        }

        /// <summary>
        /// SelectedExpense is cleared first, which resets the old inputs. The three validatable
        /// properties are then replaced, and their rules re-added since new instances start without
        /// any. The popup is rebuilt so its bindings point at the new instances, because these
        /// properties raise no change notification.
        /// </summary>
        private void ResetExpensePopup()
        {
            SelectedExpense = null;
            ExpenseDescription = string.Empty;
            InternalExpense = new ValidatableProperty<string>();
            InternalExpenseAmount = new ValidatableProperty<decimal>();
            InternalVatRate = new ValidatableProperty<decimal>();
            AddValidations();
            AddExpensePopup = new AddExpensePopup { BindingContext = this };
        }
        #endregion

        #region Debit
        /// <summary>
        /// Open popups are closed before the service call. On success the page is popped and the
        /// "DebitListDebitDelete" event carries the removed debit to listeners.
        /// </summary>
        public async Task RemoveDebit()
        {
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            ServiceResult<object> result = await this.DebitService.RemoveDebit(CurrentDebitExternalId);

            await ControlServiceResult(result);
            if (result.Success)
            {
                await NavigationManager.PopAsync();
                ShowSuccessToast(AppResources.DebitDetailViewModel_BorcBasariIleSilinmistir, TimeSpan.FromSeconds(2));
                Event.Send("DebitListDebitDelete", NewDebitDetail);
            }
        }

        /// <summary>
        /// Only a successful, non-null result replaces NewDebitDetail and may add the print button.
        /// Otherwise NewDebitDetail stays null and FillDebitForEdit does nothing.
        /// </summary>
        public async Task GetDebitById()
        {
            ServiceResult<DebitDetailDto> result = await this.DebitService.GetDebit(CurrentDebitExternalId);

            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                NewDebitDetail = result.Data;
                AddPrintButtonToToolbarItem();
            }
        }

        #endregion

        #region Tazmninat

        public async Task GetCompensationInfo()
        {
            // A failed or empty result leaves CurrentCompensationInfo unchanged.
            ServiceResult<CompensationDto> result = await this.DebitService.GetCompensationInfo();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                CurrentCompensationInfo = result.Data;
            }
        }

        /// <summary>
        /// Reads the popup's validatable Internal* values rather than the plain properties, so it
        /// reflects what the user typed.
        /// </summary>
        void UpdatePostCompensation()
        {
            this.CompensationPostDto.Apply = CurrentCompensationInfo.Apply;
            this.CompensationPostDto.StartDate = CurrentCompensationInfo.InternalStartDate.Value;
            this.CompensationPostDto.Rate = CurrentCompensationInfo.InternalRate.Value;
            this.CompensationPostDto.SelectedCalculatedType = CurrentCompensationInfo.InternalCalculateType.Value;
            this.CompensationPostDto.SelectedDateType = CurrentCompensationInfo.InternalDateType.Value;
        }

        /// <summary>
        /// Copies the plain saved values back, the reverse of UpdatePostCompensation.
        /// </summary>
        void UpdateCurrentCompensationInfo()
        {
            CurrentCompensationInfo.Apply = this.CompensationPostDto.Apply;
            CurrentCompensationInfo.StartDate = this.CompensationPostDto.StartDate;
            CurrentCompensationInfo.Rate = this.CompensationPostDto.Rate;
            CurrentCompensationInfo.SelectedCalculatedType = this.CompensationPostDto.SelectedCalculatedType;
            CurrentCompensationInfo.SelectedDateType = this.CompensationPostDto.SelectedDateType;
        }

        #endregion

        #region KDV

        public async Task GetSiteVatInfo()
        {
            // Replaces both the VAT settings and the currency from one response. A failed call
            // keeps the defaults.
            ServiceResult<SiteVat> result = await this.DebitService.GetSiteVatInfo();

            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                VatInfo = result.Data;
                Currency = result.Data.Currency;
            }
        }

        #endregion

        /// <summary>
        /// SelectedUser must already be set; UserSelectedCommand assigns it before calling this.
        /// The list is cleared before the result is checked, so a failed or empty response leaves
        /// no apartments, and ShowAmountPopup then refuses to save.
        /// </summary>
        public async Task GetUserApartments()
        {
            ServiceResult<List<KeyValueDto>> apartmentsResult = await this.DebitService.GetApartments(SelectedUser.ExternalId);
            ApartmentList.Clear();
            // The SelectedApartment setter writes into NewDebitDetail, so the reset only runs once
            // the debit exists.
            if (NewDebitDetail != null)
                SelectedApartment = null;
            if (apartmentsResult.Success && !apartmentsResult.Data.IsNullOrEmpty())
            {
                this.ApartmentList.AddRange(apartmentsResult.Data);

                // The debit's stored apartment is reselected only if it belongs to the newly
                // chosen user.
                if (NewDebitDetail != null && this.ApartmentList.Any(c => c.ExternalId == NewDebitDetail.ApartmentExternalId))
                {
                    SelectedApartment = this.ApartmentList.FirstOrDefault(c => c.ExternalId == NewDebitDetail.ApartmentExternalId);
                }
            }
        }

        /// <summary>
        /// Display names are looked up from the chosen ids in the loaded lists and become null when
        /// an id is not found. Compensation fields come from the saved CompensationPostDto, not
        /// from the popup. On success a print offer is shown only on the gated device, then
        /// "DebitListRefresh" is sent and the page is popped.
        /// </summary>
        public async Task UpdateDebit()
        {
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            NewDebitDetail.FiscalQuarterName = FiscalQuarterList.FirstOrDefault(x => x.ExternalId == NewDebitDetail.InternalFiscalQuarterId.Value)?.Value;
            NewDebitDetail.CategoryName = CategoryList.FirstOrDefault(x => x.ExternalId == NewDebitDetail.InternalCategoryId.Value)?.Value;
            NewDebitDetail.ProfileName = SelectedUser?.FullName;
            NewDebitDetail.ApartmentName = ApartmentList.FirstOrDefault(x => x.ExternalId == NewDebitDetail.InternalApartmentId.Value)?.Value;
            NewDebitDetail.CompensationApply = this.CompensationPostDto.Apply;
            NewDebitDetail.CompensationCalculateType = this.CompensationPostDto.SelectedCalculatedType;
            NewDebitDetail.CompensationDateType = this.CompensationPostDto.SelectedDateType;
            NewDebitDetail.CompensationRate = this.CompensationPostDto.Rate;
            NewDebitDetail.CompensationStartDate = this.CompensationPostDto.StartDate;

            // A snapshot of the current expense lines and the site's VAT flag are passed to
            // GetDebitForPost to build the request body.
            ServiceResult<DebitReceiptPrintDto> result = await this.DebitService.UpdateDebit(NewDebitDetail.GetDebitForPost(ExpenseUserSelectedList.ToList(), VatInfo.UsingVat));
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                // The print offer needs a match on all of these checks: this manufacturer string,
                // one of two model names, Android, and a printer service that reports the device
                // as printable.
                if (DeviceInfo.Manufacturer == "SUNMI")
                {
                    if ("P2-EU" == DeviceInfo.Model || "V1s-G" == DeviceInfo.Model)
                    {
                        if (DeviceInfo.Platform == DevicePlatform.Android && IsPrintableDevice())
                        {
                            PrintDto = result.Data;
                            await ShowActionPopup(
                                AppResources.DebitDetailViewModel_KaydettiginizBorcEvrakiniYazdirmak,
                                AppResources.BaseViewModel_Evet,
                                AppResources.BaseViewModel_Hayir,
                                "Print.svg",
                                PrintCommand,
                                CancelCommand);
                        }
                    }
                }
                Event.Send("DebitListRefresh", NewDebitDetail);
                await NavigationManager.PopAsync();
                ShowSuccessToast(AppResources.DebitDetailViewModel_BorcBasariIleGuncellenmistir, TimeSpan.FromSeconds(2));
            }
        }

        /// <summary>
        /// This and the next two loaders add to their lists without clearing them; Init calls each
        /// one once.
        /// </summary>
        public async Task GetCategoryList()
        {
            ServiceResult<List<KeyValueDto>> result = await this.DebitService.GetCategories();
            await ControlServiceResult(result);
            if (result.Success && !result.Data.IsNullOrEmpty())
            {
                CategoryList.AddRange(result.Data);
            }
        }

        public async Task GetExpenseList()
        {
            ServiceResult<List<ExpenseItemListDto>> result = await this.DebitService.GetExpenses();

            await ControlServiceResult(result);
            if (result.Success && !result.Data.IsNullOrEmpty())
            {
                ExpenseList.AddRange(result.Data);
            }
        }

        public async Task GetFiscalQuarterList()
        {
            ServiceResult<FiscalDto> result = await this.DebitService.GetFiscals();

            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // Fiscal quarters arrive inside a wrapper object, and only its FiscalQuarters list
                // is used.
                FiscalQuarterList.AddRange(result.Data.FiscalQuarters);
            }
        }

        #region AddPrintButtonToToolbarItem

        public ICommand PrintToolbarCommand { get; set; }

        /// <summary>
        /// Runs from GetDebitById after Init has created PrintToolbarCommand, so the new toolbar
        /// item gets a real command. The receipt already attached to the debit becomes PrintDto
        /// only on the same gated device checks as in UpdateDebit.
        /// </summary>
        void AddPrintButtonToToolbarItem()
        {
            if (NewDebitDetail.DebitPrintDto != null)
            {
                if (DeviceInfo.Manufacturer == "SUNMI")
                {
                    if ("P2-EU" == DeviceInfo.Model || "V1s-G" == DeviceInfo.Model)
                    {
                        if (DeviceInfo.Platform == DevicePlatform.Android && IsPrintableDevice())
                        {
                            CurrentPage.ToolbarItems.Add(new ToolbarItem
                            {
                                IconImageSource = "print.png",
                                Command = PrintToolbarCommand
                            });
                            PrintDto = NewDebitDetail.DebitPrintDto;
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Resolved from DependencyService in the constructor and used both for the
        /// printable-device check and to send the generated receipt bytes.
        /// </summary>
        readonly IPrinterBluetooth PrinterService;
        bool IsPrintableDevice()
        {
            return PrinterService.IsPrintableDevice();
        }
    }
}
