/*
 * Renders a TransparentEntry without background, margin or padding and maps its horizontal text
 * alignment to Android gravity while keeping the text vertically centred. Gravity is set on first
 * attachment and changed later only when the alignment becomes End.
 */
using Android.Views;
using ZalleVia.CustomControls;
using ZalleVia.Droid.Renderers;
using System;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(TransparentEntry), typeof(TransparentEntryRenderer))]
namespace ZalleVia.Droid.Renderers
{
	public class TransparentEntryRenderer : EntryRenderer
	{
		public TransparentEntryRenderer(Android.Content.Context context) : base(context)
		{
		}

		public TransparentEntryRenderer(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(Xamarin.Essentials.Platform.AppContext)
		{
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Entry> e)
		{
			base.OnElementChanged(e);

			// Setup runs only on first attachment; binding a later element keeps the styling
			// already on the control.
			if (e.OldElement == null)
			{
				if (Control != null && Element != null)
				{
					Control.Background = null;

					var layoutParameters = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
					layoutParameters.SetMargins(0, 0, 0, 0);

					LayoutParameters = layoutParameters;
					Control.LayoutParameters = layoutParameters;

					Control.SetPadding(0, 0, 0, 0);
					SetPadding(0, 0, 0, 0);

					Control.Gravity = GravityFlags.CenterVertical;

					// End and Center alignments get explicit horizontal gravity; other alignments keep the
					// vertical centring set above.
					if (Element.HorizontalTextAlignment == Xamarin.Forms.TextAlignment.End)
					{
						Control.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
					}
					else if (Element.HorizontalTextAlignment == Xamarin.Forms.TextAlignment.Center)
					{
						Control.Gravity = GravityFlags.CenterHorizontal | GravityFlags.CenterVertical;
					}
				}
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			// Only a runtime change to End is applied here. Changing to Start or Center leaves the
			// gravity as it was.
			if(e.PropertyName == Xamarin.Forms.Entry.HorizontalTextAlignmentProperty.PropertyName && Element?.HorizontalTextAlignment == Xamarin.Forms.TextAlignment.End)
            {
				// The combined flags keep vertical centring, matching the first setup.
				Control.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
			}
		}
	}
}
