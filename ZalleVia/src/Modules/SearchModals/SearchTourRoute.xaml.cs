/*
 * Builds the XAML page, hands the selection callback to the base class as a named parameter, and
 * focuses the search field.
 */
using ZalleVia.Modules.TourRoutes.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SearchModals
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SearchTourRoute : SearchTourRouteBase
	{
		public SearchTourRoute(Action<object> isSelectedAction)
			: base(new Autofac.NamedParameter("isSelectedAction", isSelectedAction))
		{
			InitializeComponent();

			// Must follow InitializeComponent, which creates searchLabel.
			searchLabel.FocusCustom();
		}
	}
}
