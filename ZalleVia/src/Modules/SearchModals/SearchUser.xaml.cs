/*
 * Builds a user-search page whose constructor forwards every caller option to the SearchUserBase
 * constructor, packed as Autofac NamedParameter values. It then loads the page's XAML and calls
 * FocusCustom on searchLabel. The constructor takes one required selection callback plus six
 * boolean filter flags and a second callback, all optional.
 */
using Autofac;
using ZalleVia.Globalization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System;
using Acr.UserDialogs;
using ZalleVia.CustomControls;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchUser : SearchUserBase
    {
        /// <summary>
        /// Only isSelectedAction is required. Every flag defaults to false and
        /// isNewUserSelectedAction defaults to null, so new SearchUser(a) forwards a plus six false
        /// values and a null. Each value is wrapped in a NamedParameter, which Autofac matches by
        /// parameter name. The string key, not the argument's position, ties a value to its target,
        /// so renaming an argument also needs its key string changed. The keys in this file always
        /// match their argument names.
        /// </summary>
        public SearchUser(Action<object> isSelectedAction, bool showNewUserButton = false, bool onlyHasApartmentProfile = false, bool onlyNotConnected = false, bool hasEmail = false, bool hasPhone = false, bool isEmployee = false, Action<object> isNewUserSelectedAction = null) : base(new NamedParameter("isSelectedAction", isSelectedAction),
                                                                                                                                                                                                                                                                                                                                                          new NamedParameter("showNewUserButton", showNewUserButton),
                                                                                                                                                                                                                                                                                                                                                          new NamedParameter("onlyHasApartmentProfile", onlyHasApartmentProfile),
                                                                                                                                                                                                                                                                                                                                                          new NamedParameter("onlyNotConnected", onlyNotConnected),
                                                                                                                                                                                                                                                                                                                                                          new NamedParameter("hasEmail", hasEmail),
                                                                                                                                                                                                                                                                                                                                                          new NamedParameter("hasPhone", hasPhone),
                                                                                                                                                                                                                                                                                                                                                          new NamedParameter("isEmployee", isEmployee),
                                                                                                                                                                                                                                                                                                                                                          new NamedParameter("isNewUserSelectedAction", isNewUserSelectedAction))
        {
            // InitializeComponent creates the XAML-declared elements and assigns named fields such
            // as searchLabel. It must run before any of those fields are used, or they are still
            // null.
            InitializeComponent();

            // This call comes after InitializeComponent so that searchLabel exists. It runs on
            // every construction of the page.
            searchLabel.FocusCustom();
        }
    }
}
