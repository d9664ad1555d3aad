/*
 * Drives the page for entering a new collection record. At startup it loads cash accounts. When a
 * person is picked in the search modal, it fetches that person's debts, grouped by apartment and
 * category, into an accordion. It keeps one total amount and the per-category amounts in step in
 * both directions. The save path posts the record, and on matching Android devices it offers to
 * print the returned document. Two flags, IsAccordionInitialized and
 * IsAmountValueChangedFromAccordion, guard that two-way sync. NewCollectionEntry must exist before
 * SelectedCash or SelectedUser is set.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.ViewModel;
using ZalleVia.DS;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.CollectionEntry
{
    public class NewCollectionEntryViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Posted by SaveCollection; created in the constructor, and written into by the
        /// SelectedCash and SelectedUser setters.
        /// </summary>
        private CollectionCreateDto _newCollectionEntry;
        private ObservableRangeCollection<KeyValueDto> _cashes;
        private ObservableRangeCollection<ApartmentCollectionDto> _apartments;
        private KeyValueDto _selectedCash;
        private PersonListDto _selectedUser;
        private bool _showAmountEntry;
        private readonly ICollectionService CollectionService;
        /// <summary>
        /// Stays "TL" until GetUserDebts replaces it with the currency of the first apartment
        /// returned.
        /// </summary>
        private string _currency = "TL";
        /// <summary>
        /// Resolved through DependencyService in the constructor; used for the device check and for
        /// printing.
        /// </summary>
        private readonly IPrinterBluetooth PrinterService;

        #endregion

        #region Properties

        private bool IsAccordionInitialized { get; set; } // Init tamamlandığında true
        private bool IsAmountValueChangedFromAccordion { get; set; } // Tüm tahakkukları tek seferde değiştirdiğimiz için accordion ile yapılan değişiklikte init değerinin 0'a çekilmesini engellemek için true
        /// <summary>
        /// Set only after a successful create on a printable device; PrintCommand shows an error
        /// popup while it is null.
        /// </summary>
        private CollectionPrintDto PrintData { get; set; }
        /// <summary>
        /// Holds the total shown in the amount entry: set from the debt sum, recomputed from
        /// category values by ValueChangedCommand, and pushed back to categories through
        /// ValueChangedCallBack.
        /// </summary>
        public ValidatableProperty<decimal> InternalAmountValue { get; set; }

        public CollectionCreateDto NewCollectionEntry
        {
            get { return _newCollectionEntry; }
            set { SetProperty(ref _newCollectionEntry, value); }
        }

        public ObservableRangeCollection<KeyValueDto> Cashes
        {
            get { return _cashes; }
            set { SetProperty(ref _cashes, value); }
        }

        public ObservableRangeCollection<ApartmentCollectionDto> Apartments
        {
            get { return _apartments; }
            set { SetProperty(ref _apartments, value); }
        }

        public KeyValueDto SelectedCash
        {
            get { return _selectedCash; }
            set
            {
                SetProperty(ref _selectedCash, value);
                // Dereferences NewCollectionEntry and the new value, so assigning null throws
                // after the change notification has already fired.
                NewCollectionEntry.InternalCashEntryId.Value = _selectedCash.ExternalId;
            }
        }

        public PersonListDto SelectedUser
        {
            get { return _selectedUser; }
            set { 
                SetProperty(ref _selectedUser, value);
                // Same pattern as SelectedCash: a null person throws here, and GetUserDebts later
                // reads this person's ExternalId.
                NewCollectionEntry.InternalUserId.Value = _selectedUser.ExternalId;
            }
        }

        public bool ShowAmountEntry
        {
            get { return _showAmountEntry; }
            set
            {
                // Unlike the other properties, this raises PropertyChanged even when the value is
                // unchanged.
                _showAmountEntry = value;
                OnPropertyChanged(nameof(ShowAmountEntry));
            }
        }
        public string Currency
        {
            get { return _currency; }
            set { SetProperty(ref _currency, value); }
        }

        #region Commands
        public ICommand NavigateToUserCommand { get; set; }
        public ICommand UserSelectedCommand { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand ValueChangedCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand ShowAmountPopup { get; set; }
        public ICommand PrintCommand { get; set; }
        #endregion
        #region Accordion Properties
        /// <summary>
        /// Traced: Value 0, InternalValueForPost 0 and a non-empty ExternalId gives false; any
        /// positive amount or an empty ExternalId gives true. Items that are not
        /// CollectionCategoryDto throw InvalidCastException.
        /// </summary>
        public Func<object, bool> HidePredicate { get; set; } = c => ((CollectionCategoryDto)c).InternalValueForPost.Value > 0 || ((CollectionCategoryDto)c).Value > 0 || string.IsNullOrEmpty(((CollectionCategoryDto)c).ExternalId); // Sıfır değerindeki veya eklenmemiş tahakkuklar listelenmez
        public Func<object, bool> ShowPredicate { get; set; } = c => true; // Listeye eklenecek tüm tahakkuklar
        public Func<object, object> InitOrderPredicate { get; set; } = c => ((CollectionCategoryDto)c).Value; // Sıralama
        #endregion
        #endregion
        #region LifeCycle
        /// <summary>
        /// Collections and NewCollectionEntry are created before InitCommands and Init, because
        /// Init starts an async load that adds to Cashes.
        /// </summary>
        public NewCollectionEntryViewModel(Page currentPage, ICollectionService collectionService) : base(currentPage)
        {
            CollectionService = collectionService;
            PrinterService = DependencyService.Get<IPrinterBluetooth>();
            Apartments = new ObservableRangeCollection<ApartmentCollectionDto>();
            Cashes = new ObservableRangeCollection<KeyValueDto>();
            NewCollectionEntry = new CollectionCreateDto{ InternalCollectionDate = { Value = DateTime.Now } };
            InternalAmountValue = new ValidatableProperty<decimal>(false, true);
            InitCommands();
            Init();
        }

        /// <summary>
        /// Async void: the constructor returns before cashes arrive, and callers cannot await or
        /// catch this load.
        /// </summary>
        public async void Init()
        {
            await LoadData(false, true, 
                GetCashes);
        }

        /// <summary>
        /// Callback handed to the SearchUser modal; arguments that are not a PersonListDto are
        /// ignored.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            if (e is PersonListDto person)
            {
                UserSelectedCommand?.Execute(person); // Backend' de kişinin borçları getirilecek
            }
        }
        public override void InitCommands()
        {
            NavigateToUserCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(
                    new SearchUser(OnPersonSelect)
                    {
                    });
            });

            UserSelectedCommand = new CustomCommand(async e =>
            {
                if (e is PersonListDto person)
                {
                    // Setting the user first fills InternalUserId and gives GetUserDebts the id it
                    // queries.
                    SelectedUser = person;
                    ShowAmountEntry = true;
                    await LoadData(true, false, GetUserDebts);
                }
            });
            SaveCommand = new CustomCommand(async () =>
            {
                await LoadData(true, false, SaveCollection);
            });
            /*
             * Accordion ile yapılan işlemlerin Entry' lere yansıması
             * ValueChangedCommand ile güncelleme yapılır
             * Accordion' daki Entry değişikliklerine göre InternalAmountValue se tekrar yazılır
             */
            ValueChangedCommand = new Command(() =>
            {
                // Ignored while GetUserDebts rebuilds the accordion, so populating it cannot
                // overwrite the total.
                if (!IsAccordionInitialized)
                    return;

                // While the flag is true, the callback set in GetUserDebts skips
                // UpdateDefaultAmounts, so a total derived from categories is not spread back onto
                // them. For example, categories of 40 and 60 give 100.
                IsAmountValueChangedFromAccordion = true;
                InternalAmountValue.Value = Apartments.Sum(c => c.Categories.Sum(t => t.InternalValueForPost.Value));
                InternalAmountValue.RaiseValuePropertyChanged();
                IsAmountValueChangedFromAccordion = false;
            });
            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            ShowAmountPopup = new CustomCommand(async e =>
            {
                // Saving needs valid fields and at least one apartment; otherwise it shows a
                // toast, or scrolls to the first invalid control.
                if (NewCollectionEntry.ValidateFields())
                {
                    if (!Apartments.Any())
                    {
                        ShowSuccessToast(AppResources.BankCategoriesViewModel_SecilenProfilinIliskiliBir, TimeSpan.FromSeconds(3));
                    }
                    else
                        await LoadData(true, false, SaveCollection);
                }
                else
                {
                    await Task.Delay(500); // Error mesajlarının oluşması için task içine alındı
                    // Scrolling only happens when the command parameter is a ScrollView whose
                    // content is a StackLayout.
                    if (e is ScrollView scrollView && scrollView.Content is StackLayout content)
                    {
                        await scrollView.NavigateToFirstNonValidFormControl(content);
                    }
                }
            });
            PrintCommand = new CustomCommand(async () =>
            {
                if (PrintData == null)
                {
                    await ShowErrorInformationPopup(AppResources.CollectionEntryViewModel_YazdirilacakEvrakBulunamadi,null);
                    return;
                }
                // PrintData is not cleared after printing, so running the command again sends the
                // same document.
                var generator = new PrintableCollectionDocument();
                var document = generator.GenerateDocument(PrintData);
                PrinterService.PrintViaBluetooth(document);
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            base.InitCommands();
        }
        //Tahsilat POST işleminden sonra belgeyi yazdırmadan önce IsPrintableDevice in kullanılması gerekir

        private bool IsPrintableDevice()
        {
            // Only reached from SaveCollection, after the manufacturer, model and Android platform
            // checks pass.
            return PrinterService.IsPrintableDevice();
        }

        /// <summary>
        /// Appends without clearing, so it is meant to run once from Init. On failure or null data,
        /// Cashes keeps its current items after ControlServiceResult handles the result.
        /// </summary>
        public async Task GetCashes()
        {
            var result = await CollectionService.GetCashes();
            await ControlServiceResult(result);
            if (!result.Success || result.Data==null) return;
            
            Cashes.AddRange(result.Data);
        }
        #endregion
        #region Events

        public async Task GetUserDebts()  // Kişi seçilince borçları key value olarak gelir
        {
            // Reset here and set back to true on every exit path, including a failed service call,
            // which falls through to the end.
            IsAccordionInitialized = false;
            var result = await CollectionService.GetUserDebts(SelectedUser.ExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // A null or empty apartment list clears the accordion and shows the toast also
                // used by ShowAmountPopup.
                if (result.Data?.Apartments == null || !result.Data.Apartments.Any())
                {
                    ShowSuccessToast(AppResources.BankCategoriesViewModel_SecilenProfilinIliskiliBir, TimeSpan.FromSeconds(3));
                    Apartments.Clear();
                    IsAccordionInitialized = true;
                    return;
                }
                // Bu noktada Entry değişiklikleri Accordion' a işlenir
                var total = result.Data.Apartments.Sum(c => c.Categories.Sum(t => t.Value));
                // Receives the sum of every category Value across apartments; for example,
                // categories of 150 and 50 pass 200.
                result.Data.AddDefaultAmounts(total);
                Currency = result.Data.Apartments
                    .FirstOrDefault()?.Currency;
                Apartments.Clear();
                Apartments.AddRange(result.Data.Apartments); 
                // Bu noktada Accordıon daki değişiklikler Entry lere işlenir

                InternalAmountValue.Value = total;
                // Raised explicitly so the amount entry shows the new total.
                InternalAmountValue.RaiseValuePropertyChanged();

                // Replaced on each debt load and captures that load's result.Data, so a user edit
                // to the total reaches only the latest debts.
                InternalAmountValue.ValueChangedCallBack = e =>
                {
                    if (IsAmountValueChangedFromAccordion)
                        return;
                    result.Data.UpdateDefaultAmounts(e);
                };
            }

            IsAccordionInitialized = true;
        }

        public async Task SaveCollection()
        {
            // Closes open popups, such as the amount popup, before posting.
            await CurrentPage.Navigation.PopAllPopupCustom();
            
            // Copies the accordion's per-category amounts into the DTO so the post reflects the
            // current edits.
            NewCollectionEntry.FillValues(Apartments);

            var result = await CollectionService.CreateCollection(NewCollectionEntry);
            await ControlServiceResult(result);

            if (result.Success)
            {
                //Yazdırma Sadece Sunmi2 ve Sunmi2 Pro için ekrana gelecek
                if (DeviceInfo.Manufacturer == "SUNMI")
                {
                    // Printing is offered only for this manufacturer and these two model strings.
                    if ( DeviceInfo.Model == "P2-EU"||DeviceInfo.Model == "V1s-G")
                    {
                        if (DeviceInfo.Platform==DevicePlatform.Android && IsPrintableDevice())
                        {
                            // Stored before the popup so PrintCommand can build the document from
                            // it.
                            PrintData = result.Data; // Yazdırma verisi kaydediliyor

                            await ShowActionPopup(AppResources.CollectionEntryViewModel_KaydettiginizTahsilatEvrakiniYazdirmak, AppResources.BaseViewModel_Evet,
                       AppResources.BaseViewModel_Hayir, "Print.svg", PrintCommand, CancelPopupCommand);

                        }
                    }
                }
                // Runs only on success, after any print popup: it asks the list to refresh, leaves
                // the page and shows a toast. On failure the page stays open.
                Event.Send("CollectionListRefresh");
                await NavigationManager.GoBack();
                ShowSuccessToast(AppResources.CollectionEntryViewModel_TahsilatBasariIleOlusturulmustur,
                    TimeSpan.FromSeconds(2));

            }
        }
        #endregion
    }
}
