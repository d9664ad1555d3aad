// Stands in for Acr.UserDialogs (package not served): toasts and progress dialogs are handed to
// the host, which shows them (the Shown event, and the Showing list of open progress dialogs).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Toast(ToastConfig config);
        IProgressDialog Progress(ProgressDialogConfig config);
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        bool IsShowing { get; }
        void Show();
        void Hide();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new HostUserDialogs();

        /// <summary>Raised with the text of every toast and of every progress dialog shown.</summary>
        public static event Action<string> Shown;

        /// <summary>The progress dialogs open now, for the host to show.</summary>
        public static IReadOnlyList<IProgressDialog> Showing
        {
            get { lock (showing) return showing.ToArray(); }
        }

        static readonly List<IProgressDialog> showing = new List<IProgressDialog>();

        class HostUserDialogs : IUserDialogs
        {
            /// <summary>
            /// Only the message goes out through Shown; the colours and Duration are ignored,
            /// whereas Acr.UserDialogs draws the toast on screen for Duration.
            /// </summary>
            public IDisposable Toast(ToastConfig config)
            {
                Shown?.Invoke(config.Message);
                return new ShownToast();
            }

            /// <summary>
            /// CancelText and OnCancel are ignored, so no cancel action is offered, unlike
            /// Acr.UserDialogs, which shows a cancel button that calls OnCancel.
            /// </summary>
            public IProgressDialog Progress(ProgressDialogConfig config)
            {
                var dialog = new ProgressDialog(config);
                if (config.AutoShow)
                    dialog.Show();
                return dialog;
            }
        }

        // A toast shown through the host is gone from the host's output once printed.
        class ShownToast : IDisposable
        {
            /// <summary>
            /// Disposing does nothing here, whereas in Acr.UserDialogs disposing the toast's result
            /// dismisses it early.
            /// </summary>
            public void Dispose() { }
        }

        class ProgressDialog : IProgressDialog
        {
            readonly ProgressDialogConfig config;
            public ProgressDialog(ProgressDialogConfig config) { this.config = config; Title = config.Title; }
            public string Title { get; set; }
            public bool IsShowing { get; private set; }

            public void Show()
            {
                if (IsShowing) return;
                IsShowing = true;
                lock (showing) showing.Add(this);
                Shown?.Invoke(Title);
            }

            public void Hide()
            {
                IsShowing = false;
                lock (showing) showing.Remove(this);
            }

            public void Dispose() => Hide();
        }
    }

    public enum MaskType { Black, Clear, Gradient, None }

    public class ToastConfig
    {
        public ToastConfig(string message) { Message = message; }
        public string Message { get; set; }
        public Color? MessageTextColor { get; set; }
        public Color? BackgroundColor { get; set; }
        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(2.5);

        public ToastConfig SetMessageTextColor(Color color) { MessageTextColor = color; return this; }
        public ToastConfig SetBackgroundColor(Color color) { BackgroundColor = color; return this; }
        public ToastConfig SetDuration(TimeSpan duration) { Duration = duration; return this; }
    }

    public class ProgressDialogConfig
    {
        public string Title { get; set; } = "Loading";
        public bool AutoShow { get; set; } = true;
        public bool IsDeterministic { get; set; }
        public MaskType MaskType { get; set; } = MaskType.Black;
        public string CancelText { get; set; }
        public Action OnCancel { get; set; }

        public ProgressDialogConfig SetTitle(string title) { Title = title; return this; }
        public ProgressDialogConfig SetAutoShow(bool autoShow) { AutoShow = autoShow; return this; }
        public ProgressDialogConfig SetIsDeterministic(bool isDeterministic) { IsDeterministic = isDeterministic; return this; }
        public ProgressDialogConfig SetMaskType(MaskType maskType) { MaskType = maskType; return this; }
        public ProgressDialogConfig SetCancel(string cancelText, Action onCancel) { CancelText = cancelText; OnCancel = onCancel; return this; }
    }
}
