/*
 * Drives a person-detail screen: it loads one person's record by profile id and lets the user send
 * an invitation by SMS or e-mail, preview, share or e-mail an account statement for a date range,
 * disconnect or reject a connected user, open SMS or e-mail communication, and start a cash or
 * card collection. Init runs when the view model is built: it creates the commands, loads the
 * person (plus a card payment link on one device model), fills the invitation fields, subscribes
 * to refresh and approve events, and reads the communication permission. Commands open reusable
 * popups bound to this instance and then call the Service-backed methods through LoadData.
 * PersonDetail is the shared state; most commands do nothing while it is still null.
 */
using ZalleVia.Authorization;
using ZalleVia.Core.Base;
using ZalleVia.Modules.Communication;
using ZalleVia.Modules.CollectionEntry;
using ZalleVia.Utility;
using ZalleVia.Core.ViewModel;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using ZalleVia.Modules.Login;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.WebView;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Service;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZalleVia.Entities;

namespace ZalleVia.Modules.Persons
{
    /// <summary>
    /// Commands open popups whose BindingContext is this instance, so the popups bind to the same
    /// properties the commands read.
    /// </summary>
    public class ConnectedPersonDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Card payment page, built in GetPaymentLink only when a non-empty link comes back;
        /// CollectWithCreditCardCommand needs both this and PaymentLink.
        /// </summary>
        Page PaymentPage;
        /// <summary>
        /// Popups are created on first use and then reused, so values typed into them stay between
        /// openings.
        /// </summary>
        SendStatementPopup SendStatementPopupPage;
        SendInvitationsPopup SendInvitationsPopupPage;
        /// <summary>
        /// Replaced by CancelPopupCommand while IsFiltered is false, which resets what the filter
        /// popup shows.
        /// </summary>
        StatementFilterPopup FilterPopup { get; set; }

        private bool IsFiltered { get; set; }
        public bool IsEmail { get; set; }
        public bool IsSms { get; set; }
        /// <summary>
        /// Passed to Service.SendInvitation as its second argument; SaveSendInvitationsCommand sets
        /// both flags to true and OnlySendInvitationsCommand sets both to false.
        /// </summary>
        bool ChangePhoneInformation { get; set; }
        bool ChangeEmailInformation { get; set; }
        /// <summary>
        /// Set at the end of Init from the insert access for Communication; EmailCommand and
        /// SmsCommand show an error popup while it is false.
        /// </summary>
        public bool HasCommunicationPermission{ get; set; }

        String PaymentLink;
        PersonDto personDetail;
        /// <summary>
        /// Every setter here raises OnPropertyChanged with a literal name, so renaming a property
        /// also means changing its string.
        /// </summary>
        public PersonDto PersonDetail
        {
            get => personDetail;
            set
            {
                personDetail = value;
                OnPropertyChanged("PersonDetail");
            }
        }
        /// <summary>
        /// Starts true, so the SMS entry is the default invitation channel; the segmented commands
        /// keep exactly one of the two flags true.
        /// </summary>
        private bool showInvitationSmsEntry = true;
        public bool ShowInvitationSmsEntry
        {
            get => showInvitationSmsEntry;
            set
            {
                showInvitationSmsEntry = value;
                OnPropertyChanged("ShowInvitationSmsEntry");
            }
        }
        bool showInvitationEmailEntry;
        public bool ShowInvitationEmailEntry
        {
            get => showInvitationEmailEntry;
            set
            {
                showInvitationEmailEntry = value;
                OnPropertyChanged("ShowInvitationEmailEntry");
            }
        }
        public ValidatableProperty<string> PhoneForInvitation { get; set; }
        public ValidatableProperty<string> EmailForInvitation { get; set; }
        public string ProfileExternalId { get; set; }

        /// <summary>
        /// Defaults to the first address in PersonDetail.UserEmails once the person is loaded; used
        /// as the recipient in SendStatement.
        /// </summary>
        string selectedEmailForStatement;
        public string SelectedEmailForStatement
        {
            get => selectedEmailForStatement;
            set { selectedEmailForStatement = value; OnPropertyChanged("SelectedEmailForStatement"); }
        }
        /// <summary>
        /// Statement range used by GetStatementPdf and SendStatement; AddValidations links the end
        /// date to the start date.
        /// </summary>
        public ValidatableProperty<DateTime?> InternalStartDate { get; set; }
        public ValidatableProperty<DateTime?> InternalEndDate { get; set; }

