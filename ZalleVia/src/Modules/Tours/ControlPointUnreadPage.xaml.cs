using ZalleVia.Modules.Tours;
using Autofac;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlPointUnreadPage : ControlPointUnreadPageBase
    {
        private ControlPointUnreadPageBase ControlPointUnreadPageRoot;

        /// <summary>
        /// The tour id and arrival time are passed to the base as Autofac TypedParameters, matched
        /// by type, so each must stay the only string and DateTime argument.
        /// </summary>
        public ControlPointUnreadPage(string tourId, DateTime arrivalTime)
            :base(
                new TypedParameter(typeof(string), tourId),
                new TypedParameter(typeof(DateTime), arrivalTime)
            )
        {
            // Runs after the base constructor, so the XAML is built only once the base has taken
            // both parameters.
            InitializeComponent();
        }
    }
}
