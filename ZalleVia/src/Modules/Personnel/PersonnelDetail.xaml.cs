/*
 * Shows the detail page for one personnel record together with a security group, and offers three
 * commands that email, call or text that person. Each command reads the current Personnel when it
 * runs and passes its Email or Phone to the matching action.
 */
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;
using ZalleVia.Utility;

namespace ZalleVia.Modules.Personnel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonnelDetail : ContentPage
    {
        public SecurityGroupDto Permission { get; set; }
        public PersonnelDto Personnel { get; set; }

        public ICommand SendEmailCommand { get; set; }
        public ICommand CallCommand { get; set; }
        public ICommand SendSmsCommand { get; set; }

        public PersonnelDetail(PersonnelDto dto, SecurityGroupDto permission)
        {
            Permission = permission;
            Personnel = dto;

            SendEmailCommand = new CustomCommand(() =>
            {
                // Personnel is checked when the command runs rather than when it is built, because
                // the property is public and can be replaced or cleared later.
                if (Personnel != null)
                {
                    Personnel.Email.SendEmail();
                }
            });

            CallCommand = new CustomCommand(() =>
            {
                if (Personnel != null)
                {
                    Personnel.Phone.CallNumber();
                }
            });

            SendSmsCommand = new CustomCommand(() =>
            {
                if (Personnel != null)
                {
                    Personnel.Phone.SendSms();
                }
            });

            // The commands are assigned before InitializeComponent, so the markup finds them
            // already set while it loads; the properties raise no change notice.
            InitializeComponent();
        }
    }
}
