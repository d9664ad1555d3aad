/*
 * Builds a header view in code: a light grey padded container holding a bordered rounded box,
 * whose horizontal row shows a localized label on the left and a rotated arrow on the right. The
 * arrow's style is looked up by key, first in the page's resources and then in the application's.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Xamarin.Forms;

namespace ZalleVia.Modules.Bank
{
	public partial class BankCategories
	{
		/// <summary>
		/// The constructor only loads the XAML-defined content and does not build this header.
		/// </summary>
		public BankCategories()
		{
			InitializeComponent();
		}

		private View CreateHideHeaderTemplate()
		{
			var container = new StackLayout
			{
				Padding = new Thickness(10),
				BackgroundColor = Color.FromRgb(245, 245, 245)
			};

			var box = new RoundedRectangle();
			box.SetValue(RoundedRectangle.BorderColorProperty, Color.FromRgb(216, 216, 216));
			box.SetValue(RoundedRectangle.BorderRadiusProperty, new Thickness(5));
			// The fill colour equals the container background, so only the border sets the box
			// apart.
			box.SetValue(RoundedRectangle.FillColorProperty, Color.FromRgb(245, 245, 245));
			box.FillRectangle = true;
			box.IsClickable = false;
			box.SetValue(RoundedRectangle.RectangleTypeProperty, RectangleTypes.Custom);

			var row = new StackLayout
			{
				Padding = new Thickness(10, 0),
				Orientation = StackOrientation.Horizontal
			};

			var hideLabel = new MediumLabel();
			hideLabel.SetValue(Label.TextProperty, AppResources.BankCategories_Gizle);
			hideLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
			row.Children.Add(hideLabel);

			var arrow = new SvgView();
			// EndAndExpand lets the arrow take the row's leftover width and sit at its far end,
			// away from the label.
			arrow.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
			arrow.SetValue(SvgView.ImageProperty, "DownArrow.svg");
			arrow.SetValue(VisualElement.RotationProperty, 180d);
			arrow.Style = FindStyle("svgStyle");
			arrow.SetValue(SvgView.SvgHeightProperty, 10);
			arrow.SetValue(SvgView.SvgWidthProperty, 10);
			arrow.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
			row.Children.Add(arrow);

			box.InnerContent = row;
			container.Children.Add(box);
			return container;
		}

		/// <summary>
		/// Returns null when neither dictionary holds the key or the found value is not a Style.
		/// </summary>
		private Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value as Style;
			}

			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value as Style;
			}

			return null;
		}
	}
}
