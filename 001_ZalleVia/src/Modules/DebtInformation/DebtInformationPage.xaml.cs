using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Globalization;
using System.Dynamic;
using ZalleVia.Services.Login;
using ZalleVia.Services.ServiceContact;
using ZalleVia.Services.SiteManager;
using ZalleVia.Models;
using ZalleVia.Common;
using ZalleVia.Services.AccountingProcess;
using ZalleVia.CustomControls;
using ZalleVia.Core;
using ZalleVia.Env;
using ZalleVia.Managers.SiteManagement;
using Xamarin.Essentials;
using ZalleVia.ExtendedXS;
using Rg.Plugins.Popup.Extensions;
using MvvmHelpers.Commands;
using ZalleVia.Services.ExtendServices;
using FFImageLoading.Transformations;
using ZalleVia.PopupPages.SettingsPopup;

namespace ZalleVia.Modules.DebtInformation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebtInformationPage : DebtInformationPageBase
    {
        /// <summary>
        /// Sets no BindingContext; the XAML bindings read User, Sites and SettingsCommand from it,
        /// so they stay empty until one is assigned.
        /// </summary>
        public DebtInformationPage()
        {
            // Builds the XAML tree; myImage stays null until this call returns.
            InitializeComponent();
        }
    }
}
