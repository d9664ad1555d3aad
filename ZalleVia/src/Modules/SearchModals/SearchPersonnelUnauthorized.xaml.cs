/*
 * Builds a XAML-compiled search page, handing its optional selection callback and tour-page flag
 * to the base as Autofac named parameters, then focuses the search field.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Autofac;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPersonnelUnauthorized : SearchPersonnelUnauthorizedBase
    {
        public SearchPersonnelUnauthorized(Action<object> isSelectedAction = null, bool isFromTourPage = false)
            : base(new NamedParameter("isSelectedAction", isSelectedAction), new NamedParameter("isFromTourPage", isFromTourPage))
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates searchLabel from the XAML.
            searchLabel.FocusCustom();
        }
    }
}
