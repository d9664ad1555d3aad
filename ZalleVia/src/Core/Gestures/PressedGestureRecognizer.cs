using System;
using Xamarin.Forms;

namespace ZalleVia.Core.Gestures
{
    public enum PressChangedStatus
    {
        Down,
        Up,
        Cancel
    }

    public class PressChangedEventArgs : EventArgs
    {
        public PressChangedStatus Status { get; }

        public PressChangedEventArgs(PressChangedStatus status) => Status = status;
    }

    /// <summary>
    /// Reports a finger going down on the view, coming up, or the press being cancelled. The
    /// platform (renderer or host) calls SendPressChanged.
    /// </summary>
    public class PressedGestureRecognizer : GestureRecognizer
    {
        public event EventHandler PressChanged;

        public void SendPressChanged(Element sender, PressChangedStatus status) => PressChanged?.Invoke(sender, new PressChangedEventArgs(status));
    }
}
