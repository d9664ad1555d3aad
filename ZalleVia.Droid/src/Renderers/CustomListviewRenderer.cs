/*
 * Android renderer for Xamarin.Forms list views that turns off item selection and makes the native
 * list's selector and cache color hint transparent.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ZalleVia.Droid.Renderers
{
    public class CustomListviewRenderer : ListViewRenderer
    {
        public CustomListviewRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);
            if (Element != null)
                Element.SelectionMode = ListViewSelectionMode.None;
            // When Control is null, the native tweaks are skipped, but Element still gets its
            // selection mode set.
            if (Control != null)
            {
                Control.SetSelector(Android.Resource.Color.Transparent);
                Control.CacheColorHint = Android.Graphics.Color.Transparent;
            }
        }
    }
}
