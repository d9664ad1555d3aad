/*
 * Builds a Xamarin.Forms filter page for tours that hands its filter and optional callback to the
 * base class as Autofac typed parameters, then loads its compiled XAML.
 */
using ZalleVia.CustomControls;
using ZalleVia.Modules.Tours.Models;
using Autofac;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToursFilterPage : ToursFilterPageBase
    {
        /// <summary>
        /// Autofac's TypedParameter matches values by type, so a null onFiltered is still passed as
        /// an Action&lt;object&gt; value.
        /// </summary>
        public ToursFilterPage(TourFilterDto filter, Action<object> onFiltered = null)
           : base(new TypedParameter(typeof(TourFilterDto), filter),
                  new TypedParameter(typeof(Action<object>), onFiltered))
        => InitializeComponent();
    }

}
