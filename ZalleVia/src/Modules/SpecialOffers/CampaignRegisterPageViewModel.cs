/*
 * Drives a campaign sign-up form: the constructor keeps the passed campaign as CampaignTmp, builds
 * the commands and loads the full form from ISpecialOfferService, copying display fields from
 * CampaignTmp onto the returned form. Registering first validates the form, then requires both
 * agreement flags, and a missing flag opens the matching AgreementPopup instead of submitting.
 * Each popup's agree command sets its flag and closes all popups, so the user taps register again
 * to continue. A successful join pushes CampaignSummaryPage onto the app's main navigation page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.SpecialOffers.Models;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace ZalleVia.Modules.SpecialOffers
{
    public class CampaignRegisterPageViewModel : BaseViewModel
    {
        private CampaignFormDto _campaign;

        public CampaignFormDto Campaign
        {
            get => _campaign;
            set { _campaign = value; OnPropertyChanged(nameof(Campaign)); }
        }

        private string _buttonText;

        public string ButtonText
        {
            get => _buttonText;
            set { _buttonText = value; OnPropertyChanged(nameof(ButtonText)); }
        }

        private bool _isMailPermission;

        public bool IsMailPermission
        {
            get => _isMailPermission;
            set { _isMailPermission = value; OnPropertyChanged(nameof(IsMailPermission)); }
        }

        private bool _isPrivacyPolicySelected;

        public bool IsPrivacyPolicySelected
        {
            get => _isPrivacyPolicySelected;
            set { _isPrivacyPolicySelected = value; OnPropertyChanged(nameof(IsPrivacyPolicySelected)); }
        }

        private string _privacyPolicyText;

        public string PrivacyPolicyText
        {
            get => _privacyPolicyText;
            set
            {
                _privacyPolicyText = value;
                OnPropertyChanged(nameof(PrivacyPolicyText));
            }
        }

        private string _mailPermissionText;

        public string MailPermissionText
        {
            get => _mailPermissionText;
            set
            {
                _mailPermissionText = value;
                OnPropertyChanged(nameof(MailPermissionText));
            }
        }

        /// <summary>
        /// Holds the campaign passed to the constructor; its ExternalId selects which form to
        /// fetch, and its display fields are copied onto every loaded or joined result.
        /// </summary>
        private CampaignFormDto CampaignTmp { get; set; }


        private readonly ISpecialOfferService Service;

        public CampaignRegisterPageViewModel(CampaignFormDto campaign, ISpecialOfferService service,
            Page currentPage) : base(currentPage)
        {
            Service = service;
            CampaignTmp = campaign;
            ButtonText = AppResources.CampaignRegisterPageViewModel_UcretsizKatil;
            // Init is async void, so the constructor returns before the form has loaded; Campaign
            // stays null until GetCampaignForm succeeds.
            Init();
        }

        public ICommand RegisterCommand { get; set; }
        public ICommand PrivacyPolicyAgreeCommand { get; set; }
        public ICommand MailPermissionAgreeCommand { get; set; }
        public ICommand ShowPrivacyPolicyPopupCommand { get; set; }
        public ICommand ShowMailPermissionPopupCommand { get; set; }

        public override void InitCommands()
        {
            // Checks run in a fixed order (fields, privacy, mail), and only one popup opens per
            // tap. For example, valid fields with neither box agreed show the privacy popup; after
            // agreeing, a second tap shows the mail popup, and a third tap submits.
            RegisterCommand = new CustomCommand(async () =>
            {
                if (Campaign.ValidateFields())
                {
                    if (!IsPrivacyPolicySelected)
                    {
                        await ShowPrivacyPolicyDialog();
                        return;
                    }

                    if (!IsMailPermission)
                    {
                        await ShowMailPermissionDialog();
                        return;
                    }

                    await LoadData(false, true, JoinCampaign);
                }
            });

            ShowPrivacyPolicyPopupCommand = new CustomCommand(async () => await ShowPrivacyPolicyDialog());

            ShowMailPermissionPopupCommand = new CustomCommand(async () => await ShowMailPermissionDialog());

            // Agreeing is the only path in this class that sets the flag to true; the popup is
            // then closed so the form is visible again.
            PrivacyPolicyAgreeCommand = new CustomCommand(async () =>
            {
                IsPrivacyPolicySelected = true;

                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });

            MailPermissionAgreeCommand = new CustomCommand(async () =>
            {
                IsMailPermission = true;
                await CurrentPage.Navigation.PopAllPopupCustom(true);
            });
        }

        private async Task ShowPrivacyPolicyDialog()
        {
            // The popup is created once and reused, so its Text is whatever PrivacyPolicyText held
            // on first display; later changes to that property do not reach an existing popup.
            PrivacyPolicyPopup ??= new AgreementPopup()
            {
                PopupTitle = AppResources.CampaignRegisterPageViewModel_AydinlatmaMetni,
                Text = PrivacyPolicyText,
                Command = PrivacyPolicyAgreeCommand,
                ButtonText = AppResources.CampaignRegisterPageViewModel_Okudum,
            };
            // Any open popup, including the other agreement popup, is closed first so only one is
            // on the popup stack.
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            await CurrentPage.Navigation.PushPopupAsync(PrivacyPolicyPopup);
        }

        private async Task ShowMailPermissionDialog()
        {
            // Cached like the privacy popup, so MailPermissionText is read only when this popup is
            // first built.
            MailPermissionPopup ??= new AgreementPopup()
            {
                PopupTitle = AppResources.CampaignRegisterPageViewModel_TicariElektronikIleti,
                Text = MailPermissionText,
                Command = MailPermissionAgreeCommand,
                ButtonText = AppResources.CampaignRegisterPageViewModel_Onayliyorum,
            };
            await CurrentPage.Navigation.PopAllPopupCustom(true);
            await CurrentPage.Navigation.PushPopupAsync(MailPermissionPopup);
        }

        public async void Init()
        {
            // Commands must exist before the form loads, because the popups and the register flow
            // refer to them.
            InitCommands();
            await LoadData(true,true,GetCampaignForm);
        }

        private AgreementPopup PrivacyPolicyPopup { get; set; }

        private AgreementPopup MailPermissionPopup { get; set; }

        public async Task GetCampaignForm()
        {
            var result = await Service.GetCampaignForm(CampaignTmp.ExternalId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // The fetched form's ExternalId, Image, ImageUrl, Title and Type are overwritten
                // with the values from the constructor argument.
                result.Data.ExternalId = CampaignTmp.ExternalId;
                result.Data.Image = CampaignTmp.Image;
                result.Data.ImageUrl = CampaignTmp.ImageUrl;
                result.Data.Title = CampaignTmp.Title;
                result.Data.Type = CampaignTmp.Type;
                PrivacyPolicyText = result.Data.ClarificationText;
                MailPermissionText = result.Data.CommercialElectronicText;
                // Validations are attached before the form is published, so RegisterCommand's
                // ValidateFields sees them.
                result.Data.AddValidations();
                Campaign = result.Data;
                OnPropertyChanged(nameof(Campaign));
                Campaign.FillInternalValues();
            }
        }

        public async Task JoinCampaign()
        {
            // FillPostValues turns the current form into the request body for the join call.
            var result = await Service.JoinCampaign(Campaign.FillPostValues());
            await ControlServiceResult(result);
            if (result.Success)
            {
                // The summary page gets the same image and title shown on this form.
                result.Data.Image = Campaign.Image;
                result.Data.ImageUrl = Campaign.ImageUrl;
                result.Data.Title = Campaign.Title;
                // Navigation happens only when the main page is the app's custom navigation page;
                // otherwise a successful join stays on this page.
                if (Application.Current.MainPage is CustomControls.CustomNavigationPage navPage)
                {
                    await navPage.Navigation.PushAsync(new CampaignSummaryPage(result.Data));
                    navPage.RemoveLastPageByCount(2);
                }
            }
        }
    }
}
