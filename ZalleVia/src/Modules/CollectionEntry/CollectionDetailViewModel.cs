/*
 * Backs a screen for one collection record, loaded by its external id, where the user can change
 * the person, cash entry, category and apartment, and can update, delete, print or share the
 * record. Init runs loaders through the base LoadData in three steps. The detail loads first
 * because every later loader reads CurrentCollection. Next come the lookup lists and the two
 * settings calls that add required-field rules. Last comes the report that enables sharing. The
 * Selected setters copy each picked item's ExternalId into the matching Internal id field on
 * CurrentCollection. Update and delete each go through a confirmation popup, and success pops the
 * page and sends CollectionListRefresh.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.DS;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Linq;
using Rg.Plugins.Popup.Extensions;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Set once in the constructor and used as the key for the detail, report and remove calls.
        /// </summary>
        readonly string CollectionExternalId;
        CollectionDetailDto _currentCollection;
        ObservableRangeCollection<KeyValueDto> _cashes;
        ObservableRangeCollection<KeyValueDto> _categories;
        ObservableRangeCollection<KeyValueDto> _apartments;
        KeyValueDto _selectedCash;
        KeyValueDto _selectedCategory;
        PersonListDto _selectedUser;
        KeyValueDto _selectedApartment;
        bool _isCategoryUsed;
        bool _isApartmentUsed;
        bool _isLocked;
        string _lockedInfoText;

        /// <summary>
        /// Non-null only on a device that passed the print check, either after the detail loads or
        /// after a successful update; the print commands read it.
        /// </summary>
        CollectionPrintDto PrintData { get; set; }
        /// <summary>
        /// Set by GetCollectionReport; ShareCommand does nothing while it is null.
        /// </summary>
        CollectionReportDto CurrentCollectionReportUrl { get; set; }

        public CollectionDetailDto CurrentCollection
        {
            get { return _currentCollection; }
            set { SetProperty(ref _currentCollection, value); }
        }
        public ObservableRangeCollection<KeyValueDto> Cashes
        {
            get { return _cashes; }
            set { SetProperty(ref _cashes, value); }
        }
        public ObservableRangeCollection<KeyValueDto> Categories
        {
            get { return _categories; }
            set { SetProperty(ref _categories, value); }
        }
        public ObservableRangeCollection<KeyValueDto> Apartments
        {
            get { return _apartments; }
            set { SetProperty(ref _apartments, value); }
        }

        /// <summary>
        /// A non-null value is written into CurrentCollection before the change is raised, so it
        /// must only be set once CurrentCollection is loaded; null leaves CurrentCollection
        /// untouched.
        /// </summary>
        public KeyValueDto SelectedCash
        {
            get { return _selectedCash; }
            set
            {
                if (value != null)
                {
                    CurrentCollection.InternalCashEntryId.Value = value.ExternalId;
                    CurrentCollection.CashEntryName = value.Value;
                }
                SetProperty(ref _selectedCash, value);
            }
        }
        /// <summary>
        /// Same pattern as SelectedCash: a non-null pick updates both the internal category id and
        /// the display name on CurrentCollection.
        /// </summary>
        public KeyValueDto SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                if (value != null)
                {
                    CurrentCollection.InternalCategoryId.Value = value.ExternalId;
                    CurrentCollection.CategoryName = value.Value;
                }
                SetProperty(ref _selectedCategory, value);
            }
        }
        /// <summary>
        /// Only the internal user id is written here; the profile id and name are set separately by
        /// UserSelectedCommand.
        /// </summary>
        public PersonListDto SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                if (value != null)
                {
                    CurrentCollection.InternalUserId.Value = value.ExternalId;
                }
                SetProperty(ref _selectedUser, value);
            }
        }
        /// <summary>
        /// Setting null does not clear InternalApartmentId, which is why
        /// ChangeApartmentsByProfileId resets that field itself.
        /// </summary>
        public KeyValueDto SelectedApartment
        {
            get { return _selectedApartment; }
            set
            {
                if (value != null)
                {
                    CurrentCollection.InternalApartmentId.Value = value.ExternalId;
                    CurrentCollection.ApartmentName = value.Value;
                }
                SetProperty(ref _selectedApartment, value);
            }
        }

        public bool IsCategoryUsed
        {
            get { return _isCategoryUsed; }
            set { SetProperty(ref _isCategoryUsed, value); }
        }
        public bool IsApartmentUsed
        {
            get { return _isApartmentUsed; }
            set { SetProperty(ref _isApartmentUsed, value); }
        }
        public bool IsLocked
        {
            get { return _isLocked; }
            set { SetProperty(ref _isLocked, value); }
        }
        public string LockedInfoText
        {
            get { return _lockedInfoText; }
            set { SetProperty(ref _lockedInfoText, value); }
        }

        public ICommand NavigateToUserCommand { get; set; }
        public ICommand UserSelectedCommand { get; set; }
        public ICommand ShowAmountPopup { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand ShowRemovePopupCommand { get; set; }
        public ICommand RemoveCommand { get; set; }
        public ICommand PrintCommand { get; set; }
        public ICommand PrintToolbarCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand ShareCommand { get; set; }

        private readonly ICollectionService CollectionService;
        private readonly IPrinterBluetooth PrinterService;
        /// <summary>
        /// The printer service comes from the Xamarin.Forms DependencyService, and the three lists
        /// are created empty so the loaders can append to them. InitCommands must run before Init
        /// because the loaders attach toolbar items bound to these commands.
        /// </summary>
        public CollectionDetailViewModel(Page currentPage, string collectionExternalId, ICollectionService collectionService) : base(currentPage)
        {
            CollectionService = collectionService;
            CollectionExternalId = collectionExternalId;
            PrinterService = DependencyService.Get<IPrinterBluetooth>();
            Cashes = new ObservableRangeCollection<KeyValueDto>();
            Categories = new ObservableRangeCollection<KeyValueDto>();
            Apartments = new ObservableRangeCollection<KeyValueDto>();

            InitCommands();
            Init();
        }

        public override void InitCommands()
        {
            // Opens the person search modal with OnPersonSelect as its callback, so a pick flows
            // back through UserSelectedCommand.
            NavigateToUserCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SearchUser(OnPersonSelect, false, true, false, false, false, false, null), true);
            });
            // Changing the person also moves the record to that person's profile. The apartment
            // list is then rebuilt for the new profile, because the old apartments belong to the
            // previous person.
            UserSelectedCommand = new CustomCommand(async (e) =>
            {
                var selectedPerson = e as PersonListDto;
                if (selectedPerson != null)
                {
                    SelectedUser = selectedPerson;
                    if (CurrentCollection != null)
                    {
                        CurrentCollection.ProfileExternalId = selectedPerson.ExternalId;
                        CurrentCollection.ProfileName = selectedPerson.FullName;
                        await LoadData(true, false, ChangeApartmentsByProfileId);
                    }
                }
            });
            // The confirmation popup appears only when the record is loaded and passes its own
            // field validation; otherwise nothing is shown.
            ShowAmountPopup = new CustomCommand(async (e) =>
            {
                if (CurrentCollection != null && CurrentCollection.ValidateFields())
                {
                    await ShowActionPopup(AppResources.CollectionDetailViewModel_BuEvrakiGuncellemekIstediginize, AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "InformationIcon.svg", SaveCommand, CancelPopupCommand, "", "", true, true);
                }
            });
            // Runs UpdateCollection through LoadData; this is bound as the popup's confirm action,
            // so it runs after the user accepts.
            SaveCommand = new CustomCommand(async () => { await LoadData(true, true, UpdateCollection); });
            ShowRemovePopupCommand = new CustomCommand(async () =>
            {
                await ShowActionPopup(AppResources.CollectionDetailViewModel_BuEvrakiSilmekIstediginize, AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "InformationIcon.svg", RemoveCommand, CancelPopupCommand, "", "", true, true);
            });
            RemoveCommand = new CustomCommand(async () => { await LoadData(true, true, RemoveCollection); });
            // Builds the printable document from PrintData, sends it to the Bluetooth printer, and
            // then closes any open popups, including the confirmation that triggered it.
            PrintCommand = new CustomCommand(async () =>
            {
                if (PrintData == null)
                {
                    await ShowErrorInformationPopup(AppResources.CollectionEntryViewModel_YazdirilacakEvrakBulunamadi, null);
                }
                else
                {
                    var documentArr = new PrintableCollectionDocument().GenerateDocument(PrintData);
                    PrinterService.PrintViaBluetooth(documentArr);
                    await CurrentPage.Navigation.PopAllPopupCustom(true);
                }
            });
            // Checks PrintData first so the confirmation is shown only when there is something to
            // print; otherwise the missing-document error appears.
            PrintToolbarCommand = new CustomCommand(async () =>
            {
                if (PrintData != null)
                {
                    await ShowActionPopup(AppResources.CollectionDetailViewModel_TahsilatEvrakiniYazdirmakIstediginize, AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "Print.svg", PrintCommand, CancelPopupCommand, "", "", true, true);
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.CollectionEntryViewModel_YazdirilacakEvrakBulunamadi, null);
                }
            });
            CancelPopupCommand = new CustomCommand(async (e) => { await CurrentPage.Navigation.PopAllPopupCustom(true); });
            // The share text combines a formatted line with the selected user's name and the
            // report URL on a new line; SelectedUser is set when the detail loads.
            ShareCommand = new CustomCommand(async (e) =>
            {
                if (CurrentCollectionReportUrl == null)
                {
                    return;
                }

                await Share.RequestAsync(new ShareTextRequest()
                {
                    Subject = AppResources.CollectionDetailViewModel_OdemeMakbuzu,
                    Text = string.Format(AppResources.CollectionDetailViewModel_AsagidakiLinkten0Adli, SelectedUser.FullName) + Environment.NewLine + CurrentCollectionReportUrl.Url,
                    Title = AppResources.CollectionDetailViewModel_Paylas
                });
            });
            base.InitCommands();
        }
        /// <summary>
        /// The steps are awaited one after another. If the detail call fails, CurrentCollection
        /// stays null and the later loaders skip their record-dependent parts.
        /// </summary>
        public async void Init()
        {
            await LoadData(false, true, GetCollectionDetail);

            await LoadData(false, true, GetCashes, GetCategories, GetApartments, GetCollectionTracking, GetSiteVatInfo);

            await LoadData(false, false, GetCollectionReport);
        }

        /// <summary>
        /// Callback from the search modal; anything that is not a PersonListDto is ignored.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            var kvp = e as PersonListDto;
            if (kvp != null)
            {
                UserSelectedCommand?.Execute(kvp);
            }
        }

        /// <summary>
        /// The print button is added only if the record has print data, the manufacturer string
        /// matches, the model is one of the two listed strings, the platform is Android, and the
        /// printer service reports the device as printable. PrintData is assigned only in that
        /// case.
        /// </summary>
        void AddPrintButtonToToolbarItem()
        {
            if (CurrentCollection?.PrintData != null && DeviceInfo.Manufacturer == "SUNMI")
            {
                if ((DeviceInfo.Model == "P2-EU" || DeviceInfo.Model == "V1s-G"))
                {
                    if (DeviceInfo.Platform == DevicePlatform.Android && IsPrintableDevice())
                    {
                        CurrentPage.ToolbarItems.Add(new ToolbarItem
                        {
                            IconImageSource = "print.png",
                            Command = PrintToolbarCommand
                        });
                        PrintData = CurrentCollection.PrintData;
                    }
                }
            }
        }

        bool IsPrintableDevice()
        {
            return PrinterService.IsPrintableDevice();
        }

        /// <summary>
        /// FillInternalValues runs before the record is published, so the internal id fields are
        /// ready before any Selected setter writes to them. A null profile name becomes an empty
        /// string in SelectedUser.
        /// </summary>
        public async Task GetCollectionDetail()
        {
            ServiceResult<CollectionDetailDto> result = await CollectionService.GetCollectionDetail(CollectionExternalId);
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                result.Data.FillInternalValues();
                CurrentCollection = result.Data;
                AddPrintButtonToToolbarItem();
                SelectedUser = new PersonListDto { ExternalId = CurrentCollection.ProfileExternalId, FullName = CurrentCollection.ProfileName ?? "" };

                // Picks one of two lock messages depending on whether the invoice lock is set.
                // IsLocked is true if either lock flag is set.
                LockedInfoText = CurrentCollection.IsLockedInvoice ? AppResources.CollectionDetailViewModel_KilitliEvrakUzerindeGuncellemeSilme : AppResources.CollectionDetailViewModel_KilitliEvrakUzerindeGuncelleme;
                IsLocked = CurrentCollection.IsLocked || CurrentCollection.IsLockedInvoice;
            }
        }
        /// <summary>
        /// If the record's cash entry is not in the fetched list, it is added from the record's own
        /// id and name, so the picker can still show it. For example, a fetched list of A and B
        /// with a record pointing at C named Old becomes A, B and C, and C is selected. An empty or
        /// null id is never added.
        /// </summary>
        public async Task GetCashes()
        {
            ServiceResult<List<KeyValueDto>> result = await CollectionService.GetCashes(false);
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                Cashes.AddRange(result.Data);
            }

            if (CurrentCollection != null && !CurrentCollection.CashEntryExternalId.IsNullOrEmptyGuid() && Cashes.All(x => x.ExternalId != CurrentCollection.CashEntryExternalId))
            {
                Cashes.Add(new KeyValueDto { ExternalId = CurrentCollection.CashEntryExternalId, Value = CurrentCollection.CashEntryName ?? "" });
            }
            // When nothing matches, for example when the record has no cash entry, SelectedCash
            // becomes null and the setter leaves CurrentCollection alone.
            SelectedCash = Cashes?.FirstOrDefault(x => x.ExternalId == CurrentCollection?.CashEntryExternalId);
        }
        public async Task GetCategories()
        {
            ServiceResult<List<KeyValueDto>> result = await CollectionService.GetCategories();
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                Categories.AddRange(result.Data);
            }

            // No empty-id check is made here. If the record's category id is missing from the
            // list, a placeholder with that id and name is appended either way.
            if (CurrentCollection != null && Categories.All(x => x.ExternalId != CurrentCollection.CategoryExternalId))
            {
                Categories.Add(new KeyValueDto { ExternalId = CurrentCollection.CategoryExternalId, Value = CurrentCollection.CategoryName ?? "" });
            }
            SelectedCategory = Categories?.FirstOrDefault(x => x.ExternalId == CurrentCollection?.CategoryExternalId);
        }
        /// <summary>
        /// Apartments are fetched only for a loaded record with a non-empty profile id, and this
        /// call's result is not passed to ControlServiceResult. The record's own apartment is
        /// appended if absent, in the same way as for cashes.
        /// </summary>
        public async Task GetApartments()
        {
            if (Apartments == null)
            {
                Apartments = new ObservableRangeCollection<KeyValueDto>();
            }

            if (CurrentCollection != null && !CurrentCollection.ProfileExternalId.IsNullOrEmptyGuid())
            {
                ServiceResult<List<KeyValueDto>> result = await CollectionService.GetApartments(CurrentCollection.ProfileExternalId);
                if (result.Success && result.Data != null)
                {
                    Apartments.AddRange(result.Data);
                }
            }

            if (CurrentCollection != null && !CurrentCollection.ApartmentExternalId.IsNullOrEmptyGuid() && Apartments.All(x => x.ExternalId != CurrentCollection.ApartmentExternalId))
            {
                Apartments.Add(new KeyValueDto { ExternalId = CurrentCollection.ApartmentExternalId, Value = CurrentCollection.ApartmentName ?? "" });
            }
            SelectedApartment = Apartments?.FirstOrDefault(x => x.ExternalId == CurrentCollection?.ApartmentExternalId);
        }
        /// <summary>
        /// Clears and refetches the list for the current profile. The selection is then dropped and
        /// the internal apartment id is set to the empty Guid string, because the null selection
        /// would otherwise keep the previous apartment's id.
        /// </summary>
        public async Task ChangeApartmentsByProfileId()
        {
            Apartments.Clear();

            if (CurrentCollection != null && !CurrentCollection.ProfileExternalId.IsNullOrEmptyGuid())
            {
                ServiceResult<List<KeyValueDto>> result = await CollectionService.GetApartments(CurrentCollection.ProfileExternalId);
                if (result.Success && result.Data != null)
                {
                    Apartments.AddRange(result.Data);
                }
            }

            SelectedApartment = null;
            if (CurrentCollection != null)
            {
                CurrentCollection.InternalApartmentId.Value = Guid.Empty.ToString();
            }
        }
        /// <summary>
        /// When apartment tracking is on, a non-empty rule is added to the internal apartment id so
        /// validation requires an apartment. Each call adds another rule, so it is meant to run
        /// once, after the detail has loaded.
        /// </summary>
        public async Task GetCollectionTracking()
        {
            ServiceResult<bool> result = await CollectionService.GetCollectionTracking();
            await ControlServiceResult(result);

            if (result.Success)
            {
                IsApartmentUsed = result.Data;
                if (IsApartmentUsed && CurrentCollection != null)
                {
                    CurrentCollection.InternalApartmentId.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<string>
                    {
                        ValidationMessage = AppResources.CollectionDetailViewModel_DaireSeciniz
                    });
                }
            }
        }
        /// <summary>
        /// Same pattern for categories: the VAT settings' UsingCategory flag turns on the category
        /// picker and adds a required rule to the internal category id.
        /// </summary>
        public async Task GetSiteVatInfo()
        {
            ServiceResult<Modules.Debit.SiteVat> result = await CollectionService.GetSiteVatInfo();
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                IsCategoryUsed = result.Data.UsingCategory;
                if (IsCategoryUsed && CurrentCollection != null)
                {
                    CurrentCollection.InternalCategoryId.Validations.Add(new Core.Validation.Rules.IsNotNullOrEmptyRule<string>
                    {
                        ValidationMessage = AppResources.CollectionDetailViewModel_KategoriSeciniz
                    });
                }
            }
        }
        /// <summary>
        /// The share toolbar item is added on any successful result, even with null Data, in which
        /// case ShareCommand returns without sharing.
        /// </summary>
        public async Task GetCollectionReport()
        {
            ServiceResult<CollectionReportDto> result = await CollectionService.GetCollectionReport(CollectionExternalId);
            await ControlServiceResult(result);

            if (result.Success)
            {
                CurrentCollectionReportUrl = result.Data;
                CurrentPage.ToolbarItems.Add(new ToolbarItem
                {
                    IconImageSource = "share.png",
                    Command = ShareCommand
                });
            }
        }

        /// <summary>
        /// Closes the confirmation popup first. FillValues is then called on the record before it
        /// is sent, and the response carries the data used for printing.
        /// </summary>
        public async Task UpdateCollection()
        {
            await CurrentPage.Navigation.PopAllPopupCustom(true);

            CurrentCollection.FillValues();
            ServiceResult<CollectionPrintDto> result = await CollectionService.UpdateCollection(CurrentCollection);
            await ControlServiceResult(result);

            if (result.Success)
            {
                // After a successful update, a device that passes the same checks as
                // AddPrintButtonToToolbarItem gets new PrintData and a print prompt.
                if (DeviceInfo.Manufacturer == "SUNMI")
                {
                    if ((DeviceInfo.Model == "P2-EU" || DeviceInfo.Model == "V1s-G") && DeviceInfo.Platform == DevicePlatform.Android && IsPrintableDevice())
                    {
                        PrintData = result.Data;
                        await ShowActionPopup(AppResources.CollectionEntryViewModel_KaydettiginizTahsilatEvrakiniYazdirmak, AppResources.BaseViewModel_Evet, AppResources.BaseViewModel_Hayir, "Print.svg", PrintCommand, CancelPopupCommand, "", "", true, true);
                    }
                }

                // The page is popped, a two-second success toast is shown, and
                // CollectionListRefresh is sent so listening screens can reload.
                await NavigationManager.PopAsync();
                ShowSuccessToast(AppResources.CollectionDetailViewModel_TahsilatBasariIleGuncellenmistir, TimeSpan.FromSeconds(2));
                Event.Send("CollectionListRefresh");
            }
        }
        /// <summary>
        /// Deletes by the constructor's external id, not by the loaded record. On success it
        /// follows the same pop, toast and refresh sequence as an update.
        /// </summary>
        public async Task RemoveCollection()
        {
            await CurrentPage.Navigation.PopAllPopupCustom(true);

            ServiceResult<object> result = await CollectionService.RemoveCollection(CollectionExternalId);
            await ControlServiceResult(result);

            if (result.Success)
            {
                await NavigationManager.PopAsync();
                ShowSuccessToast(AppResources.CollectionDetailViewModel_TahsilatBasariIleSilinmistir, TimeSpan.FromSeconds(2));
                Event.Send("CollectionListRefresh");
            }
        }
    }
}
