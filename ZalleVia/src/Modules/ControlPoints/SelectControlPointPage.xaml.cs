/*
 * Builds a page for picking control points, handing the current selection and an optional callback
 * to its base class as Autofac named parameters before loading the compiled XAML layout.
 */
using ZalleVia.Modules.ControlPoints.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlPoints
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectControlPointPage : SelectControlPointPageBase
    {
        /// <summary>
        /// Autofac named parameters match by parameter name, so these strings must match the names
        /// the receiving constructor expects; a null callback is passed through unchanged.
        /// </summary>
        public SelectControlPointPage(List<ZalleVia.Modules.ControlPoints.Models.ControlPointDto> selectedControlPoints, Action<object> isSelectedAction = null) : base(new Autofac.NamedParameter("selectedControlPoints", selectedControlPoints), new Autofac.NamedParameter("isSelectedAction", isSelectedAction))
        {
            InitializeComponent();
        }
    }
}
