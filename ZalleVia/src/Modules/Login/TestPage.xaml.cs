/*
 * Test page whose button opens an action popup. The popup's button texts, message and icon come
 * from the page's TestViewModel through bindings.
 */
using ZalleVia.Templates.Popups;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPage : ContentPage
    {
        public ICommand ButtonCommand { get; set; }

        /// <summary>
        /// Created on the first button press and reused on later presses.
        /// </summary>
        ActionPopup PopupPage;

        public TestPage()
        {
            InitializeComponent();
            BindingContext = new TestViewModel();
            ButtonCommand = new Core.Base.CustomCommand(async () =>
            {
                BindPopup();
                await Navigation.PushPopupAsync(PopupPage);
            });
        }

        void BindPopup()
        {
            if (PopupPage == null)
            {
                PopupPage = new ActionPopup();
                // Each binding uses the page itself as its source and reads through the page's
                // BindingContext. The popup therefore shows the view model's values without
                // needing a BindingContext of its own.
                PopupPage.SetBinding(ActionPopup.AcceptButtonTextProperty, new Binding("BindingContext.Button1Text", BindingMode.Default, null, null, null, this));
                PopupPage.SetBinding(ActionPopup.CancelButtonTextProperty, new Binding("BindingContext.Button2Text", BindingMode.Default, null, null, null, this));
                PopupPage.SetBinding(ActionPopup.MessageProperty, new Binding("BindingContext.Message", BindingMode.Default, null, null, null, this));
                PopupPage.SetBinding(ActionPopup.SvgNameProperty, new Binding("BindingContext.SvgName", BindingMode.Default, null, null, null, this));
            }
        }
    }

}
