/*
 * Fades the attached view in to full opacity or out to zero over 250 ms, depending on Action; with
 * UseTranslation set, it also moves the view vertically first.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Triggers
{
    public class OpacityTrigger : TriggerAction<View>
    {
        public enum AnimationAction
        {
            Show, Collapse
        }

        public bool UseTranslation { get; set; }
        public AnimationAction Action { get; set; }

        protected override async void Invoke(View sender)
        {
            // A null sender does nothing.
            if (sender != null)
            {
                if (Action == AnimationAction.Show)
                {
                    await PerformAnimation(sender, true);
                }
                else if (Action == AnimationAction.Collapse)
                {
                    await PerformAnimation(sender, false);
                }
            }
        }

        private async Task PerformAnimation(View view, bool isVisible)
        {
            if (UseTranslation)
            {
                // The offset is set at once, before the fade starts: collapsing jumps the view
                // down by App.DeviceHeight, and showing puts it back at 0.
                view.TranslationY = isVisible ? 0 : App.DeviceHeight;
            }

            await view.FadeTo(isVisible ? 1 : 0, 250);
        }
    }
}
