/*
 * A facility row built entirely in code. The image, title, icon and description bind to the cell's
 * own bindable properties with source: this, so the list's row template must set Title,
 * Description, DescriptionIcon and ImageSource on the cell. The status label instead reads
 * StatusText and StatusColor from the inherited BindingContext.
 */
using Xamarin.Forms;
using ZalleVia.CustomControls;

namespace ZalleVia.Modules.Facilities
{
    /// <summary>
    /// A facility row: image, title, a description with its icon and the status text of the bound
    /// FacilityDto.
    /// </summary>
    public class FacilityItemCell : ContentView
    {
        /// <summary>
        /// String properties default to an empty string, so an unset cell shows blank labels
        /// instead of failing.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(FacilityItemCell), string.Empty);

        public static readonly BindableProperty DescriptionProperty =
            BindableProperty.Create(nameof(Description), typeof(string), typeof(FacilityItemCell), string.Empty);

        public static readonly BindableProperty DescriptionIconProperty =
            BindableProperty.Create(nameof(DescriptionIcon), typeof(string), typeof(FacilityItemCell), string.Empty);

        /// <summary>
        /// Null by default, which leaves the thumbnail empty until a source is set.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(FacilityItemCell), null);

        /// <summary>
        /// Defaults to the enum's zero value.
        /// </summary>
        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create(nameof(Status), typeof(FacilityStatusType), typeof(FacilityItemCell), default(FacilityStatusType));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public string DescriptionIcon
        {
            get => (string)GetValue(DescriptionIconProperty);
            set => SetValue(DescriptionIconProperty, value);
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public FacilityStatusType Status
        {
            get => (FacilityStatusType)GetValue(StatusProperty);
            set => SetValue(StatusProperty, value);
        }

        public FacilityItemCell()
        {
            // A fixed 60 by 60 thumbnail; AspectFill crops the picture to fill the square.
            var image = new Image { HeightRequest = 60, WidthRequest = 60, Aspect = Aspect.AspectFill };
            // source: this binds to the cell's own property rather than the BindingContext, so the
            // value comes from whatever the row template assigns to ImageSource.
            image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSource), source: this));

            var title = new Label { FontAttributes = FontAttributes.Bold };
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            var icon = new SvgView { SvgHeight = 15, SvgWidth = 15, VerticalOptions = LayoutOptions.Center };
            // TargetNullValue hands the SvgView an empty string instead of null when
            // DescriptionIcon is set to null.
            icon.SetBinding(SvgView.ImageProperty, new Binding(nameof(DescriptionIcon), source: this) { TargetNullValue = string.Empty });
            var description = new Label();
            description.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));

            var status = new Label();
            // These two bindings name no source, so they resolve against the BindingContext the
            // cell inherits from its row. That object must expose StatusText and StatusColor, as
            // FacilityDto does.
            status.SetBinding(Label.TextProperty, nameof(FacilityDto.StatusText));
            status.SetBinding(Label.TextColorProperty, nameof(FacilityDto.StatusColor));

            // Layout: the thumbnail on the left, then a vertical column holding the title, an
            // icon-and-description row, and the status line.
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 10),
                Children =
                {
                    image,
                    new StackLayout
                    {
                        Children =
                        {
                            title,
                            new StackLayout { Orientation = StackOrientation.Horizontal, Children = { icon, description } },
                            status
                        }
                    }
                }
            };
        }
    }
}
