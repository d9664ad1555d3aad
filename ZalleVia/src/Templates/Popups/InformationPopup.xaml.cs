/*
 * A popup page showing a header, an SVG name, a message and one button, each exposed as a bindable
 * property. Setting BindingContext to the page itself lets its XAML bind to them. The button runs
 * ButtonCommand, which falls back to a command that pops all open popups whenever it is null. A
 * separate close tap also pops all popups.
 */
using ZalleVia.Core.Base;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public static readonly BindableProperty SvgNameProperty = BindableProperty.Create(nameof(SvgName), typeof(string), typeof(InformationPopup), string.Empty, BindingMode.OneWay);
        public string SvgName
        {
            get => (string)GetValue(SvgNameProperty);
            set => SetValue(SvgNameProperty, value);
        }

        public static readonly BindableProperty MessageProperty = BindableProperty.Create(nameof(Message), typeof(string), typeof(InformationPopup), string.Empty, BindingMode.OneWay);
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(string), typeof(InformationPopup), string.Empty, BindingMode.OneWay);
        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public static readonly BindableProperty IsHeaderVisibleProperty = BindableProperty.Create(nameof(IsHeaderVisible), typeof(bool), typeof(InformationPopup), false);
        public bool IsHeaderVisible
        {
            get => (bool)GetValue(IsHeaderVisibleProperty);
            set => SetValue(IsHeaderVisibleProperty, value);
        }

        public static readonly BindableProperty ButtonTextProperty = BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(InformationPopup), string.Empty, BindingMode.OneWay);
        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty);
            set => SetValue(ButtonTextProperty, value);
        }

        /// <summary>
        /// No default value is given, so the initial value is null, and the changed callback does
        /// not run for it; the constructor fills that case.
        /// </summary>
        public static readonly BindableProperty ButtonCommandProperty = BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(InformationPopup), defaultBindingMode: BindingMode.TwoWay, propertyChanged: ButtonCommandChanged);

        /// <summary>
        /// Replaces a null assignment with the default command. The reassignment re-enters this
        /// callback with a non-null value, so it stops after one pass.
        /// </summary>
        private static void ButtonCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is InformationPopup informationPopup && newValue == null)
            {
                informationPopup.ButtonCommand = informationPopup.InformationPopupDefaultButtonCommand;
            }
        }

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        /// <summary>
        /// Expression-bodied, so every read creates a new CustomCommand; two reads never give the
        /// same instance. The lambda ignores its argument.
        /// </summary>
        public CustomCommand InformationPopupDefaultButtonCommand => new CustomCommand(async e =>
        {
            await Navigation.PopAllPopupCustom(true);
        });
        public InformationPopup()
        {
            // Lets a tap outside the popup dismiss it as well.
            CloseWhenBackgroundIsClicked = true;
            InitializeComponent();

            // Covers the null default left at construction, so the button always has a command
            // unless one is later set through another path.
            if (ButtonCommand == null)
            {
                ButtonCommand = InformationPopupDefaultButtonCommand;
            }

            // Set after InitializeComponent so XAML bindings resolve against this page's
            // properties.
            BindingContext = this;
        }

        private void OnCloseButtonTapped(object sender, EventArgs e)
        {
            CloseAllPopup();
        }

        /// <summary>
        /// The tap handler returns before the pop finishes, since this method is async void.
        /// </summary>
        private async void CloseAllPopup()
        {
            await Navigation.PopAllPopupCustom(true);
        }

        private void OnTappedApprovedButton(object sender, EventArgs e)
        {
            if (ButtonCommand != null)
            {
                // Passes null; the default command never reads its parameter.
                ButtonCommand.Execute(null);
            }
        }
    }
}
