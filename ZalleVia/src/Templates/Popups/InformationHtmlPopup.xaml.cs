/*
 * Shows a popup with a header, an HTML body and two buttons, all exposed as two-way bindable
 * properties that the popup's own XAML binds to, since the popup is its own binding context. Each
 * button command falls back to a shared static cancel command, created in the constructor,
 * whenever a command change leaves it null.
 */
using ZalleVia.Core.Base;
using Rg.Plugins.Popup.Extensions;
using ZalleVia.Utility;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Templates.Popups
{
    public partial class InformationHtmlPopup
    {
        public static readonly BindableProperty HeaderTextProperty =
           BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(InformationHtmlPopup), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty HtmlTextProperty =
            BindableProperty.Create(nameof(HtmlText), typeof(string), typeof(InformationHtmlPopup), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty ButtonTextProperty =
            BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(InformationHtmlPopup), null, BindingMode.TwoWay);
        public static readonly BindableProperty CancelButtonTextProperty =
            BindableProperty.Create(nameof(CancelButtonText), typeof(string), typeof(InformationHtmlPopup), null, BindingMode.TwoWay);
        public static readonly BindableProperty ButtonCommandProperty =
            BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(InformationHtmlPopup), null,
                BindingMode.TwoWay, propertyChanged: CommandChanged);
        public static readonly BindableProperty CancelButtonCommandProperty =
            BindableProperty.Create(nameof(CancelButtonCommand), typeof(ICommand), typeof(InformationHtmlPopup), null,
                BindingMode.TwoWay, propertyChanged: CommandChanged);

        /// <summary>
        /// Static, so it is shared by every popup; each constructor call replaces it with a command
        /// tied to that new instance's Navigation.
        /// </summary>
        public static ICommand CancelCommand { get; set; }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value);
        }
        public string HtmlText
        {
            get => (string)GetValue(HtmlTextProperty); set => SetValue(HtmlTextProperty, value);
        }
        public string ButtonText
        {
            get => (string)GetValue(ButtonTextProperty); set => SetValue(ButtonTextProperty, value);
        }
        public string CancelButtonText
        {
            get => (string)GetValue(CancelButtonTextProperty); set => SetValue(CancelButtonTextProperty, value);
        }
        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty); set => SetValue(ButtonCommandProperty, value);
        }
        public ICommand CancelButtonCommand
        {
            get => (ICommand)GetValue(CancelButtonCommandProperty); set => SetValue(CancelButtonCommandProperty, value);
        }
        public InformationHtmlPopup()
        {
            CancelCommand = new CustomCommand(async () =>
            {
                await Navigation.PopAllPopupCustom(true);
            });
            // Lets a tap on the page background close the popup, in addition to the buttons.
            CloseWhenBackgroundIsClicked = true;
            InitializeComponent();
            // Set after InitializeComponent so the XAML bindings resolve against this popup's own
            // properties, such as HeaderText and HtmlText.
            BindingContext = this;
        }

        /// <summary>
        /// Runs for either command property only when its value actually changes, so the null
        /// defaults stay until some command is assigned; assigning null to one sets it to
        /// CancelCommand, which raises this handler again with a non-null value.
        /// </summary>
        private static void CommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as InformationHtmlPopup).IfIsNotNull(e =>
            {
                // Both commands are checked, so setting only ButtonCommand also fills a still-null
                // CancelButtonCommand.
                if (e.ButtonCommand == null)
                    e.ButtonCommand = CancelCommand;
                if (e.CancelButtonCommand == null)
                    e.CancelButtonCommand = CancelCommand;
            });
        }
    }
}
