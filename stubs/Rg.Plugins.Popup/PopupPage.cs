// Stands in for Rg.Plugins.Popup's PopupPage, ScaleAnimation and Popup (package not served).
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        public Animations.IPopupAnimation Animation { get; set; }

        protected virtual bool OnBackgroundClicked() => CloseWhenBackgroundIsClicked;

        /// <summary>A popup does not keep the back button unless it says so: Popup.SendBackPressed then closes it.</summary>
        protected override bool OnBackButtonPressed() => false;

        protected virtual void OnAppearingAnimationEnd() { }

        protected virtual void OnDisappearingAnimationBegin() { }

        internal void SendAppearingAnimationEnd() => OnAppearingAnimationEnd();

        internal void SendDisappearingAnimationBegin() => OnDisappearingAnimationBegin();

        /// <summary>
        /// Called by the host when the user taps outside the popup's content; the page closes
        /// when OnBackgroundClicked says so, as the platform renderer does.
        /// </summary>
        public async void SendBackgroundClick()
        {
            if (OnBackgroundClicked())
                await Services.PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation { }

    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }

    /// <summary>
    /// Holds the settings the XAML gives; the host draws no animation, so nothing reads them.
    /// </summary>
    public class ScaleAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// Called by the host for the phone's back button: the top popup gets it first and is
        /// closed unless it keeps it; true when a popup was there to take it.
        /// </summary>
        public static bool SendBackPressed(System.Action backPressedHandler = null)
        {
            var stack = Services.PopupNavigation.Instance.PopupStack;
            if (stack.Count > 0)
            {
                var lastPage = stack[stack.Count - 1];
                if (!lastPage.SendBackButtonPressed())
                    Device.BeginInvokeOnMainThread(async () => await Services.PopupNavigation.Instance.RemovePageAsync(lastPage));
                return true;
            }
            backPressedHandler?.Invoke();
            return false;
        }
    }
}
