/*
 * A bindable popup model that exposes a title, an update flag, an index and a phone value with
 * validation, plus three commands for the popup's buttons. The constructor attaches the phone rule
 * and wires only the cancel command; the add and delete commands are public settable properties
 * that the constructor leaves unassigned.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using ZalleVia.Utility;
using Rg.Plugins.Popup.Extensions;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tasks
{
    public class AddPhonePopupModel : BindableBase
    {
        private string _title;
        private bool _isUpdate;
        public int PreviousIndex { get; set; }
        public ValidatableProperty<string> Phone { get; set; }

        public string Title
        {
            get { return _title; }
            set
            {
                // The setter raises a change notification on every assignment, even when the new
                // title equals the old one.
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public bool IsUpdate
        {
            get { return _isUpdate; }
            set
            {
                // Like Title, this notifies bindings on every set without comparing values.
                _isUpdate = value;
                OnPropertyChanged(nameof(IsUpdate));
            }
        }

        public ICommand AddCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand CancelCommand { get; set; }


        public AddPhonePopupModel()
        {
            Phone = new ValidatableProperty<string>();
            // The phone number rule is attached once here, and its message comes from the
            // localized app resources.
            Phone.Validations.Add(new PhoneNumberValidationRule<string>() { ValidationMessage = AppResources.AddPhonePopupModel_LutfenTelefonNumaraniziGiriniz });


            this.CancelCommand = new CustomCommand(async () =>
            {
                // Cancelling closes all popups on the current page's navigation stack, not only
                // this one.
                await NavigationManager.GetCurrentPage().Navigation.PopAllPopupCustom();
            });
        }
    }
}
