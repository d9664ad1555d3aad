/*
 * Holds the state behind a current-account detail screen and builds account statements from it.
 * The constructor sets the statement date range, stores the account, permission and service, and
 * creates the commands. The filter popup edits the date range and is bound to this same view
 * model. The preview command checks the dates, then fetches the statement PDF and opens it in a
 * viewer page. The viewer's toolbar buttons run the share and send commands.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.WebView;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Modules.CurrentAccount
{
    public class CurrentAccountDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Created the first time the filter is opened and then reused, so edited dates stay on the
        /// popup between openings.
        /// </summary>
        private CurrentAccountStatementFilterPopup FilterPopup;
        private AccountStatementPdfDto _statementPdf;

        public CurrentAccountDto CurrentAccount { get; set; }
        public ValidatableProperty<DateTime?> InternalStartDate { get; set; } = new ValidatableProperty<DateTime?>(true, false);
        public ValidatableProperty<DateTime?> InternalEndDate { get; set; } = new ValidatableProperty<DateTime?>(false, false);
        private bool IsFiltered { get; set; }

        public ICurrentAccountService CurrentService { get; set; }
        public AccountStatementPdfDto StatementPdf { get => _statementPdf; set { _statementPdf = value; OnPropertyChanged(nameof(StatementPdf)); } }

        private SecurityGroupDto _permission;

        public SecurityGroupDto Permission
        {
            get => _permission;
            set { _permission = value; OnPropertyChanged(nameof(Permission)); }
        }

        public CurrentAccountDetailViewModel(Page currentPage, CurrentAccountDto dto, SecurityGroupDto permission, ICurrentAccountService service) : base(currentPage)
        {
            // The default range is the current calendar year: January 1 plus one year minus one
            // day gives December 31 of the same year.
            var date = new DateTime(DateTime.Now.Year, 1, 1);
            InternalStartDate.Value = date;
            InternalEndDate.Value = date.AddYears(1).AddDays(-1);
            Permission = permission;
            CurrentService = service;
            CurrentAccount = dto;
            OnPropertyChanged(nameof(CurrentAccount));
            Init();
        }

        private void Init()
        {
            InitCommands();
        }
        public override void InitCommands()
        {
            // Checks the dates before any popup closes, so an invalid range keeps the filter popup
            // open with its messages.
            StatementPreviewCommand = new CustomCommand(async () =>
            {
                if (ValidateFields())
                {
                    await CurrentPage.Navigation.PopAllPopupCustom(true);
                    await ShowStatementPreview();
                }
            });
            // Reads StatementPdf.Url without a null check; ShowStatementPreview attaches this
            // command only after a PDF with a non-empty Url has loaded.
            ShareCommand = new CustomCommand(async () =>
            {
                await Share.RequestAsync(new ShareTextRequest
                {
                    Subject = string.Format("Cari Ekstresi - {0:dd.MM.yyyy}", DateTime.Now),
                    Title = AppResources.CollectionDetailViewModel_Paylas,
                    Text = string.Format(AppResources.CurrentAccountDetailViewModel_AsagidakiLinktenAdli, CurrentAccount.CurrentAccountTitle) + Environment.NewLine + StatementPdf.Url
                });
            });
            SendCommand = new CustomCommand(async () =>
            {
                if (CurrentAccount != null)
                {
                    // When the account has no stored e-mail, a toast is shown and the service is
                    // not called.
                    if (string.IsNullOrEmpty(CurrentAccount.Email))
                    {
                        ShowSuccessToast(AppResources.CurrentAccountDetailViewModel_KayitliMailAdresiBulunamadi, TimeSpan.FromSeconds(3));
                    }
                    else
                    {
                        await LoadData(true, true, SendEmailSms);
                    }
                }
            });
            ShowFilterPopupCommand = new CustomCommand(async () =>
            {
                // Validations are added only with the first popup. Calling AddValidations again
                // would add another compare rule to InternalEndDate.
                if (FilterPopup == null)
                {
                    FilterPopup = new CurrentAccountStatementFilterPopup();
                    FilterPopup.BindingContext = this;
                    AddValidations();
                }
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await CurrentPage.Navigation.PushPopupAsync(FilterPopup, true);
            });
            CancelPopupCommand = new CustomCommand(async () =>
            {
                // If IsFiltered is false, a new popup bound to this view model replaces the old
                // one. The compare rule stays on InternalEndDate because it belongs to the
                // property, not to the popup.
                if (!IsFiltered)
                {
                    FilterPopup = new CurrentAccountStatementFilterPopup();
                    FilterPopup.BindingContext = this;
                }
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });
            base.InitCommands();
        }

        public ICommand StatementPreviewCommand { get; set; }
        public ICommand ShareCommand { get; set; }
        public ICommand SendCommand { get; set; }
        public ICommand ShowFilterPopupCommand { get; set; }
        public ICommand CancelPopupCommand { get; set; }

        public async Task ShowStatementPreview()
        {
            await LoadData(true, false, GetStatementPdf);
            if (StatementPdf != null && !string.IsNullOrEmpty(StatementPdf.Url))
            {
                var pdfPreview = new PdfPreviewPage(StatementPdf.Url, AppResources.CurrentAccountDetailViewModel_CariEkstresi);
                pdfPreview.ToolbarItems.Add(new ToolbarItem { IconImageSource = "share.png", Command = ShareCommand, Text = "Paylaş" });
                // The send button is added only when the account has an e-mail, matching the check
                // in SendCommand.
                if (CurrentAccount != null && !string.IsNullOrEmpty(CurrentAccount.Email))
                    pdfPreview.ToolbarItems.Add(new ToolbarItem { IconImageSource = "email.png", Command = SendCommand, Text = "Gönder" });
                await NavigationManager.NavigateTo(pdfPreview, false);
            }
            else
            {
                ShowSuccessToast(AppResources.CurrentAccountDetailViewModel_HesapEkstresiBulunamadi, TimeSpan.FromSeconds(3));
            }
        }
        /// <summary>
        /// Sends the statement for the account's ExternalId over the chosen range. The confirmation
        /// names the account's e-mail and appears only when the result reports success.
        /// </summary>
        public async Task SendEmailSms()
        {
            var result = await CurrentService.SendStatement(CurrentAccount.ExternalId, InternalStartDate.Value, InternalEndDate.Value);
            await ControlServiceResult(result);
            if (result.Success)
            {
                await ShowInformationPopup("ApprovedIcon.svg", "Cari Hesap Ekstresi " + CurrentAccount.Email + " e-posta adresine gönderilmiştir.", null, null, "");
            }
        }
        public async Task GetStatementPdf()
        {
            // Cleared first so a failed request never leaves the PDF from an earlier range in
            // place, and ShowStatementPreview then shows the not-found toast.
            StatementPdf = null;
            var result = await CurrentService.GetStatementPdf(InternalStartDate.Value, InternalEndDate.Value, CurrentAccount.ExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // StatementPdf is set only on success; a failed call leaves it empty.
                StatementPdf = result.Data;
            }
        }

        private void AddValidations()
        {
            // The rule starts from the start date as it is now, so it is correct before the user
            // changes anything.
            DateTimeCompareRule<DateTime?> compareRule = new DateTimeCompareRule<DateTime?>()
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = InternalStartDate.Value
            };
            // This keeps the rule's comparison value in step with each change to the start date.
            // Assigning the callback replaces any callback set earlier.
            InternalStartDate.ValueChangedCallBack = (value) =>
            {
                compareRule.CompareValue = value;
            };
            InternalEndDate.Validations.Add(compareRule);
        }

        public bool ValidateFields()
        {
            // Both properties are validated before their results are combined, so the && cannot
            // skip one and each can show its own message.
            InternalStartDate.Validate();
            InternalEndDate.Validate();
            return InternalStartDate.IsValid && InternalEndDate.IsValid;
        }
    }
}
