/*
 * View model for a popup that edits one email address. It holds the email as a validated property,
 * plus a title and an update flag that raise change notifications for data binding. The
 * constructor sets up the email check and a cancel command that closes the popups on the current
 * page.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Core.Validation;
using System.Windows.Input;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Tasks
{
    public class AddEmailPopupModel : BindableBase
    {
        private string _title;
        private bool _isUpdate;

        public int PreviousIndex { get; set; }
        public ValidatableProperty<string> Email { get; set; }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public bool IsUpdate
        {
            get { return _isUpdate; }
            set
            {
                _isUpdate = value;
                OnPropertyChanged("IsUpdate");
            }
        }

        public ICommand AddCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        public AddEmailPopupModel()
        {
            Email = new ValidatableProperty<string>(false, false);
            // The email value is checked against this rule, which carries the localized message to
            // show when the address is not valid.
            Email.Validations.Add(new EmailValidationRule<string> { ValidationMessage = AppResources.AddEmailPopupModel_GecerliBirEmailAdresi });

            CancelCommand = new CustomCommand(async () =>
            {
                // Awaits the popup stack being cleared on whichever page is current when the
                // command runs.
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom(true);

            });
        }
    }
}
