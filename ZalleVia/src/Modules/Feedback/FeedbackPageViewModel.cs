/*
 * Drives the feedback page, holding the description and email in validatable properties that are
 * checked when the send command runs. The values are then copied into CurrentFeedback together
 * with the error detail given at construction and posted through the feedback service. On success
 * a confirmation popup is shown whose action is GoBackCommand, which closes popups and navigates
 * back. Init pre-fills the email from the logged-in user.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.Core.ViewModel;
using System;

namespace ZalleVia.Modules.Feedback
{
    public class FeedbackPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Text passed in by the caller and sent unchanged as the feedback's Exception field.
        /// </summary>
        private string ErrorDetail { get; set; }
        private FeedbackPageDto _currentFeedback;
        public FeedbackPageDto CurrentFeedback
        {
            get { return _currentFeedback; }
            set { _currentFeedback = value; OnPropertyChanged("CurrentFeedback"); }
        }
        public ValidatableProperty<string> InternalDescription { get; set; }
        public ValidatableProperty<string> InternalEmail { get; set; }
        private bool _isEmailDisabled;
        public bool IsEmailDisabled
        {
            get { return _isEmailDisabled; }
            set { _isEmailDisabled = value; OnPropertyChanged("IsEmailDisabled"); }
        }

        public ICommand SendFeedbackCommand { get; set; }

        private readonly IFeedbackPageService FeedbackPageService;

        public FeedbackPageViewModel(Page currentPage, IFeedbackPageService feedbackPageService, string errorDetail) : base(currentPage)
        {
            FeedbackPageService = feedbackPageService;
            ErrorDetail = errorDetail;
            Init();
        }

        public void Init()
        {
            InitCommands();
            CurrentFeedback = new FeedbackPageDto();
            InternalDescription = new ValidatableProperty<string>(false);
            InternalEmail = new ValidatableProperty<string>(false);

            InternalDescription.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.FeedbackPageViewModel_AciklamaAlaniBosOlmamalidir });
            InternalEmail.Validations.Add(new EmailValidationRule<string> { ValidationMessage = AppResources.FeedbackPageViewModel_EPostaAlaniBosOlmamalidir });

            var user = LoginProvider.GetUser();
            // A known address is filled in and locked, and without a user or an address the field
            // stays empty and editable.
            if (user != null && !string.IsNullOrEmpty(user.EmailAddress))
            {
                InternalEmail.Value = user.EmailAddress;
                IsEmailDisabled = true;
            }
        }
        public override void InitCommands()
        {
            SendFeedbackCommand = new CustomCommand(async () =>
            {
                // Both properties are validated before either is checked, so both error messages
                // appear at once instead of only the first.
                InternalEmail.Validate();
                InternalDescription.Validate();

                if (InternalEmail.IsValid && InternalDescription.IsValid)
                {
                    await LoadData(true, true, SendFeedback);
                }
            });

            // Popups are closed before navigating back, and this command is also passed as the
            // confirmation popup's action.
            GoBackCommand = new CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await NavigationManager.GoBack();
            });
        }

        public async Task SendFeedback()
        {
            // Values are copied from the validated properties only here, so CurrentFeedback holds
            // nothing the user typed until a send.
            CurrentFeedback.Description = InternalDescription.Value;
            // The type is always Suggestion, even when an error detail is attached.
            CurrentFeedback.Type = FeedbackType.Suggestion;
            CurrentFeedback.EmailAddress = InternalEmail.Value;
            CurrentFeedback.Exception = ErrorDetail;

            var result = await FeedbackPageService.SendFeedBack(CurrentFeedback);

            await ControlServiceResult(result);
            if (result.Success)
            {
                await ShowInformationPopup("Feedback.svg", AppResources.FeedbackPageViewModel_UrunumuzuGelistirirkenYanimizdaOldugunuz, AppResources.ImageGallery_Tamam, GoBackCommand, AppResources.FeedbackPageViewModel_BildiriminizBasariylaAlindi);
            }
        }
    }
}
