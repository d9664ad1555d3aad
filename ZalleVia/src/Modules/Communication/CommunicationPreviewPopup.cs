/*
 * Shows an HTML message in a web view inside a popup, and carries cancel and accept commands as
 * bindable properties for a binding context to supply. Setting Message runs OnMessageChanged,
 * which hands the new string to wv_message as inline HTML.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Communication
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationPreviewPopup
    {
        /// <summary>
        /// The empty default means a new popup shows nothing until a non-empty message is set.
        /// </summary>
        public static readonly BindableProperty MessageProperty = BindableProperty.Create("Message", typeof(string), typeof(CommunicationPreviewPopup), string.Empty, propertyChanged: OnMessageChanged);
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        /// <summary>
        /// Defaults to null until a binding or caller supplies a command.
        /// </summary>
        public static readonly BindableProperty CancelCommandProperty = BindableProperty.Create("CancelCommand", typeof(System.Windows.Input.ICommand), typeof(CommunicationPreviewPopup), default(System.Windows.Input.ICommand));
        public System.Windows.Input.ICommand CancelCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        public static readonly BindableProperty AcceptCommandProperty = BindableProperty.Create("AcceptCommand", typeof(System.Windows.Input.ICommand), typeof(CommunicationPreviewPopup), default(System.Windows.Input.ICommand));
        public System.Windows.Input.ICommand AcceptCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(AcceptCommandProperty); }
            set { SetValue(AcceptCommandProperty, value); }
        }


        private static void OnMessageChanged(BindableObject bindable, Object oldvalue, object newvalue)
        {
            var popup = bindable as CommunicationPreviewPopup;
            if (popup != null)
            {
                var message = newvalue as String;
                // Null or empty values are ignored, so the web view keeps showing the last HTML it
                // was given.
                if (message != null && !String.IsNullOrEmpty(message))
                {
                    // The string is rendered as HTML markup, so tags in it take effect rather than
                    // appearing as text.
                    popup.wv_message.Source = new HtmlWebViewSource() { Html = message };
                }
            }
        }
        
        public CommunicationPreviewPopup()
        {
            InitializeComponent();
        }
    }
}