        KeyValueDto _selectedCash;
        public KeyValueDto SelectedCash
        {
            get => _selectedCash;
            set
            {
                _selectedCash = value;
                OnPropertyChanged("SelectedCash");
            }
        }

        AccountStatementPdfDto _statementPdf;
        public AccountStatementPdfDto StatementPdf
        {
            get => _statementPdf;
            set
            {
                _statementPdf = value;
                OnPropertyChanged("StatementPdf");
            }
        }
        SecurityGroupDto _permission;
        public SecurityGroupDto Permission
        {
            get => _permission;
            set
            {
                _permission = value;
                OnPropertyChanged("Permission");
            }
        }
        bool _isPos;
        public bool IsPos
        {
            get => _isPos;
            set
            {
                _isPos = value;
                OnPropertyChanged("IsPos");
            }
        }

        public ICommand SegmentedSmsClicked { get; set; }
        public ICommand SegmentedEmailClicked { get; set; }
        public ICommand ShowInvitationPopupCommand { get; set; }
        public ICommand SendInvitationsCommand { get; set; }
        public ICommand SaveSendInvitationsCommand { get; set; }
        public ICommand OnlySendInvitationsCommand { get; set; }
        public ICommand ShowSendStatementPopupCommand { get; set; }
        public ICommand StatementPreviewCommand { get; set; }
        public ICommand ShareCommand { get; set; }
        public ICommand SendStatementCommand { get; set; }

