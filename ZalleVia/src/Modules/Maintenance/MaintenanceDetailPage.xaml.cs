/*
 * Code-behind for a compiled XAML page that is built for one external id and hands it to its base
 * class.
 */
using ZalleVia.Core;
using ZalleVia.CustomControls;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Maintenance.Models;
using ZalleVia.Templates;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Maintenance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaintenanceDetailPage : MaintenanceDetailBase
    {
        /// <summary>
        /// The id is wrapped in an Autofac TypedParameter, which Autofac matches to a constructor
        /// parameter of type string.
        /// </summary>
        public MaintenanceDetailPage(string externalId) : base(new TypedParameter(typeof(string), externalId))
        {
            InitializeComponent();
        }
    }
}
