/*
 * Backs a page for entering a new shared debit. It loads reference lists and settings from the
 * debit service, lets the user pick a person, apartment, category and fiscal quarter, builds a
 * list of expense lines through popups, and posts the result. The constructor calls Init, which
 * wires the commands and validation rules, loads quarters, categories, expenses, VAT settings and
 * compensation settings, and then preselects the default quarter. Compensation settings live in
 * two objects: CurrentCompensationInfo is edited in a popup, and CompensationPostDto is sent with
 * the debit. Values are copied between them when the popup is saved or cancelled, and SaveDebit
 * posts NewDebit and can offer a Bluetooth receipt print.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.ViewModel;
using ZalleVia.DS;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.CollectionEntry;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.Debit
{
    public class NewDebitPageViewModel : BaseViewModel
    {
        /// <summary>
        /// The three popups are created on first use, bound to this view model and then reused; the
        /// add-expense popup is also rebuilt after each saved expense.
        /// </summary>
        private AddExpensePopup AddExpensePopup;
        private InfoExpensePopup InfoExpensePopup;
        private CompensationPopup CompensationPopup;
        /// <summary>
        /// Expense lines added to the debit; the same catalogue expense can appear more than once
        /// as separate entries.
        /// </summary>
        private ObservableRangeCollection<ExpenseItemDto> _expenseUserSelectedList;
        private ObservableRangeCollection<KeyValueDto> _apartmentList;
        /// <summary>
        /// Compensation values sent with the debit, kept apart from CurrentCompensationInfo so that
        /// cancelled popup edits can be rolled back from it.
        /// </summary>
        private CompensationPostDto _compensationPostDto;
        private CompensationDto _currentCompensationInfo;
        private decimal _totalExpenseAmount;
        private decimal _totalVatAmount;
        private decimal _totalAmount;
        private ExpenseItemDto _tappedExpense;
        private string _expenseDescription;

        private bool _showUserApartment;
        private SiteVat _vatInfo;
        private string currency;
        private ExpenseItemListDto _selectedExpense;
        private KeyValueDto _selectedFiscalQuarter;
        private KeyValueDto _selectedApartment;
        private KeyValueDto _selectedCategory;
        private PersonListDto _selectedUser;
        private readonly IDebitService DebitService;
        private readonly IPrinterBluetooth PrinterService;

        /// <summary>
        /// Receipt data returned by the create call, held only so that PrintCommand can print it
        /// after the user confirms.
        /// </summary>
        private DebitReceiptPrintDto PrintDto { get; set; }
        /// <summary>
        /// Fiscal data from the quarter load, read by Init to preselect the default quarter.
        /// </summary>
        private FiscalDto FiscalData { get; set; }
        /// <summary>
        /// The debit being built; the selection setters below write their ids into its validatable
        /// properties.
        /// </summary>
        public DebitDetailDto NewDebit { get; set; }
        public int CurrentCollectionId { get; set; }

        /// <summary>
        /// These three hold the add-expense popup's inputs and are replaced with fresh instances
        /// after every saved expense.
        /// </summary>
        public ValidatableProperty<string> InternalExpense { get; set; }
        public ValidatableProperty<decimal> InternalExpenseAmount { get; set; }
        public ValidatableProperty<decimal> InternalVatRate { get; set; }
        public ObservableRangeCollection<KeyValueDto> CategoryList { get; set; }
        public ObservableRangeCollection<KeyValueDto> FiscalQuarterList { get; set; }
        public ObservableRangeCollection<ExpenseItemListDto> ExpenseList { get; set; }
        public ObservableRangeCollection<ExpenseItemDto> ExpenseUserSelectedList
        {
            get { return _expenseUserSelectedList; }
            set { _expenseUserSelectedList = value; OnPropertyChanged(nameof(ExpenseUserSelectedList)); }
        }
        public ObservableRangeCollection<KeyValueDto> ApartmentList
        {
            get { return _apartmentList; }
            set { _apartmentList = value; OnPropertyChanged(nameof(ApartmentList)); }
        }


        public CompensationPostDto CompensationPostDto
        {
            get { return _compensationPostDto; }
            set
            {
                _compensationPostDto = value;
                OnPropertyChanged(nameof(CompensationPostDto));
            }
        }
        public CompensationDto CurrentCompensationInfo
        {
            get { return _currentCompensationInfo; }
            set { _currentCompensationInfo = value; OnPropertyChanged(nameof(CurrentCompensationInfo)); }
        }
        public decimal TotalExpenseAmount { get { return _totalExpenseAmount; } set { _totalExpenseAmount = value; OnPropertyChanged(nameof(TotalExpenseAmount)); } }
        public decimal TotalVatAmount { get { return _totalVatAmount; } set { _totalVatAmount = value; OnPropertyChanged(nameof(TotalVatAmount)); } }
        public decimal TotalAmount { get { return _totalAmount; } set { _totalAmount = value; OnPropertyChanged(nameof(TotalAmount)); } }
        public ExpenseItemDto TappedExpense { get { return _tappedExpense; } set { _tappedExpense = value; OnPropertyChanged(nameof(TappedExpense)); } }
        public string ExpenseDescription
        {
            get { return _expenseDescription; }
            set { _expenseDescription = value; OnPropertyChanged(nameof(ExpenseDescription)); }
        }
        public bool ShowUserApartment
        {
            get { return _showUserApartment; }
            set { _showUserApartment = value; OnPropertyChanged(nameof(ShowUserApartment)); }
        }
        public SiteVat VatInfo
        {
            get { return _vatInfo; }
            set { _vatInfo = value; OnPropertyChanged(nameof(VatInfo)); }
        }
        public string Currency
        {
            get { return currency; }
            set { currency = value; OnPropertyChanged(nameof(Currency)); }
        }

        #region [Start Horizontal Options]
        /// <summary>
        /// Choosing a catalogue expense copies its id and default VAT rate into the popup fields,
        /// and clearing it resets both so the next popup opens blank. RaiseValuePropertyChanged is
        /// called explicitly so that the shown VAT rate refreshes.
        /// </summary>
        public ExpenseItemListDto SelectedExpense
        {
            get { return _selectedExpense; }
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
                    InternalExpense.Value = null;
                    InternalVatRate.Value = 0;
                    InternalVatRate.RaiseValuePropertyChanged();
                }
                OnPropertyChanged(nameof(SelectedExpense));
            }
        }
        /// <summary>
        /// Writes the quarter id into NewDebit, or null when cleared; Init sets this after loading.
        /// </summary>
        public KeyValueDto SelectedFiscalQuarter
        {
            get { return _selectedFiscalQuarter; }
            set
            {
                _selectedFiscalQuarter = value;
                OnPropertyChanged(nameof(SelectedFiscalQuarter));
                NewDebit.InternalFiscalQuarterId.Value = value?.ExternalId;
            }
        }
        /// <summary>
        /// GetUserApartments sets this to null before reloading, which also clears the apartment id
        /// on NewDebit.
        /// </summary>
        public KeyValueDto SelectedApartment
        {
            get { return _selectedApartment; }
            set { _selectedApartment = value; NewDebit.InternalApartmentId.Value = value?.ExternalId; OnPropertyChanged(nameof(SelectedApartment)); }
        }
        /// <summary>
        /// Unlike the other selection setters, this one raises no change notification and reads
        /// ExternalId without a null check.
        /// </summary>
        public KeyValueDto SelectedCategory
        {
            get { return _selectedCategory; }
            set { _selectedCategory = value; NewDebit.InternalCategoryId.Value = value.ExternalId; }
        }
        /// <summary>
        /// After notifying, this writes the chosen person's id into NewDebit.
        /// </summary>
        public PersonListDto SelectedUser
        {
            get { return _selectedUser; }
            set { _selectedUser = value; OnPropertyChanged(nameof(SelectedUser)); NewDebit.InternalUserId.Value = _selectedUser.ExternalId; }
        }
        #endregion
        #region [Start Commands]
        public ICommand NavigateToUserCommand { get; set; }
        public ICommand ShowExpenseInfoPopupCommand { get; set; }
        public ICommand AddExpenseCommand { get; set; }
        public ICommand ShowCompensationPopupCommand { get; set; }
        public ICommand RemoveExpenseCommand { get; set; }
        public ICommand SaveExpenseCommand { get; set; }
        public ICommand UserSelectedCommand { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand ShowAmountPopup { get; set; }
        public ICommand PrintCommand { get; set; }
        public ICommand ConfirmCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand CancelCompensationPopupCommand { get; set; }
        public ICommand SaveCompensationCommand { get; set; }
        #endregion

        /// <summary>
        /// The printer service comes from the Xamarin.Forms DependencyService instead of the
        /// constructor. The properties and collections are created before Init because the
        /// commands, validations and loaders that Init runs use them.
        /// </summary>
        public NewDebitPageViewModel(Page currentPage, IDebitService debitService) : base(currentPage)
        {
            DebitService = debitService;

            PrinterService = DependencyService.Get<IPrinterBluetooth>();

            InternalExpense = new ValidatableProperty<string>();
            InternalExpenseAmount = new ValidatableProperty<decimal>();
            InternalVatRate = new ValidatableProperty<decimal>();
            NewDebit = new DebitDetailDto();
            // These defaults apply until GetSiteVatInfo replaces them; while UsingVat is false,
            // the total leaves out VAT.
            VatInfo = new SiteVat { UsingCategory = false, UsingVat = false };
            // Default currency code, replaced by the server value when the VAT info loads.
            Currency = "TL";

            ExpenseUserSelectedList = new ObservableRangeCollection<ExpenseItemDto>();
            CategoryList = new ObservableRangeCollection<KeyValueDto>();
            FiscalQuarterList = new ObservableRangeCollection<KeyValueDto>();
            ApartmentList = new ObservableRangeCollection<KeyValueDto>();
            ExpenseList = new ObservableRangeCollection<ExpenseItemListDto>();


            CompensationPostDto = new CompensationPostDto();

            // Both the debit date and the due date start at the current local time.
            NewDebit.InternalDebitDate.Value = DateTime.Now;
            NewDebit.InternalDebitDueDate.Value = DateTime.Now;

            Init();
        }

        /// <summary>
        /// Sayfa yüklenmeden evvel apiye çıkılan bilgilerin alındığı fonksiyonlar.
        /// </summary>
        public async void Init()
        {
            // Commands are created first so bindings find them, and validation rules are added
            // before any Validate call.
            InitCommands();
            AddValidations();
            // FiscalData is read on the next line, so it depends on GetFiscalQuarterList having
            // run during this load.
            await LoadData(false, true, GetFiscalQuarterList, GetCategoryList, GetExpenseList, GetSiteVatInfo, GetCompensationInfo);
            // Picks the quarter whose id matches the one marked in the fiscal data; FirstOrDefault
            // leaves the selection null when none matches.
            SelectedFiscalQuarter = FiscalQuarterList.FirstOrDefault(x => x.ExternalId == FiscalData.SelectedFicalQuarterExternalId);
        }

        private void AddValidations()
        {
            // An expense line needs a nonzero amount and a chosen expense; the VAT rate gets no
            // rule here.
            InternalExpenseAmount.Validations.Add(new Core.Validation.Rules.IsNotZeroRule<decimal> { ValidationMessage = AppResources.DebitDetailViewModel_TutarGirmelisiniz });
            InternalExpense.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.DebitDetailViewModel_GiderSecmelisiniz });
        }

        /// <summary>
        /// Callback handed to the person search page; any argument that is not a PersonListDto is
        /// ignored.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            if (e is PersonListDto person)
            {
                UserSelectedCommand.Execute(person);
            }
        }

        /// <summary>
        /// Komutlar verildi.
        /// </summary>
        public override void InitCommands()
        {
            NavigateToUserCommand = new CustomCommand(async (e) =>
            {
                // Opens the person search modally with OnPersonSelect as its callback; the boolean
                // flags are passed as they stand.
                await NavigationManager.PushModalAsync(new SearchUser(args => OnPersonSelect(args), false, true, false, false, false, false, null), true);
            });
            ShowExpenseInfoPopupCommand = new CustomCommand(async (e) =>
            {
                // Only ExpenseItemDto arguments are handled; the tapped line is kept in
                // TappedExpense for the info popup to bind to.
                if (e is ExpenseItemDto expense)
                {
                    TappedExpense = expense;
                    if (InfoExpensePopup == null)
                    {
                        InfoExpensePopup = new InfoExpensePopup
                        {
                            BindingContext = this
                        };
                    }
                    // Each popup command closes all open popups before pushing its own, so only
                    // one popup is on screen at a time.
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await CurrentPage.Navigation.PushPopupAsync(InfoExpensePopup);
                }
            });
            AddExpenseCommand = new CustomCommand(async (e) =>
            {
                if (AddExpensePopup == null)
                {
                    AddExpensePopup = new AddExpensePopup
                    {
                        BindingContext = this
                    };
                }
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(AddExpensePopup);
            });
            ShowCompensationPopupCommand = new CustomCommand(async (e) =>
            {
                if (CompensationPopup == null)
                {
                    CompensationPopup = new CompensationPopup(true)
                    {
                        BindingContext = this
                    };
                }
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(CompensationPopup);
            });
            CancelCompensationPopupCommand = new CustomCommand(async (e) =>
            {
                // Cancel copies the last saved values from CompensationPostDto back into
                // CurrentCompensationInfo and refills its editable fields, so edits made in the
                // popup are discarded.
                UpdateCurrentCompensationInfo();
                await CurrentPage.Navigation.PopAllPopupCustom();
                CurrentCompensationInfo.FillValidatablePropertiesForEdit();
            });
            SaveCompensationCommand = new CustomCommand(async () =>
            {
                // Edited values reach CompensationPostDto only when they pass validation;
                // otherwise the popup stays open with its errors.
                if (CurrentCompensationInfo.ValidateFields())
                {
                    UpdatePostCompensation();
                    await CurrentPage.Navigation.PopAllPopupCustom();
                }
            });
            RemoveExpenseCommand = new CustomCommand((e) =>
            {
                var expenseWillRemove = e as ExpenseItemDto;
                if (expenseWillRemove != null)
                {
                    // The same expense can be added more than once, so the tapped line itself is
                    // the one removed.
                    ExpenseItemDto copiedExpense = ExpenseUserSelectedList.FirstOrDefault(c => ReferenceEquals(c, expenseWillRemove));
                    if (copiedExpense != null)
                    {
                        ExpenseUserSelectedList.Remove(copiedExpense);
                        // Totals are recomputed only when a line was actually found and removed.
                        CalculateAmounts();
                    }
                }
            });
            SaveExpenseCommand = new CustomCommand(async (e) =>
            {
                // A valid entry becomes a new line built from the selected catalogue item and the
                // popup fields. decimal.ToInt32 truncates the VAT rate toward zero, so 18.9 is
                // stored as 18.
                if (ValidateExpenseInsert())
                {
                    ExpenseUserSelectedList.Add(new ExpenseItemDto { ExternalId = SelectedExpense.ExternalId, Amount = InternalExpenseAmount.Value, VatRate = decimal.ToInt32(InternalVatRate.Value), Name = SelectedExpense.Name, Description = ExpenseDescription });
                    CalculateAmounts();
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    // The reset runs after the popup closes, so the next add starts with empty
                    // fields, fresh validation state and a new popup instance.
                    ResetExpensePopup();
                }
            });
            UserSelectedCommand = new CustomCommand(async (e) =>
            {
                if (e is PersonListDto person)
                {
                    // The apartment list depends on the chosen person, so it is reloaded every
                    // time a person is picked.
                    SelectedUser = person;
                    ShowUserApartment = true;
                    await LoadData(true, false, GetUserApartments);
                }
            });
            SaveCommand = new CustomCommand(async (e) =>
            {
                await LoadData(true, false, SaveDebit);
            });
            CancelPopupCommand = new CustomCommand(async (e) =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            ShowAmountPopup = new CustomCommand(async (e) =>
            {
                // Saving requires valid debit fields, at least one expense line and at least one
                // apartment for the chosen person, checked in that order and stopping at the first
                // failure.
                if (NewDebit.ValidateFields())
                {
                    if (!ExpenseUserSelectedList.Any())
                    {
                        await ShowInformationPopup("InformationIcon.svg", AppResources.DebitDetailViewModel_GiderKalemiSecmelisiniz);
                        return;
                    }
                    if (!ApartmentList.Any())
                    {
                        ShowSuccessToast(AppResources.BankCategoriesViewModel_SecilenProfilinIliskiliBir, TimeSpan.FromSeconds(3));
                        return;
                    }
                    // When compensation applies and the due date falls after its start date, the
                    // user must confirm first, and ConfirmCommand then saves. For example, a due
                    // date of the 20th with compensation starting on the 10th asks for
                    // confirmation, while equal dates save directly.
                    if (NewDebit.InternalDebitDueDate.Value > CompensationPostDto.StartDate && CurrentCompensationInfo?.Apply == true)
                    {
                        await ShowActionPopup(AppResources.DebitDetailViewModel_SonOdemeTarihiTazminat, AppResources.BaseViewModel_Evet, AppResources.NfcManager_Iptal, "InformationIcon.svg", ConfirmCommand, CancelPopupCommand);
                        return;
                    }
                    await LoadData(true, false, SaveDebit);
                }
                else
                {
					// On invalid fields, after a short delay, the ScrollView passed as the
					// argument is scrolled to its first invalid control, but only when its content
					// is a StackLayout.
					await Task.Delay(500);
                    if (e is ScrollView scrollView)
                    {
						var content = scrollView.Content;
						if (content is StackLayout)
						{
							var mainLayout = (StackLayout)content;
							await scrollView.NavigateToFirstNonValidFormControl((StackLayout)mainLayout);
						}
					}
                }
            });
            // Runs when the user accepts the due-date warning; the popup itself is closed at the
            // start of SaveDebit.
            ConfirmCommand = new CustomCommand(async (e) =>
            {
                await LoadData(true, false, SaveDebit);
            });
            PrintCommand = new CustomCommand(async (e) =>
            {
                // PrintDto is set only by SaveDebit when it offers printing, so it is null until a
                // debit has been saved on a printing device.
                if (PrintDto == null)
                {
                    await ShowErrorInformationPopup(AppResources.CollectionEntryViewModel_YazdirilacakEvrakBulunamadi);
                    return;
                }
                // The current VAT flag is copied onto the receipt so it matches the totals, then
                // the document is rendered to bytes and sent to the Bluetooth printer.
                PrintDto.UsingVat = VatInfo.UsingVat;
                var byteArray = new PrintableCollectionDocument().GenerateDebitDocument(PrintDto);
                PrinterService.PrintViaBluetooth(byteArray);
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            CancelCommand = new CustomCommand(async (e) =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
        }

        /// <summary>
        /// All three fields are validated so that each can show its message, but the VAT rate
        /// counts toward the result only when VAT is in use.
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
        /// Each line's AmountWithVatRate is treated as its VAT part and added to Amount for the
        /// total. For example, amounts of 100 and 50 with VAT parts of 18 and 9 give 150, 27 and a
        /// total of 177 with VAT on, or 150 with VAT off; TotalVatAmount is filled in either case.
        /// </summary>
        private void CalculateAmounts()
        {
            TotalExpenseAmount = ExpenseUserSelectedList.Sum(c => c.Amount);
            TotalVatAmount = ExpenseUserSelectedList.Sum(c => c.AmountWithVatRate);
            TotalAmount = VatInfo.UsingVat ? ExpenseUserSelectedList.Sum(c => c.AmountWithVatRate + c.Amount) : ExpenseUserSelectedList.Sum(c => c.Amount);
        }

        /// <summary>
        /// Clearing SelectedExpense writes into the old field instances before they are replaced.
        /// The new ValidatableProperty instances start without rules, so AddValidations runs again,
        /// and a new popup is built so it binds to the new instances.
        /// </summary>
        private void ResetExpensePopup()
        {
            SelectedExpense = null;
            ExpenseDescription = string.Empty;
            InternalExpense = new ValidatableProperty<string>();
            InternalExpenseAmount = new ValidatableProperty<decimal>();
            InternalVatRate = new ValidatableProperty<decimal>();
            AddValidations();
            AddExpensePopup = new AddExpensePopup
            {
                BindingContext = this
            };
        }

        /// <summary>
        /// KDV Bilgisini Getirir
        /// </summary>
        public async Task GetSiteVatInfo()
        {
            // When the call fails or returns no data, the default VAT settings and currency stay
            // in place.
            ServiceResult<SiteVat> response = await DebitService.GetSiteVatInfo();
            if (response.Success && response.Data != null)
            {
                VatInfo = response.Data;
                Currency = response.Data.Currency;
            }
        }

        /// <summary>
        /// Seçilen kişinin dairesini getirir
        /// </summary>
        public async Task GetUserApartments()
        {
            // The old list and selection are cleared before the call, so a failed response leaves
            // no apartment listed or selected.
            ApartmentList.Clear();
            SelectedApartment = null;
            ServiceResult<List<KeyValueDto>> response = await DebitService.GetApartments(SelectedUser?.ExternalId);
            await ControlServiceResult(response);
            if (response.Success && response.Data != null)
            {
                // The list is filled only on a successful response with data.
                ApartmentList.AddRange(response.Data);
            }
        }

        public async Task GetCompensationInfo()
        {
            // On success, the server settings are loaded into their editable form and copied into
            // CompensationPostDto, so both objects start out equal.
            var result = await DebitService.GetCompensationInfo();
            await ControlServiceResult(result);
            if (result.Success)
            {
                CurrentCompensationInfo = result.Data;
                CurrentCompensationInfo.FillValidatablePropertiesForEdit();
                UpdatePostCompensation();
            }
        }

        /// <summary>
        /// Copies edited compensation values into the object that is posted; called after loading
        /// and on a validated popup save.
        /// </summary>
        private void UpdatePostCompensation()
        {
            CompensationPostDto.Apply = CurrentCompensationInfo.Apply;
            CompensationPostDto.StartDate = CurrentCompensationInfo.InternalStartDate.Value;
            CompensationPostDto.Rate = CurrentCompensationInfo.InternalRate.Value;
            CompensationPostDto.SelectedCalculatedType = CurrentCompensationInfo.InternalCalculateType.Value;
            CompensationPostDto.SelectedDateType = CurrentCompensationInfo.InternalDateType.Value;
        }

        /// <summary>
        /// Reverse copy used on cancel; the rate is cast to decimal for the edited object.
        /// </summary>
        private void UpdateCurrentCompensationInfo()
        {
            CurrentCompensationInfo.Apply = CompensationPostDto.Apply;
            CurrentCompensationInfo.StartDate = CompensationPostDto.StartDate;
            CurrentCompensationInfo.Rate = (decimal)CompensationPostDto.Rate;
            CurrentCompensationInfo.SelectedCalculatedType = CompensationPostDto.SelectedCalculatedType;
            CurrentCompensationInfo.SelectedDateType = CompensationPostDto.SelectedDateType;
        }
        /// <summary>
        /// Ortak Borç Kaydı Atar
        /// </summary>
        public async Task SaveDebit()
        {
            // Closes any open popup first, such as the confirmation popup when called through
            // ConfirmCommand. Display names are then looked up by id in the loaded lists, and an
            // id with no match gives a null name.
            await CurrentPage.Navigation.PopAllPopupCustom();
            NewDebit.FiscalQuarterName = FiscalQuarterList.FirstOrDefault(x => x.ExternalId == NewDebit.InternalFiscalQuarterId.Value)?.Value;
            NewDebit.CategoryName = CategoryList.FirstOrDefault(x => x.ExternalId == NewDebit.InternalCategoryId.Value)?.Value;
            NewDebit.ProfileName = SelectedUser?.FullName;
            NewDebit.ApartmentName = ApartmentList.FirstOrDefault(x => x.ExternalId == NewDebit.InternalApartmentId.Value)?.Value;
            NewDebit.CompensationApply = CompensationPostDto.Apply;
            NewDebit.CompensationCalculateType = CompensationPostDto.SelectedCalculatedType;
            NewDebit.CompensationDateType = CompensationPostDto.SelectedDateType;
            NewDebit.CompensationRate = (decimal)CompensationPostDto.Rate;
            NewDebit.CompensationStartDate = CompensationPostDto.StartDate;

            // The payload is built from NewDebit together with a snapshot of the expense lines and
            // the current VAT flag.
            ServiceResult<DebitReceiptPrintDto> result = await DebitService.CreateDebit(NewDebit.GetDebitForPost(ExpenseUserSelectedList.ToList(), VatInfo.UsingVat));
			await ControlServiceResult(result);
            if (result.Success)
            {
                // Printing is offered only on an Android device whose manufacturer and model match
                // the listed pairs and whose printer service reports printing support; only then
                // is PrintDto kept.
                if (DeviceInfo.Manufacturer == "SUNMI" && (DeviceInfo.Model == "P2-EU" || DeviceInfo.Model == "V1s-G") && DeviceInfo.Platform == DevicePlatform.Android && IsPrintableDevice())
                {
                    PrintDto = result.Data;
                    await ShowActionPopup(AppResources.DebitDetailViewModel_KaydettiginizBorcEvrakiniYazdirmak, AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir,
                    "Print.svg", PrintCommand, CancelCommand);
                }
                // NewDebit is sent with the refresh event so that a listening debit list can
                // reload, and then the page navigates back and shows a success toast.
                Event.Send("DebitListRefresh", NewDebit);
                await NavigationManager.GoBack();
                ShowSuccessToast(AppResources.NewDebitPageViewModel_BorcBasariIleOlusturulmustur, TimeSpan.FromSeconds(2));
            }
        }

        /// <summary>
        ///  Borç kategorilerini getirir
        /// </summary>
        public async Task GetCategoryList()
        {
            // Categories are appended to the list rather than replacing it, so the list is filled
            // once from Init.
            ServiceResult<List<KeyValueDto>> result = await DebitService.GetCategories();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                CategoryList.AddRange(result.Data);
            }
        }

        public async Task GetExpenseList()
        {
            ServiceResult<List<ExpenseItemListDto>> result = await DebitService.GetExpenses();
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Unlike the category and apartment loaders, this one adds the data after checking
                // only Success, not that Data is non-null.
                ExpenseList.AddRange(result.Data);
            }
        }
        /// <summary>
        /// Mali Çeyrekleri getirir
        /// </summary>
        public async Task GetFiscalQuarterList()
        {
            // The fiscal data is kept for Init's default-quarter lookup, and its quarters fill the
            // picker list.
            ServiceResult<FiscalDto> result = await DebitService.GetFiscals();
            await ControlServiceResult(result);
            if (result.Success)
            {
                FiscalData = result.Data;
                FiscalQuarterList.AddRange(result.Data.FiscalQuarters);
            }
        }
        /// <summary>
        /// Delegates the printing-support check to the Bluetooth printer service resolved in the
        /// constructor.
        /// </summary>
        private bool IsPrintableDevice()
        {
            return PrinterService.IsPrintableDevice();
        }
    }
}
