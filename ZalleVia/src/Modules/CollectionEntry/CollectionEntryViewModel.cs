/*
 * View model of the new-collection screen. On construction it defaults the collection date to now,
 * builds its commands and loads the cash boxes. Picking a person through the search modal loads
 * that person's apartments and amounts into ApartmentList. The total in AmountValue and the
 * per-category amounts edited in the accordion are kept in step in both directions, and two flags
 * stop each update from feeding back into the other. Saving posts the DTO built from
 * ApartmentList, offers printing on supported devices, announces the new entry through
 * MessagingCenter and navigates back.
 */
using ZalleVia.Entities;
using ZalleVia.Modules.Bank;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.ViewModel;
using ZalleVia.DS;
using ZalleVia.Utility;
using MvvmHelpers;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionEntryViewModel : BaseViewModel
    {
        private KeyValueDto selectedCash;
        private Modules.Persons.Models.PersonListDto selectedUser;
        private bool showAmountEntry;

        public int CurrentCollectionId { get; set; }

        /// <summary>
        /// This is false while GetUserDepts rebuilds ApartmentList, so ValueChangedCommand ignores
        /// changes raised during the load. The early return for a profile without apartments leaves
        /// it false until a later load completes.
        /// </summary>
        public bool AccordionInited { get; set; }

        /// <summary>
        /// This is set only while ValueChangedCommand writes the summed total, so the AmountValue
        /// callback does not redistribute a total that came from the categories themselves.
        /// </summary>
        public bool AmountValueChangedFromAccordion { get; set; }

        public ObservableRangeCollection<KeyValueDto> CashList { get; set; } = new ObservableRangeCollection<KeyValueDto>();

        public KeyValueDto SelectedCash
        {
            get
            {
                return selectedCash;
            }
            set
            {
                selectedCash = value;
                // Mirrors the selection into the DTO's validated id, which ValidateFields and
                // GetCollectionEntryForPost read.
                NewCollectionEntry.InternalCashEntryId.Value = value.Id;
            }
        }

        public ObservableRangeCollection<BankTransactionDetailRow> ApartmentList { get; set; } = new ObservableRangeCollection<BankTransactionDetailRow>();

        public CollectionEntryDto NewCollectionEntry { get; set; } = new CollectionEntryDto();


        public Modules.Persons.Models.PersonListDto SelectedUser
        {
            get
            {
                return selectedUser;
            }
            set
            {
                selectedUser = value;
                OnPropertyChanged("SelectedUser");
                // The person's Id becomes the DTO's InternalUserId and later the posted ProfileId.
                NewCollectionEntry.InternalUserId.Value = value.Id;
            }
        }

        public bool ShowAmountEntry
        {
            get
            {
                return showAmountEntry;
            }
            set
            {
                showAmountEntry = value;
                OnPropertyChanged("ShowAmountEntry");
            }
        }

        public string Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                OnPropertyChanged("Currency");
            }
        }

        public ICollectionService CollectionService { get; set; }

        public Modules.Bank.IBankService BankService { get; set; }

        public ValidatableProperty<decimal> AmountValue { get; set; } = new ValidatableProperty<decimal>(false, true);

        /// <summary>
        /// Returns true for a category that has an amount to post, a positive Value or a negative
        /// Id. Items are cast to VoucherCategories, so an item of any other type throws.
        /// </summary>
        public Func<object, bool> HidePredicate { get; set; } = c =>
        {
            var category = (VoucherCategories)c;
            return category.InternalValueForPost.Value > 0 || category.Value > 0 || category.Id < 0;
        };

        public Func<object, bool> ShowPredicate { get; set; } = c => true;

        public Func<object, object> InitOrderPredicate { get; set; } = c => ((VoucherCategories)c).Value;

        public ICommand NavigateToUserCommand { get; set; }

        public ICommand UserSelectedCommand { get; set; }

        public ICommand SaveCommand { get; set; }

        public ICommand ValueChangedCommand { get; set; }

        public ICommand CancelPopupCommand { get; set; }

        public ICommand ShowAmountPopup { get; set; }

        public ICommand PrintCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// The display currency defaults to TL until GetUserDepts takes it from the first
        /// apartment.
        /// </summary>
        private string currency = "TL";

        /// <summary>
        /// Resolved from the Xamarin.Forms DependencyService when the view model is created.
        /// </summary>
        public IPrinterBluetooth PrinterService { get; set; } = DependencyService.Get<IPrinterBluetooth>();

        public CollectionEntryViewModel(Page currentPage, ICollectionService collectionService, Modules.Bank.IBankService bankService) : base(currentPage, false, "")
        {
            CollectionService = collectionService;
            BankService = bankService;
            BankService = bankService;
            CollectionService = collectionService;
            // The DTO validates the date as required, so it starts filled with the current time.
            NewCollectionEntry.InternalCollectionDate.Value = DateTime.Now;
            Init();
        }

        /// <summary>
        /// It is async void because the constructor starts it. The commands are built before the
        /// cash list load, so they exist while that load runs.
        /// </summary>
        public async void Init()
        {
            InitCommands();

            await LoadData(true, true, new Func<Task>[]
            {
                GetCashList
            });
        }

        /// <summary>
        /// This is the callback given to the search modal, and any selection other than a
        /// PersonListDto is ignored.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            var c = (e as Modules.Persons.Models.PersonListDto);
            if (c != null)
                UserSelectedCommand?.Execute(c);
        }

        public override void InitCommands()
        {
            NavigateToUserCommand = new CustomCommand(async () =>
            {
                // The search modal reports the chosen person through OnPersonSelect.
                await NavigationManager.PushModalAsync(new SearchModals.SearchUser(OnPersonSelect, false, true, false, false, false, false, null), true);
            });

            // Stores the person, reveals the amount entry, and loads that person's apartments and
            // amounts through GetUserDepts.
            UserSelectedCommand = new CustomCommand(async e =>
            {
                if (e != null)
                {
                    var c = (e as Modules.Persons.Models.PersonListDto);
                    if (c != null)
                    {
                        SelectedUser = c;
                        ShowAmountEntry = true;

                        await LoadData(true, true, new Func<Task>[]
                        {
                            GetUserDepts
                        });
                    }
                }
            });

            SaveCommand = new CustomCommand(async () =>
            {
                await LoadData(true, true, new Func<Task>[]
                {
                    SaveCollection
                });
            });

            // Recomputes the total from every category's amount to post after an accordion edit.
            // For example, categories of 100, 50 and 25 across two apartments set AmountValue to
            // 175. The flag set around the write keeps the AmountValue callback from
            // redistributing that total.
            ValueChangedCommand = new Command(() =>
            {
                if (!AccordionInited)
                    return;


                AmountValueChangedFromAccordion = true;
                AmountValue.Value = this.ApartmentList.Sum(c => c.Categories.Sum(t => t.InternalValueForPost.Value));
                AmountValue.RaiseValuePropertyChanged();
                AmountValueChangedFromAccordion = false;
            });


            CancelPopupCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            // Validates the date, cash box and person, then saves directly when the person has
            // apartments. On failure it waits half a second and, if the parameter is a ScrollView
            // whose content is a StackLayout, scrolls to the first invalid control.
            ShowAmountPopup = new CustomCommand(async e =>
            {
                if (NewCollectionEntry.ValidateFields())
                {
                    if (!ApartmentList.Any())
                    {
                        ShowSuccessToast("Seçilen profilin ilişkili bir dairesi bulunmamaktadır.", TimeSpan.FromSeconds(3));
                    }
                    else
                    {
                        await LoadData(true, true, new Func<Task>[]
                     {
                    SaveCollection
                     });
                    }
                }
                else
                {
                    await Task.Delay(500);
                    var scrollView = e as ScrollView;

                    if (scrollView != null && scrollView.Content != null)
                    {
                        var tmp = scrollView.Content as StackLayout;
                        if (tmp != null)
                            await scrollView.NavigateToFirstNonValidFormControl(tmp);
                    }
                }
            });


            PrintCommand = new CustomCommand(async () =>
            {
                // Only SaveCollection sets PrintDto, and only on a supported printer device.
                if (PrintDto == null)
                {
                    await ShowErrorInformationPopup("Yazdırılacak evrak bulunamadı", "Tamam");
                    return;
                }

                var generator = new PrintableCollectionDocument();
                var content = generator.GenerateDocument(PrintDto);

                PrinterService.PrintViaBluetooth(content);

                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });


            CancelCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            base.InitCommands();
        }

        /// <summary>
        /// Loads the selected person's bank detail and rebuilds ApartmentList. The total of all
        /// category Values becomes AmountValue, AddDefaultAmounts receives that total, and each
        /// apartment gets its validation rules before it is added. Each load replaces the
        /// AmountValue callback, which captures that load's data. Later edits of the total
        /// therefore go to UpdateDefaultAmounts for the apartments now shown, unless the edit came
        /// from the accordion.
        /// </summary>
        public async Task GetUserDepts()
        {
            AccordionInited = false;
            var serviceResult = await BankService.GetUserBankDetail(SelectedUser.ExternalId, null);

            await ControlServiceResult(serviceResult);

            if (serviceResult.Success)
            {
                {
                    if (serviceResult.Data == null || serviceResult.Data.Apartments == null || !serviceResult.Data.Apartments.Any())
                    {
                        ShowSuccessToast("Seçilen profilin ilişkili bir dairesi bulunmamaktadır.", TimeSpan.FromSeconds(3));
                        ApartmentList.Clear();
                        return;
                    }
                    else
                    {
                        ApartmentList.Clear();
                        // The currency is taken from the first apartment only.
                        Currency = serviceResult.Data.Apartments.FirstOrDefault().Currency;
                        var totalAmount = serviceResult.Data.Apartments.Sum(c => c.Categories.Sum(t => t.Value));
                        AmountValue.Value = totalAmount;
                        AmountValue.RaiseValuePropertyChanged();

                        AmountValue.ValueChangedCallBack = e =>
                        {
                            if (AmountValueChangedFromAccordion)
                                return;

                            serviceResult.Data.UpdateDefaultAmounts(e);
                        };

                        serviceResult.Data.AddDefaultAmounts(totalAmount);

                        foreach (var item in serviceResult.Data.Apartments)
                        {
                            item.AddValidationRules();
                        }

                        ApartmentList.AddRange(serviceResult.Data.Apartments, NotifyCollectionChangedAction.Add);
                    }
                }
            }

            AccordionInited = true;
        }

        /// <summary>
        /// Appends to CashList without clearing it; in this class only Init calls it.
        /// </summary>
        public async Task GetCashList()
        {
            var cashResult = await CollectionService.GetCashes();
            CashList.AddRange(cashResult.Data, NotifyCollectionChangedAction.Add);
        }
        private CollectionPrintDto PrintDto { get; set; }
        /// <summary>
        /// Closes all popups and posts the DTO built from the current ApartmentList. On success it
        /// offers printing on a matching device, sends the entry under the CollectionCreated
        /// message, navigates back and shows a success toast. Every result goes through
        /// ControlServiceResult, and on failure the page stays open.
        /// </summary>
        public async Task SaveCollection()
        {

            await CurrentPage.Navigation.PopAllPopupCustom(true);

            var result = await CollectionService.CreateCollection(NewCollectionEntry.GetCollectionEntryForPost(ApartmentList.ToList()));
            await ControlServiceResult(result);

            if (result.Success)
            {
                // Printing is offered only on Android devices from one manufacturer, with one of
                // two model strings, whose printer service reports that it can print.
                if (DeviceInfo.Manufacturer == "SUNMI")
                {
                    if (DeviceInfo.Model == "P2-EU" || DeviceInfo.Model == "V1s-G")
                    {
                        if (DeviceInfo.Platform == DevicePlatform.Android)
                        {
                            if (IsPrintableDevice())
                            {
                                PrintDto = result.Data;
                                await ShowActionPopup("Kaydettiğiniz tahsilat evrakını yazdırmak ister misiniz?", "Evet", "Hayır", "Print.svg", PrintCommand, CancelCommand);
                            }
                        }
                    }
                }

                MessagingCenter.Instance.Send(NewCollectionEntry, "CollectionCreated");

                await NavigationManager.GoBack();
                ShowSuccessToast("Tahsilat başarı ile oluşturulmuştur.", TimeSpan.FromSeconds(2));
            }
        }


        private bool IsPrintableDevice()
        {
            return PrinterService.IsPrintableDevice();
        }
    }
}
