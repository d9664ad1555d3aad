/*
 * Builds the data template for one question card: a bold title with a red asterisk shown for
 * required questions, then a drop-down of that question's answers, all inside a shadowed frame.
 * The title and asterisk bind directly to the item's binding context. The picker instead looks up
 * the nearest ancestor whose binding context is a QuestionInfoDto and reads its Answers and
 * SelectedAnswer.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.Tours.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    public partial class ControlPointUnreadPage : ControlPointUnreadPageBase
    {
        private DataTemplate CreateQuestionItemTemplate()
        {
            // The factory runs once per rendered item, so each question gets its own controls and
            // bindings rather than sharing one instance.
            return new DataTemplate(() =>
            {
                var titleLabel = new MediumLabel
                {
                    TextColor = Color.FromHex("#232323"),
                    VerticalOptions = LayoutOptions.Center
                };
                titleLabel.SetBinding(Label.TextProperty, nameof(QuestionInfoDto.Title));

                var requiredLabel = new MediumLabel
                {
                    Text = "*",
                    TextColor = Color.FromHex("#E42929"),
                    VerticalOptions = LayoutOptions.Center
                };
                // The asterisk is always created but is hidden unless IsRequired is true, so
                // non-required questions show only the title.
                requiredLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(QuestionInfoDto.IsRequired));

                var headerLayout = new StackLayout
                {
                    Padding = new Thickness(0),
                    Orientation = StackOrientation.Horizontal
                };
                headerLayout.Children.Add(titleLabel);
                headerLayout.Children.Add(requiredLabel);

                var answerPicker = new IconablePickerView
                {
                    BorderColor = (Color)Application.Current.Resources["BorderColor"]
                };
                // Each answer in the list is shown by its Title property.
                answerPicker.SetValue(IconablePickerView.DisplayBindingPathProperty, "Title");
                // The binding source is the nearest ancestor with a QuestionInfoDto context, not
                // the picker's own binding context.
                answerPicker.SetBinding(IconablePickerView.ItemSourceProperty,
                    new Binding("Answers",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(QuestionInfoDto))));
                answerPicker.SetBinding(IconablePickerView.SelectedItemProperty,
                    new Binding("SelectedAnswer",
                        source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(QuestionInfoDto))));
                answerPicker.SetValue(IconablePickerView.ShowDropDownIconProperty, true);
                answerPicker.SetValue(IconablePickerView.ShowLabelTextProperty, false);
                // The localized prompt is shown as the picker title.
                answerPicker.SetValue(IconablePickerView.TitleTextProperty, AppResources.ToursFilterPage_Seciniz);

                var contentLayout = new StackLayout
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(15),
                    Spacing = 15
                };
                contentLayout.Children.Add(headerLayout);
                contentLayout.Children.Add(answerPicker);

                var frame = new MaterialFrame
                {
                    Margin = new Thickness(5, 10),
                    CornerRadius = 3f,
                    HasShadow = true,
                    Content = contentLayout
                };

                return frame;
            });
        }
    }
}
