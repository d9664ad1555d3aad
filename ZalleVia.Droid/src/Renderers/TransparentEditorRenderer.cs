/*
 * Strips a TransparentEditor's native background, margins and padding on first attachment so only
 * its text shows, and makes the field at least five lines tall.
 */
using ZalleVia.CustomControls;
using ZalleVia.Droid.Renderers;
using System;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(TransparentEditor), typeof(TransparentEditorRenderer))]
namespace ZalleVia.Droid.Renderers
{
    public class TransparentEditorRenderer : EditorRenderer
    {
		public TransparentEditorRenderer(Android.Content.Context context) : base(context)
		{
		}

		public TransparentEditorRenderer(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(Xamarin.Essentials.Platform.AppContext)
		{
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Editor> e)
		{
			base.OnElementChanged(e);

			if (e.OldElement == null)
			{
				if (e.NewElement != null && Control != null)
				{
					Control.Background = null;

					var layoutParameters = new Android.Views.ViewGroup.MarginLayoutParams(Control.LayoutParameters);
					layoutParameters.SetMargins(0, 0, 0, 0);

					// Zero margins go on both the renderer view and the native control, and
					// padding is zeroed on both below, so neither layer adds spacing.
					LayoutParameters = layoutParameters;
					Control.LayoutParameters = layoutParameters;

					Control.SetPadding(0, 0, 0, 0);
					SetPadding(0, 0, 0, 0);

					Control.SetMinLines(5);

				}
			}
		}
	}
}
