/*
 * Shows one contact and offers email, call and SMS commands; each action reads Contact once, does
 * nothing when it is null, and passes the stored address or number to a helper.
 */
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using ZalleVia.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDetail : ContentPage
    {
        private SecurityGroupDto _permission;

        /// <summary>
        /// Raises no change notification, so replacing the contact after construction does not
        /// update existing bindings.
        /// </summary>
        public ContactDto Contact { get; set; }

        /// <summary>
        /// Raises PropertyChanged so bound views refresh when the permission group is replaced.
        /// </summary>
        public SecurityGroupDto Permission
        {
            get => _permission;
            set
            {
                _permission = value;
                OnPropertyChanged(nameof(Permission));
            }
        }

        public ICommand SendEmailCommand { get; set; }

        public ICommand CallCommand { get; set; }

        public ICommand SendSmsCommand { get; set; }

        public ContactDetail(ContactDto dto, SecurityGroupDto permission)
        {
            // Assigned before InitializeComponent so bindings created while loading the XAML
            // already see both values.
            Permission = permission;
            Contact = dto;

            SendEmailCommand = new CustomCommand(SendEmailAction);
            CallCommand = new CustomCommand(CallAction);
            SendSmsCommand = new CustomCommand(SendSmsAction);

            InitializeComponent();
        }

        void SendEmailAction()
        {
            var contact = Contact;
            if (contact == null)
                return;

            contact.Email.SendEmail();
        }

        /// <summary>
        /// The command parameter is ignored; the number always comes from Contact.
        /// </summary>
        void CallAction(object e)
        {
            var contact = Contact;
            if (contact == null)
                return;

            contact.Phone.CallNumber();
        }

        void SendSmsAction()
        {
            var contact = Contact;
            if (contact == null)
                return;

            contact.Phone.SendSms();
        }

    }
}
