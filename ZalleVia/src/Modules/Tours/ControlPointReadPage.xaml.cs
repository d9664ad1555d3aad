/*
 * Builds a compiled XAML page whose constructor hands a tour id, control point id and arrival time
 * to its base class as Autofac named parameters.
 */
using System;
using Autofac;
using Autofac.Core;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlPointReadPage
    {
        /// <summary>
        /// Autofac's NamedParameter matches by parameter name, so these strings must stay in step
        /// with the constructor that receives them.
        /// </summary>
        public ControlPointReadPage(string tourId, string controlPointId, DateTime arrivalTime) : base(new ConstantParameter[] { new NamedParameter("tourId", tourId), new NamedParameter("controlPointId", controlPointId), new NamedParameter("arrivalTime", arrivalTime) })
        {
            // Runs after the base constructor has received the parameters.
            InitializeComponent();
        }
    }
}
