/*
 * Code-behind for a compiled XAML page that passes a brand id and a selection callback to its base
 * as Autofac typed parameters.
 */
using Autofac;
using ZalleVia.Entities;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchVehicleModel : SearchVehicleModelBase
    {
        /// <summary>
        /// Autofac matches each TypedParameter by type, so the string and Action&lt;object&gt;
        /// parameters must keep distinct types.
        /// </summary>
        public SearchVehicleModel(string brandExternalId, Action<object> isSelectedAction) : base(new TypedParameter(typeof(string), brandExternalId), new TypedParameter(typeof(Action<object>), isSelectedAction))
        {
            InitializeComponent();
        }
    }
}
