/*
 * Gives a RoundedEntry's native text field a rounded, bordered background. On first attachment it
 * builds a GradientDrawable from the element's CornerRadius, BorderWidth and BorderColor. Later
 * BorderColor changes re-stroke that same drawable, with all sizes converted from element units to
 * pixels through the stored Context.
 */
using Android.Content;
using Android.Graphics.Drawables;
using ZalleVia.CustomControls;
using ZalleVia.Droid.Renderers;
using System;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(RoundedEntry), typeof(RoundedEntryRenderer))]
namespace ZalleVia.Droid.Renderers
{
	public class RoundedEntryRenderer : EntryRenderer
	{
		readonly Context Context;

		RoundedEntry RoundedEntry
		{
			get;
			set;
		} = default;

		public RoundedEntryRenderer(Context context) : base(context)
		{
			Context = context;
		}

		public RoundedEntryRenderer(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(Xamarin.Essentials.Platform.AppContext)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
		{
			base.OnElementChanged(e);

			RoundedEntry = (RoundedEntry)Element;

			// The background is built only on first attachment, when no earlier element was bound.
			if (e.OldElement == null)
			{
				if (Control is { } editText)
				{
					var gradientDrawable = new GradientDrawable();

					// ToPixels multiplies by the display density, so a CornerRadius of 10 becomes
					// 30 px at density 3. The stroke width below is then truncated to whole
					// pixels.
					gradientDrawable.SetCornerRadius(Context.ToPixels(RoundedEntry.CornerRadius));
					gradientDrawable.SetStroke((int)Context.ToPixels(RoundedEntry.BorderWidth), RoundedEntry.BorderColor.ToAndroid());

					editText.Background = gradientDrawable;
				}
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (Element == null || Control == null)
				return;

			if (e.PropertyName == RoundedEntry.BorderColorProperty.PropertyName)
			{
				// Re-strokes the existing drawable only while it is still a GradientDrawable.
				// BorderWidth is read again because SetStroke takes width and color together.
				if (Control.Background is GradientDrawable background)
				{
					background.SetStroke((int)Context.ToPixels(RoundedEntry.BorderWidth), RoundedEntry.BorderColor.ToAndroid());
				}
			}
		}
	}
}
