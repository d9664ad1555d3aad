/*
 * XAML-compiled page that passes a selection callback to its base class.
 */
using Autofac;

using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchVehicleBrand : SearchVehicleBrandBase
    {
        /// <summary>
        /// The callback is wrapped in an Autofac NamedParameter keyed "isSelectedAction", so it is
        /// matched by that parameter name rather than by type.
        /// </summary>
        public SearchVehicleBrand(Action<object> isSelectedAction) : base(new NamedParameter("isSelectedAction", isSelectedAction))
        {
            InitializeComponent();
        }
    }
}
