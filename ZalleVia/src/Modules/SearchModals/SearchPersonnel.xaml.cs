/*
 * Builds a compiled-XAML search view that passes its optional selection callback and tour-page
 * flag to its base as Autofac named parameters, then focuses the search field.
 */
using System;
using Autofac;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPersonnel :SearchPersonnelBase
    {
        public SearchPersonnel(Action<object> isSelectedAction=null,bool isFromTourPage=false) : base(new NamedParameter("isSelectedAction",isSelectedAction), new NamedParameter("isFromTourPage",isFromTourPage))
        {
            InitializeComponent();
            // This must follow InitializeComponent, because searchLabel is only assigned once the
            // XAML has loaded.
            searchLabel.FocusCustom();
        }
    }
}