        public ICommand ShowConnectRemovePopup { get; set; }
        public ICommand ConnectedRemoveCommand { get; set; }
        public ICommand ShowConnectAcceptPopup { get; set; }
        public ICommand ShowRejectPopupCommand { get; set; }
        public ICommand ConnectRejectCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand EmailCommand { get; set; }
        public ICommand SmsCommand { get; set; }
        public ICommand ShowFilterPopupCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }
        public ICommand CollectCommand { get; set; }
        public ICommand CollectWithCreditCardCommand { get; set; }
        private readonly IPersonService Service;

        /// <summary>
        /// Init is async void, so the constructor returns before the person detail and payment link
        /// have loaded.
        /// </summary>
        public ConnectedPersonDetailViewModel(Page currentPage, string profileExternalId, SecurityGroupDto permission, IPersonService service) : base(currentPage)
        {
            Service = service;
            Permission = permission;
            ProfileExternalId = profileExternalId;

            PhoneForInvitation = new ValidatableProperty<string>(false);
            EmailForInvitation = new ValidatableProperty<string>(false);

            InternalStartDate = new ValidatableProperty<DateTime?>(true);
            InternalEndDate = new ValidatableProperty<DateTime?>();

            // Defaults to the whole current year: for year Y the start is 1 January Y, and adding
            // one year then subtracting one day gives 31 December Y.
            var startDate = new DateTime(DateTime.Now.Year, 1, 1);
            InternalStartDate.Value = startDate;
            InternalEndDate.Value = startDate.AddYears(1).AddDays(-1);

            // True only when both manufacturer and model match this exact pair; only that device
            // loads the card payment link in Init.
            IsPos = DeviceInfo.Manufacturer == "SUNMI" && DeviceInfo.Model == "P2-EU";

            Init();
        }
        /// <summary>
        /// Steps run in order: commands first so bindings have them, then the data load, then work
        /// that reads PersonDetail. If loading fails, PersonDetail stays null and the later steps
        /// skip it.
        /// </summary>
        async void Init()
        {
            InitCommands();
            if (IsPos)
            {
            // Both loaders go to one LoadData call; GetPaymentLink goes back a page if the link
            // request fails.
            await LoadData(true, true, new Func<Task>(() => GetPersonDetail()), new Func<Task>(() => GetPaymentLink()));
            }
            else
            {
                await LoadData(true, true, new Func<Task>(() => GetPersonDetail()));
            }
            // Invitation fields are prefilled only when both phone and e-mail are present; if
            // either is null, both fields stay empty.
            if (PersonDetail!=null && PersonDetail.Phone!=null && PersonDetail.Email!=null)
            {
                PhoneForInvitation.Value = PersonDetail.Phone;
                EmailForInvitation.Value = PersonDetail.Email;
            }

            // Another screen can signal an approval; only the local status changes and a toast is
            // shown, with no reload.
            Event.Subscribe<PersonApproveDto>("ConnectedPersonDetailApprove", user =>
            {
                if (user != null && PersonDetail != null)
                {
                    PersonDetail.Status = UserStatus.Connected;
                    ShowSuccessToast(AppResources.PendingPersonsViewModel_KullanicininBaglantiIstegiOnaylandi,TimeSpan.FromSeconds(3));
                }
            });
            // Reloads the person on request; the invitation fields and selected statement e-mail
            // are not refilled here.
            Event.Subscribe("ConnectedPersonDetailRefresh", async () =>
            {
                await LoadData(true, true, new Func<Task>(() => GetPersonDetail()));
            });

            if (PersonDetail?.UserEmails != null && PersonDetail.UserEmails.Any())
            {
                SelectedEmailForStatement = PersonDetail.UserEmails.FirstOrDefault();
            }

            (_, bool insertPermission, _) = await AuthorizationManager.GetInsertUpdateAccesses(Authority.Communication);
            HasCommunicationPermission = insertPermission;
        }
        /// <summary>
        /// Commands that refer to other commands, such as SendInvitationsCommand passing
        /// OnlySendInvitationsCommand, read those properties when they run, not when they are
        /// created, so the order of creation here does not matter.
        /// </summary>
        public override void InitCommands()
        {
            SegmentedSmsClicked = new CustomCommand(() =>
            {
                ShowInvitationSmsEntry = true;
                ShowInvitationEmailEntry = false;
            });
            SegmentedEmailClicked = new CustomCommand(() =>
            {
                ShowInvitationSmsEntry = false;
                ShowInvitationEmailEntry = true;
            });

            // Existing popups are closed first so only one is on screen; the invitation popup
            // instance is reused.
            ShowInvitationPopupCommand = new CustomCommand(async () =>
            {
                if (SendInvitationsPopupPage == null)
                {
                    SendInvitationsPopupPage = new SendInvitationsPopup()
                    { BindingContext = this };
                }
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(SendInvitationsPopupPage);
            });
            // Both fields get their rules and are validated, but only the channel currently shown
            // blocks sending. For example, with the SMS entry shown and an invalid e-mail, sending
            // still goes ahead.
            SendInvitationsCommand = new CustomCommand(async () =>
            {
                if (PersonDetail == null)
                {
                    return;
                }
                PhoneForInvitation.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.ConnectedPersonDetailViewModel_TelefonNumaranizBosOlamaz });
                EmailForInvitation.Validations.Add(new EmailValidationRule<string>() { ValidationMessage = AppResources.AddEmailPopupModel_GecerliBirEmailAdresi });
                PhoneForInvitation.Validate();
                EmailForInvitation.Validate();

                if (ShowInvitationEmailEntry && !EmailForInvitation.IsValid)
                {
                    return;
                }

                if (ShowInvitationSmsEntry && !PhoneForInvitation.IsValid)
                {
                    return;
                }

                // If either value differs from the stored record, the user picks between sending
                // only (OnlySendInvitationsCommand) or saving and sending
                // (SaveSendInvitationsCommand). This compares both fields whichever channel is
                // shown.
                if (PhoneForInvitation.Value != PersonDetail.Phone || EmailForInvitation.Value != PersonDetail.Email)
                {
                    await ShowActionPopup(AppResources.ConnectedPersonDetailViewModel_KayitliNumaradanFarkliBir, AppResources.ConnectedPersonDetailViewModel_SadeceGonder, AppResources.ConnectedPersonDetailViewModel_KaydetVeGonder, "InformationIcon.svg", OnlySendInvitationsCommand, SaveSendInvitationsCommand, "", "", false, false, "", false, true, false, "InformationIcon.svg");
                }
                else
                {
                    // Values already match the record, so the change flags keep whatever the last
                    // choice set them to.
                    PhoneForInvitation.Value = PersonDetail.Phone;
                    EmailForInvitation.Value = PersonDetail.Email;
                    await LoadData(true, true, new Func<Task>(() => SendInvitations()));
                }
            });
            SaveSendInvitationsCommand = new CustomCommand(async () =>
            {
                if (PersonDetail == null)
                {
                    return;
                }
                // Updates only the local record; the saving itself relies on the true flags passed
                // to Service.SendInvitation.
                PersonDetail.Phone = PhoneForInvitation.Value;
                PersonDetail.Email = EmailForInvitation.Value;
                ChangePhoneInformation = true;
                ChangeEmailInformation = true;
                await LoadData(true, true, new Func<Task>(() => SendInvitations()));
            });
            OnlySendInvitationsCommand = new CustomCommand(async () =>
            {
                if (PersonDetail == null)
                {
                    return;
                }
                ChangePhoneInformation = false;
                ChangeEmailInformation = false;
                await LoadData(true, true, new Func<Task>(() => SendInvitations()));
            });
            ShowSendStatementPopupCommand = new CustomCommand(async () =>
            {
                if (SendStatementPopupPage == null)
                {
                    SendStatementPopupPage = new SendStatementPopup()
                    { BindingContext = this };
                }
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(SendStatementPopupPage);
            });
            // The preview is fetched only when both date properties pass validation; the popup is
            // closed before loading.
            StatementPreviewCommand = new CustomCommand(async () =>
            {
                if (ValidateFields())
                {
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await ShowStatementPreview();
                }
            });

            ShareCommand = new CustomCommand(async () =>
            {
                // Uses empty text when no person is loaded; StatementPdf is read directly, so this
                // is meant for use from the preview page, where a URL exists.
                var appName = PersonDetail != null ? PersonDetail.ApartmentsText : "";
                var person = PersonDetail != null ? PersonDetail.FullName : "";
                ShareTextRequest request = new ShareTextRequest
                {
                    Subject = $"Hesap Hareketleri - {DateTime.Now:dd.MM.yyyy} - ({appName})",
                    Text = string.Format(AppResources.ConnectedPersonDetailViewModel_AsagidakiLinktenAdli, person) + Environment.NewLine + StatementPdf.Url,
                    Title = AppResources.CollectionDetailViewModel_Paylas
                };
                await Share.RequestAsync(request);
            });

            // Sends to SelectedEmailForStatement for the current date range.
            SendStatementCommand = new CustomCommand(async () =>
            {
                if (PersonDetail != null)
                {
                    await LoadData(true, true, new Func<Task>(() => SendStatement()));
                }
            });
            // The remove and reject popups show the same confirmation text but lead to different
            // actions: ConnectedRemove disconnects the user and ConnectReject calls RemoveUser.
            ShowConnectRemovePopup = new CustomCommand(async () =>
            {
                if (PersonDetail != null)
                {
                    await ShowActionPopup("Bağlı kullanıcıyı kaldırmak istediğinizden emin misiniz?", "Eminim", "Hayır", "InformationIcon.svg", ConnectedRemoveCommand, CancelCommand, "", "", true, true);
                }
            });
            ConnectedRemoveCommand = new CustomCommand(async () =>
            {
                if (PersonDetail != null)
                {
                    await LoadData(true, true, new Func<Task>(() => ConnectedRemove()));
                }
            });
            // The accept path opens the AssociatedPerson page for this profile rather than calling
            // a service here.
            ShowConnectAcceptPopup = new CustomCommand(async () =>
            {
                if (PersonDetail != null)
                {
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await NavigationManager.NavigateTo(new AssociatedPerson(PersonDetail.ProfileExternalId));
                }
            });
            ShowRejectPopupCommand = new CustomCommand(async () =>
            {
                if (PersonDetail != null)
                {
                    await ShowActionPopup("Bağlı kullanıcıyı kaldırmak istediğinizden emin misiniz?", "Eminim", "Hayır", "InformationIcon.svg", ConnectRejectCommand, CancelCommand, "", "", true, true);
                }
            });
            ConnectRejectCommand = new CustomCommand(async () =>
            {
                if (PersonDetail != null)
                {
                    await LoadData(true, true, new Func<Task>(() => ConnectReject()));
                }
            });
            CancelCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            // The command parameter only has to be a non-empty string; it is not passed on. The
            // communication view gets a PersonListDto copied field by field from PersonDetail.
            EmailCommand = new CustomCommand(async (e) =>
            {
                if (HasCommunicationPermission)
                {
                    if (e is string email && !string.IsNullOrEmpty(email))
                    {
                        if (PersonDetail != null)
                        {
                            IsEmail = true;
                            await NavigationManager.NavigateTo(new CommunicationView(CommunicationType.Email, new PersonListDto()
                            {
                                ExternalId = PersonDetail.ProfileExternalId,
                                ApartmentsText = PersonDetail.ApartmentsText,
                                Balance = PersonDetail.Balance,
                                Currency = PersonDetail.Currency,
                                FullName = PersonDetail.FullName,
                                Phone = PersonDetail.Phone,
                                ProfileType = PersonDetail.ProfileType,
                                Status = PersonDetail.Status
                            }), true);

                        }
                    }
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.ConnectedPersonDetailViewModel_IletisimYonetimiModuluIcin);
                }
            });
            // Mirrors EmailCommand with CommunicationType.Sms and the IsSms flag; the parameter is
            // again only checked for being a non-empty string.
            SmsCommand = new CustomCommand(async (e) =>
            {
                if (HasCommunicationPermission)
                {
                    if (e is string email && !string.IsNullOrEmpty(email))
                    {
                        if (PersonDetail != null)
                        {
                            IsSms = true;
                            await NavigationManager.NavigateTo(new CommunicationView(CommunicationType.Sms, new PersonListDto()
                            {
                                ExternalId = PersonDetail.ProfileExternalId,
                                ApartmentsText = PersonDetail.ApartmentsText,
                                Balance = PersonDetail.Balance,
                                Currency = PersonDetail.Currency,
                                FullName = PersonDetail.FullName,
                                Phone = PersonDetail.Phone,
                                ProfileType = PersonDetail.ProfileType,
                                Status = PersonDetail.Status
                            }), true);

                        }
                    }
                }
                else
                {
                    await ShowErrorInformationPopup(AppResources.ConnectedPersonDetailViewModel_IletisimYonetimiModuluIcin);
                }
            });

            // Validations are added only when the filter popup is first created, so the date
            // compare rule is added to InternalEndDate once per instance from this path.
            ShowFilterPopupCommand = new CustomCommand(async () =>
            {
                if (FilterPopup == null)
                {
                    FilterPopup = new StatementFilterPopup()
                    { BindingContext = this };
                    AddValidations();
                }
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(FilterPopup);
            });
            // The date rules belong to the properties, not the popup, so they stay in place when
            // the popup is replaced here.
            CancelPopupCommand = new CustomCommand(async () =>
            {
                if (!IsFiltered)
                {
                    FilterPopup = new StatementFilterPopup()
                    { BindingContext = this };
                }
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            CollectCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateTo(new NewCollectionEntry());
            });

            // PaymentLink and PaymentPage are only filled on the device where IsPos is true, so on
            // other devices this shows the toast.
            CollectWithCreditCardCommand = new CustomCommand(async () =>
            {
                if (!string.IsNullOrEmpty(PaymentLink) && PaymentPage !=null)
                {
                    await NavigationManager.NavigateTo(PaymentPage, false);
                }
                else
                {
                    ShowSuccessToast(AppResources.ConnectedPersonDetailViewModel_OdemeLinkiBulunmadi, TimeSpan.FromSeconds(2));

                }
            });
            base.InitCommands();
        }
        /// <summary>
        /// After loading, the page offers a share button and, only if the person has at least one
        /// e-mail address, a button that opens the send-statement popup. If there is no URL, a
        /// toast is shown and no navigation happens.
        /// </summary>
        public async Task ShowStatementPreview()
        {
            await LoadData(true, false, new Func<Task>(() => GetStatementPdf()));
            // StatementPdf is cleared before each fetch and set only on success.
            if (StatementPdf != null && !string.IsNullOrEmpty(StatementPdf.Url))
            {
                PdfPreviewPage pdfPreviewPage = new PdfPreviewPage(StatementPdf.Url, AppResources.ConnectedPersonDetail_HesapEkstresi);
                pdfPreviewPage.ToolbarItems.Add(new ToolbarItem()
                {
                    IconImageSource = "share.png",
                    Command = ShareCommand,
                    Text = AppResources.CollectionDetailViewModel_Paylas
                });
                if (PersonDetail?.UserEmails != null && PersonDetail.UserEmails.Any())
                {
                    pdfPreviewPage.ToolbarItems.Add(new ToolbarItem()
                    {
                        IconImageSource = "email.png",
                        Command = ShowSendStatementPopupCommand,
                        Text = AppResources.ForgetPasswordView_Gonder
                    });
                }
                await NavigationManager.NavigateTo(pdfPreviewPage, false);
            }
            else
            {
                ShowSuccessToast(AppResources.CurrentAccountDetailViewModel_HesapEkstresiBulunamadi, TimeSpan.FromSeconds(3));
            }
        }
        /// <summary>
        /// On failure or empty data, PersonDetail keeps its previous value, so a failed refresh
        /// does not clear the screen.
        /// </summary>
        public async Task GetPersonDetail()
        {
            var result = await Service.GetPersonDetail(ProfileExternalId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                PersonDetail = result.Data;
            }
        }
        /// <summary>
        /// The second argument to GetPaymentLink is passed as true. A failed request navigates
        /// back, leaving this page; a successful but empty link leaves PaymentPage unset.
        /// </summary>
        async Task GetPaymentLink()
        {
            ServiceResult<string> response = await Service.GetPaymentLink(ProfileExternalId,true);
            if (response.Success)
            {
                PaymentLink = response.Data;
                // Building CreditCardPage is wrapped so an exception while creating it is only
                // logged and the detail page still loads.
                try
                {
                    if (!String.IsNullOrEmpty(PaymentLink))
                    {
                        PaymentPage = new CreditCardPage(PaymentLink);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }   
            }
            else
            {
                await NavigationManager.GoBack();
            }

        }
        /// <summary>
        /// The e-mail channel wins when its flag is set; otherwise SMS is used. The server message
        /// is shown on success when present, else a default resource text.
        /// </summary>
        public async Task SendInvitations()
        {
            ServiceResult result = null;
            if (ShowInvitationEmailEntry)
            {
                result = await Service.SendInvitation(EmailForInvitation.Value, ChangeEmailInformation, ProfileExternalId);
            }
            else if (ShowInvitationSmsEntry)
            {
                result = await Service.SendInvitation(PhoneForInvitation.Value, ChangePhoneInformation, ProfileExternalId);
            }
            await ControlServiceResult(result);
            if (result != null && result.Success)
            {
                await ShowSuccessInformationPopup(!string.IsNullOrEmpty(result.Message) ? result.Message : AppResources.ConnectedPersonDetailViewModel_SmsEPostaBasari);

            }
        }
        /// <summary>
        /// Sends the statement for the current date range to the selected address; the success text
        /// is formatted with that address.
        /// </summary>
        public async Task SendStatement()
        {
            
            var result = await Service.SendStatement(SelectedEmailForStatement, ProfileExternalId, InternalStartDate.Value, InternalEndDate.Value);
            await ControlServiceResult(result);
            if (result.Success)
            {
                await ShowSuccessInformationPopup(String.Format(AppResources.ConnectedPersonDetailViewModel_HesapEkstresiEPosta, SelectedEmailForStatement));
            }
        }
        /// <summary>
        /// On success the confirmation popup is awaited first, then the local record is marked
        /// NotConnected with no connected user, and PersonListRefresh is sent so the list screen
        /// can reload.
        /// </summary>
        public async Task ConnectedRemove()
        {
            var result = await Service.DisconnectUser(ProfileExternalId);
            await ControlServiceResult(result);
            if (result.Success && PersonDetail != null)
            {
                await ShowInformationPopup("ApprovedIcon.svg", "Kullanıcı bağlantısı kaldırılmıştır.", null);
                PersonDetail.Status = UserStatus.NotConnected;
                PersonDetail.ConnectedUser = null;
                Event.Send("PersonListRefresh");
            }
        }
        /// <summary>
        /// Sends Type 0 with the current profile id; on success only the local record changes and
        /// no list refresh event is sent.
        /// </summary>
        public async Task ConnectReject()
        {
            var result = await Service.RemoveUser(new PersonApproveDto() { CurrentProfileExternalId = ProfileExternalId, Type = 0});
            await ControlServiceResult(result);
            if (result.Success && PersonDetail != null)
            {
                ShowSuccessToast(AppResources.PendingPersonsViewModel_KullanicininBaglantiIstegiReddedildi, TimeSpan.FromSeconds(3));
                PersonDetail.Status=UserStatus.NotConnected;
                PersonDetail.ConnectedUser = null;
            }
        }
        /// <summary>
        /// Clearing first means a failed request leaves StatementPdf null, which
        /// ShowStatementPreview checks.
        /// </summary>
        public async Task GetStatementPdf()
        {
            StatementPdf = null;
            var result = await Service.GetStatementPdf(InternalStartDate.Value,InternalEndDate.Value, ProfileExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                StatementPdf=result.Data;               
            }
        }
        /// <summary>
        /// The rule starts with the current start date and is updated through ValueChangedCallBack,
        /// so the end date is always checked against the latest start value.
        /// </summary>
        void AddValidations()
        {
            var CompareRule = new DateTimeCompareRule<DateTime?>()
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = InternalStartDate.Value
            };
            InternalStartDate.ValueChangedCallBack = e => CompareRule.CompareValue = e;
            InternalEndDate.Validations.Add(CompareRule);
        }
        /// <summary>
        /// Both properties are validated before the result is combined, so each one shows its own
        /// message even when the other fails.
        /// </summary>
        public bool ValidateFields()
        {
            InternalStartDate.Validate();
            InternalEndDate.Validate();
            return InternalStartDate.IsValid && InternalEndDate.IsValid;
        }

    }
}
