/*
 * Wraps one child view so it can be zoomed with a pinch or a double tap, and dragged with a pan
 * while zoomed. Each gesture handler first refreshes the cached content size. The handlers then
 * share currentScale, the saved pan offsets and isPinchCompleted. A pinch changes Content.Scale
 * live, springs back into range when it ends, and blocks panning for one second. A pan moves the
 * content within bounds worked out from its scaled size and half the device size, and stores the
 * final translation so the next drag continues from there.
 */
using System;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class PinchToZoomContainer : ContentView
    {
        const double startScale = 1;
        double xOffset = 0;
        double yOffset = 0;

        const double MIN_SCALE = 1;
        const double MAX_SCALE = 5;
        /// <summary>
        /// A pinch may go this fraction past either limit, so the live scale can range from 0.85 to
        /// 5.75 before it springs back.
        /// </summary>
        const double OVERSHOOT = 0.15;

        double contentWidth = 0.0;
        double contentHeight = 0.0;

        /// <summary>
        /// Worked example: content 400 wide at scale 2 with App.DeviceWidth 360 gives (800 - 180) /
        /// 2 = 310, so horizontal translation is clamped to ±310.
        /// </summary>
        double MaxSwipeAreaWidth => (contentWidth * currentScale - App.DeviceWidth / 2.0) / 2.0;
        double MaxSwipeAreaHeight => (contentHeight * currentScale - App.DeviceHeight / 2.0) / 2.0;

        double currentScale = 1;
        /// <summary>
        /// Stays false while a pinch runs and for one second after it ends, and OnPanUpdated
        /// ignores every pan event during that time.
        /// </summary>
        bool isPinchCompleted = true;

        public PinchToZoomContainer()
        {
            // Clipping keeps the enlarged content from drawing outside the container.
            IsClippedToBounds = true;

            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);

            var doubleClickGesture = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
            doubleClickGesture.Tapped += OnTapped;
            GestureRecognizers.Add(doubleClickGesture);

            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(panGesture);
        }

        private void OnTapped(object sender, EventArgs e)
        {
            SetDefaultSize();
            // Toggles the zoom: any scale above 1 animates back to 1 and recenters, and scale 1
            // jumps to 5. currentScale is set at once, before the 250 ms animation ends.
            if (Content.Scale > MIN_SCALE)
            {
                Content.ScaleTo(MIN_SCALE, 250, Easing.CubicInOut);
                Content.TranslateTo(0, 0, 250, Easing.CubicInOut);
                currentScale = MIN_SCALE;
                // The offsets are reset so that a later pan starts from the centered position.
                xOffset = 0;
                yOffset = 0;
            }
            else
            {
                this.AnchorY = this.AnchorX = 0.5;
                Content.ScaleTo(MAX_SCALE, 250, Easing.CubicInOut);
                currentScale = MAX_SCALE;
            }
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            SetDefaultSize();

            if (!isPinchCompleted)
                return;

            // Panning is pointless at scale 1. The exact comparison works because currentScale is
            // only ever assigned MIN_SCALE directly or a value clamped to it.
            if (currentScale == MIN_SCALE)
                return;

            switch (e.StatusType)
            {
                case GestureStatus.Running:

                    // An axis moves only while the scaled content is larger than half the device
                    // size in that direction.
                    if (MaxSwipeAreaWidth > 0)
                    {
                        // TotalX is measured from the start of this pan, so it is added to the
                        // offset saved when the previous pan completed.
                        Content.TranslationX = Clamp(xOffset + e.TotalX, -Math.Abs(MaxSwipeAreaWidth), Math.Abs(MaxSwipeAreaWidth));
                    }

                    if (MaxSwipeAreaHeight > 0)
                    {
                        Content.TranslationY = Clamp(yOffset + e.TotalY, -Math.Abs(MaxSwipeAreaHeight), Math.Abs(MaxSwipeAreaHeight));
                    }
                    break;

                case GestureStatus.Completed:
                    // Saving the clamped translation here lets the next pan resume from where this
                    // one stopped.
                    xOffset = Content.TranslationX;
                    yOffset = Content.TranslationY;
                    break;
            }
        }

        /// <summary>
        /// Returns minimum when value is below it and maximum when value is above it. The minimum
        /// check runs first.
        /// </summary>
        T Clamp<T>(T value, T minimum, T maximum) where T : IComparable
        {
            if (value.CompareTo(minimum) < 0)
                return minimum;
            else if (value.CompareTo(maximum) > 0)
                return maximum;
            else
                return value;
        }

        private void SetDefaultSize()
        {
            // Before Content is set, the last cached size is kept.
            if (Content != null)
            {
                contentWidth = Content.Width;
                contentHeight = Content.Height;
            }
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            SetDefaultSize();

            switch (e.Status)
            {
                case GestureStatus.Running:
                    isPinchCompleted = false;
                    // e.Scale is the change since the last update, so 1.1 at scale 2 gives 2.1.
                    // startScale is 1, so it does not change the result.
                    double current = Content.Scale + (e.Scale - 1) * startScale;
                    Content.Scale = Clamp(current, MIN_SCALE * (1 - OVERSHOOT), MAX_SCALE * (1 + OVERSHOOT));
                    break;

                case GestureStatus.Completed:
                    // Springs back from the overshoot band into the 1–5 range.
                    if (Content.Scale > MAX_SCALE)
                    {
                        Content.ScaleTo(MAX_SCALE, 250, Easing.SpringOut);
                    }
                    else if (Content.Scale < MIN_SCALE)
                    {
                        Content.ScaleTo(MIN_SCALE, 250, Easing.SpringOut);
                    }

                    // The callback runs once because it returns false. After one second it allows
                    // panning again.
                    Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                    {
                        isPinchCompleted = true;
                        return false;
                    });

                    break;
            }

            // Keeps currentScale in step with the scale the content settles at, so the pan guard sees it.
            currentScale = Clamp(Content.Scale, MIN_SCALE, MAX_SCALE);
        }
    }
}
