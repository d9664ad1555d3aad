/*
 * A password-change screen model: it attaches validation rules to the current, new and repeated
 * password fields, and its save command checks all three before sending the old and new passwords
 * through ISettingsService.UpdateUserPassword. The repeat field's comparison rule is kept in step
 * with the new password by a value-change callback. On a successful update, a success popup is
 * shown and given the logout command, which logs the user out and then clears the popups.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Core.Validation;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.Core.Validation.Rules;

namespace ZalleVia.Modules.Settings
{
    public class SettingsChangePasswordViewModel : BaseViewModel
    {
        #region props

        public ICommand SaveCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand LogoutCommand { get; set; }
        public ValidatableProperty<string> CurrentPassword { get; set; } = new ValidatableProperty<string>(false, false);
        public ValidatableProperty<string> NewPassword { get; set; } = new ValidatableProperty<string>(false, false);
        public ValidatableProperty<string> NewPasswordRepeat { get; set; } = new ValidatableProperty<string>(false, false);
        public ObservableRangeCollection<string> List { get; set; } = new ObservableRangeCollection<string>();


        #endregion props

        /// <summary>
        /// The settings service injected through the constructor; in this class only ChangePassword
        /// calls it.
        /// </summary>
        private readonly ISettingsService GeneralSettingsService;

        public SettingsChangePasswordViewModel(Page currentPage, ISettingsService service) : base(currentPage)
        {
            GeneralSettingsService = service;
            // Validation rules are attached before the commands are built, and both happen once
            // per instance.
            AddValidations();
            Init();
        }

        void Init()
        {
            InitCommands();
        }

        public override void InitCommands()
        {
            SaveCommand = new CustomCommand(async () =>
            {
                // Nothing is sent unless all three fields pass their rules.
                if (ValidateFields())
                    await LoadData(true, false, ChangePassword);
            });
            CancelCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PopAsync();
            });

            LogoutCommand = new CustomCommand(async () =>
            {
                // This is the command handed to the success popup in ChangePassword, so confirming
                // a changed password ends the session.
                await LoginProvider.Logout();
                await CurrentPage.Navigation.PopAllPopupCustom();
            });
            base.InitCommands();
        }

        void AddValidations()
        {
            CurrentPassword.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.SettingsChangePasswordViewModel_MevcutSifreBosOlamaz });
            NewPassword.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.SettingsChangePasswordViewModel_YeniSifreBosOlamaz });
            NewPassword.Validations.Add(new PasswordValidationRule<string> { ValidationMessage = AppResources.SettingsChangePasswordViewModel_SifrenizEnAz8 });

            // CompareValue starts from NewPassword.Value as it is at construction time; the
            // callback below keeps it current afterwards.
            var compareRule = new StringCompareValidationRule<string> { ValidationMessage = AppResources.SettingsChangePasswordViewModel_YeniGirdiginizSifrelerUyusmuyor, CompareValue = NewPassword.Value };

            // Assigning with = replaces any earlier callback on NewPassword. Example: typing
            // "abc12345" as the new password sets CompareValue to "abc12345", so a repeat of
            // "abc1234" fails this rule; a null value sets CompareValue to null.
            NewPassword.ValueChangedCallBack = (e) => { compareRule.CompareValue = e?.ToString(); };

            NewPasswordRepeat.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.SettingsChangePasswordViewModel_YeniSifreTekrarBosOlamaz });
            NewPasswordRepeat.Validations.Add(compareRule);
        }

        public bool ValidateFields()
        {
            // Each field is validated on its own line so every field gets its result; combining
            // the calls with && would stop at the first failure and leave the later fields
            // unchecked.
            CurrentPassword.Validate();
            NewPassword.Validate();
            NewPasswordRepeat.Validate();
            return CurrentPassword.IsValid && NewPassword.IsValid && NewPasswordRepeat.IsValid;
        }

        public async System.Threading.Tasks.Task ChangePassword()
        {
            PasswordDto passwordModel = new PasswordDto()
            {
                OldPassword = CurrentPassword.Value,
                NewPassword = NewPassword.Value
            };

            var result = await GeneralSettingsService.UpdateUserPassword(passwordModel);
            // The result goes to ControlServiceResult whether or not it succeeded; the success
            // popup follows only when Success is true.
            await ControlServiceResult(result);
            if (result.Success)
                await ShowSuccessInformationPopup(AppResources.SettingsChangePasswordViewModel_SifrenizBasariylaDegistirilmistir, AppResources.ImageGallery_Tamam, LogoutCommand);
        }

    }
}
