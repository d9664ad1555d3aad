/*
 * Android renderer that gives every MaterialFrame the red_border_input drawable as its background
 * once an element is attached.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(ZalleVia.CustomControls.MaterialFrame), typeof(ZalleVia.Droid.Renderers.MaterialFrameRenderer))]
namespace ZalleVia.Droid.Renderers
{
    public class MaterialFrameRenderer : FrameRenderer
    {
        public MaterialFrameRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Frame> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // This is applied after base.OnElementChanged, so it is the last background set
                // during element setup.
                ViewGroup.SetBackgroundResource(Resource.Drawable.red_border_input);
            }
        }
    }
}
