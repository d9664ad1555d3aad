/*
 * Wraps content in a white, shadowed frame with corner radius 3 and no padding. The frame's outer
 * margin is chosen by device idiom and platform. Content set through InnerContent goes straight
 * into the frame.
 */
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace ZalleVia.CustomControls
{
    public class MaterialFrame : Frame
    {
        public MaterialFrame()
        {
            HasShadow = true;
            CornerRadius = 3;
            Padding = 0;
            BackgroundColor = Color.White;

            // On Android the border is white, matching the background. On other platforms it is
            // transparent.
            BorderColor = Device.RuntimePlatform == Device.Android
                ? Color.White
                : Color.Transparent;
        }
    }

    public class CardView : ContentView
    {
        private readonly MaterialFrame _root;

        private View _innerContent;

        public View InnerContent
        {
            get { return _innerContent; }
            set
            {
                _innerContent = value;
                _root.Content = _innerContent;
            }
        }

        public CardView()
        {
            _root = new MaterialFrame();

            // Tablets get 20 horizontal and 10 vertical. Other idioms get 10 by 8 on iOS and 10 by
            // 5 elsewhere.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                _root.Margin = new Thickness(20, 10);
            }
            else
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    _root.Margin = new Thickness(10, 8);
                }
                else
                {
                    _root.Margin = new Thickness(10, 5);
                }
            }

            Content = _root;
        }
    }
}
