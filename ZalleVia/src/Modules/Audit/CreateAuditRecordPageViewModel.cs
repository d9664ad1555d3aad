/*
 * Drives the page that either creates a new audit record or, when given an existing record id,
 * loads and updates that record, then opens the audit filling page. The constructor fixes the
 * mode, seeds a blank AuditRecordDto, subscribes to form and personnel selection events and calls
 * Init, which builds the commands and, in update mode, loads the record. The form can be picked
 * from a search modal or found by scanning a QR code, whose text is looked up as a form id. The
 * supervisor is picked on the personnel page. Submitting validates the record, posts it through
 * IAuditService and opens AuditFillingPage. QuestionTemplateSelector, also here, picks a list
 * template for each audit question by its type.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.Audit.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Personnel;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace ZalleVia.Modules.Audit
{
    public class CreateAuditRecordPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Record id passed to the constructor; it decides IsUpdate and is the key GetAuditRecord
        /// loads.
        /// </summary>
        private readonly string CurrentAuditExternalId;
        private readonly bool IsUpdate;
        /// <summary>
        /// Scanner page built on first use and then reused, so its OnScanResult handler is attached
        /// only once.
        /// </summary>
        ZXingScannerPage ScanPage;
        /// <summary>
        /// Text of the last scanned QR code; the scan handler sets it just before GetAuditForm
        /// reads it.
        /// </summary>
        private string QrCodeExternalId;
        private AuditRecordDto _auditRecordDto;
        private string _selectedAuditFormName;
        private string _selectedSupervisorName;
        private string _buttonText;
        private string _pageTitle;
        private readonly IAuditService Service;

        public AuditRecordDto AuditRecord { get => _auditRecordDto; set { _auditRecordDto = value; OnPropertyChanged("AuditRecord"); } }
        public string SelectedAuditFormName { get => _selectedAuditFormName; set { _selectedAuditFormName = value; OnPropertyChanged("SelectedAuditFormName"); } }
        public string SelectedSupervisorName { get => _selectedSupervisorName; set { _selectedSupervisorName = value; OnPropertyChanged("SelectedSupervisorName"); } }
        public string ButtonText { get => _buttonText; set { _buttonText = value; OnPropertyChanged("ButtonText"); } }
        public string PageTitle { get => _pageTitle; set { _pageTitle = value; OnPropertyChanged("PageTitle"); } }
        public ICommand ChooseAuditFormCommand { get; set; }
        public ICommand ChooseSupervisorCommand { get; set; }
        public ICommand CreateAuditCommand { get; set; }
        public ICommand OpenQrScanCommand { get; set; }
        public CreateAuditRecordPageViewModel(Page currentPage, string externalId, IAuditService service) : base(currentPage)
        {
            Service = service;
            CurrentAuditExternalId = externalId;
            // Update mode needs an id that is not null, not empty and not the string form of
            // Guid.Empty; any other value opens the page in create mode.
            IsUpdate = !string.IsNullOrEmpty(CurrentAuditExternalId) && CurrentAuditExternalId != Guid.Empty.ToString();
            // The button caption and the page title switch between update-mode and create-mode
            // resource strings.
            ButtonText = IsUpdate ? AppResources.CreateAuditRecordPageViewModel_DenetimeBasla : AppResources.CreateAuditRecordPageViewModel_DenetimKaydiOlustur;
            PageTitle = IsUpdate ? AppResources.CreateAuditRecordPageViewModel_DenetimKaydi : AppResources.CreateAuditRecordPageViewModel_YeniDenetimKaydi;
            // Starts with a blank record so bindings and the subscriptions below have an object to
            // write to; in update mode GetAuditRecord later replaces it.
            AuditRecord = new AuditRecordDto();
            // Handles an audit form published under this key; SetSelectedAuditForm ignores null.
            Event.Subscribe<AuditFormDto>("CreateAuditRecordAuditFormSelect", (AuditFormDto form) =>
            {
                SetSelectedAuditForm(form);
            });
            Event.Subscribe<PersonnelDto>("PersonnelSelected", (PersonnelDto personnel) =>
            {
                if (personnel != null)
                {
                    // The id goes to both the wire field and the validated field, because IsValid
                    // checks InternalSupervisorId and FillPostValues later copies it back over
                    // SupervisorExternalId.
                    AuditRecord.SupervisorExternalId = personnel.ExternalId;
                    AuditRecord.InternalSupervisorId.Value = personnel.ExternalId;
                    SelectedSupervisorName = personnel.FullName;
                    // Re-validating here refreshes the supervisor error state as soon as a choice
                    // arrives.
                    AuditRecord.InternalSupervisorId.Validate();
                }
            });
            Init();
        }
        /// <summary>
        /// Async void started from the constructor. InitCommands runs synchronously before the
        /// first await, so the commands exist when the constructor returns, while the update-mode
        /// load finishes later.
        /// </summary>
        private async void Init()
        {
            InitCommands();
            if (IsUpdate)
            {
                // In update mode the record is fetched by handing GetAuditRecord to the base
                // LoadData helper.
                await LoadData(true, true, new Func<Task>(GetAuditRecord));
            }
        }
        public override void InitCommands()
        {
            base.InitCommands();
            ChooseAuditFormCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new SearchAuditForm(), true);
            });
            ChooseSupervisorCommand = new CustomCommand(async () =>
             {
                 await NavigationManager.NavigateToPersonnel(null, false);
             });
            CreateAuditCommand = new CustomCommand(async () =>
            {
                // IsValid also runs every validator, so failing fields show their messages and
                // nothing is sent.
                if (AuditRecord.IsValid())
                {
                    if (IsUpdate)
                    {
                        // Update and create send the same validated record but call different
                        // service methods.
                        await LoadData(true, false, new Func<Task>(UpdateAudit));
                    }
                    else
                    {
                        await LoadData(true, false, new Func<Task>(CreateAudit));
                    }
                }
            });
            OpenQrScanCommand = new CustomCommand(async () =>
            {
                // Camera permission is requested only on iOS. On other platforms, any status other
                // than Granted goes straight to the settings dialog.
                PermissionStatus cameraStatus = PermissionStatus.Unknown;
                cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
                if (Device.RuntimePlatform == Device.iOS && cameraStatus != PermissionStatus.Granted)
                {
                    try
                    {
                        cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine(ex);
                    }
                }
                if (cameraStatus == PermissionStatus.Granted)
                {
                    // Permission alone is not enough: if the media plugin reports no camera or no
                    // photo support, the same dialog is shown instead of the scanner.
                    if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable ||
       !Plugin.Media.CrossMedia.Current.IsTakePhotoSupported)
                    {
                        await ShowSettingDialog();
                    }
                    else
                    {
                        if (ScanPage == null)
                        {
                            ScanPage = new ZXingScannerPage
                            {
                                Title = AppResources.CreateAuditRecordPageViewModel_DenetimKaydi
                            };
                            // On a result, scanning is switched off first. Then, on the main
                            // thread, the scanner page is popped, the text is stored and the form
                            // lookup runs. QrCodeExternalId must be set before GetAuditForm reads
                            // it.
                            ScanPage.OnScanResult += (result) =>
                            {
                                ScanPage.IsScanning = false;
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await NavigationManager.PopAsync();
                                    QrCodeExternalId = result.Text;
                                    await LoadData(true, true, new Func<Task>(GetAuditForm));
                                });
                            };
                        }
                        // Opens the scanner, whether it was just built or is being reused.
                        await NavigationManager.NavigateTo(ScanPage, false);
                    }
                }
                else
                {
                    await ShowSettingDialog();
                }
            });
        }
        /// <summary>
        /// On iOS, after a 500 ms delay, shows an action popup whose settings button opens the app
        /// settings page and whose cancel button closes all popups. Other platforms get a plain
        /// error popup with the same message.
        /// </summary>
        private async Task ShowSettingDialog()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                await Task.Delay(500);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ShowActionPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya,
                        AppResources.ImageGallery_Ayarlar, AppResources.ImageGallery_Vazgec, "InformationIcon.svg", new CustomCommand(() =>
                    {
                        AppInfo.ShowSettingsUI();
                    }), new CustomCommand(async () =>
                    {
                        await CurrentPage.Navigation.PopAllPopupCustom(true);
                    }), "", "", false, false, "", false, true, false, "InformationIcon.svg");
                });
            }
            else
            {
                await ShowErrorInformationPopup(AppResources.CreateAuditRecordPageViewModel_QrOkuyabilmekIcinKameraya, null);
            }
        }
        /// <summary>
        /// Copies the form id into both the wire field and the validated field and shows the form
        /// name; a null form changes nothing.
        /// </summary>
        private void SetSelectedAuditForm(AuditFormDto auditForm)
        {
            if (auditForm != null)
            {
                AuditRecord.FormExternalId = auditForm.ExternalId;
                AuditRecord.InternalAuditFormId.Value = auditForm.ExternalId;
                SelectedAuditFormName = auditForm.Name;
                AuditRecord.InternalAuditFormId.Validate();
            }
        }
        /// <summary>
        /// On success, the loaded object replaces AuditRecord and FillInternalValues copies its
        /// wire fields into the validated fields, so validation and FillPostValues see the loaded
        /// values. A failed or empty result keeps the blank record and shows a toast.
        /// </summary>
        private async Task GetAuditRecord()
        {
            var result = await Service.GetAuditRecord(CurrentAuditExternalId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                AuditRecord = result.Data;
                AuditRecord.FillInternalValues();
                SelectedAuditFormName = AuditRecord.FormName;
                SelectedSupervisorName = AuditRecord.SupervisorName;
            }
            else
            {
                ShowSuccessToast(AppResources.CreateAuditRecordPageViewModel_FormBulunamadi, TimeSpan.FromSeconds(2));
            }
        }
        /// <summary>
        /// Looks up the form by the scanned text. A found form is selected as if picked from the
        /// modal. A failure with no server message shows a toast; a failure with a message, or a
        /// success with no data, shows no toast here.
        /// </summary>
        private async Task GetAuditForm()
        {
            var result = await Service.GetAuditForm(QrCodeExternalId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                SetSelectedAuditForm(result.Data);
            }
            else if (!result.Success && string.IsNullOrEmpty(result.Message))
            {
                ShowSuccessToast(AppResources.CreateAuditRecordPageViewModel_FormBulunamadi, TimeSpan.FromSeconds(2));
            }
        }
        /// <summary>
        /// FillPostValues first copies the validated fields over the wire fields. On success this
        /// opens AuditFillingPage with the returned data and the chosen form id.
        /// </summary>
        private async Task CreateAudit()
        {
            var result = await Service.CreateAuditRecord(AuditRecord.FillPostValues());
            await ControlServiceResult(result);
            if (result.Success)
            {
                await NavigationManager.NavigateTo(new AuditFillingPage(result.Data, AuditRecord.FormExternalId), true);
            }
        }
        /// <summary>
        /// Like CreateAudit but for an existing record, so the filling page receives the record's
        /// own ExternalId.
        /// </summary>
        private async Task UpdateAudit()
        {
            var result = await Service.UpdateAuditRecord(AuditRecord.FillPostValues());
            await ControlServiceResult(result);
            if (result.Success)
            {
                await NavigationManager.NavigateTo(new AuditFillingPage(AuditRecord.ExternalId, AuditRecord.FormExternalId), true);
                // Only after the filling page is pushed, and only when the root page is a
                // CustomNavigationPage, is that root asked to remove one page by count.
                if (Application.Current.MainPage is CustomControls.CustomNavigationPage mainPage)
                {
                    mainPage.RemoveLastPageByCount(1);
                }
            }
        }
    }
    /// <summary>
    /// Chooses the item template for a list of audit questions by question type.
    /// </summary>
    public class QuestionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ChoiceTemplate { get; set; }
        public DataTemplate CommentTemplate { get; set; }
        public DataTemplate PointTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {

            var info = item as AuditQuestionDto;

            if (info != null)
            {
                // Comment and Point have their own templates; every other type, such as Radio,
                // uses ChoiceTemplate.
                return info.Type switch
                {
                    QuestionType.Comment => CommentTemplate,
                    QuestionType.Point => PointTemplate,
                    _ => ChoiceTemplate,
                };
            }
            // Items that are not an AuditQuestionDto, including null, also get ChoiceTemplate.
            return ChoiceTemplate;
        }
    }
}
