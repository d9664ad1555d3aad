/*
 * Builds a page from its compiled XAML markup; the constructor only loads that markup, so any
 * other behaviour comes from the base type.
 */
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Globalization;
using System.Dynamic;
using ZalleVia.CustomControls;
using ZalleVia.Core;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using MvvmHelpers.Commands;
using FFImageLoading.Transformations;

namespace ZalleVia.Modules.DebtInformation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebtInformationPage : DebtInformationPageBase
    {
        public DebtInformationPage()
        {
            // Creates the elements declared in the markup, so named elements are null until this
            // call runs.
            InitializeComponent();
        }
    }
}
