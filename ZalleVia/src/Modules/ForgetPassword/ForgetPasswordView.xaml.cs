/*
 * Code-behind for a XAML page compiled at build time; the constructor only loads its markup via
 * InitializeComponent.
 */
using ZalleVia.Globalization;
using System.CodeDom.Compiler;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ForgetPassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgetPasswordView : ForgetBasePage
    {
        public ForgetPasswordView()
        {
            InitializeComponent();
        }
    }
}
