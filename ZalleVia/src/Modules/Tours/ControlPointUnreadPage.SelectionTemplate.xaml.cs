using ZalleVia.CustomControls;
using ZalleVia.Modules.Tours.Models;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    public partial class ControlPointUnreadPage : ControlPointUnreadPageBase
    {
        /// <summary>
        /// Builds the card for one question. The template's binding context is the question item,
        /// so relative paths resolve against it.
        /// </summary>
        private DataTemplate CreateQuestionTemplate()
        {
            // The factory runs once per displayed item, so each card gets its own controls.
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
                // The star appears only when IsRequired is true.
                requiredLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(QuestionInfoDto.IsRequired));

                var headerLayout = new StackLayout
                {
                    Padding = new Thickness(0),
                    Orientation = StackOrientation.Horizontal
                };
                headerLayout.Children.Add(titleLabel);
                headerLayout.Children.Add(requiredLabel);

                var selectionControl = new CustomSelectionControl
                {
                    HeightRequest = 35
                };
                selectionControl.SetBinding(CustomSelectionControl.CommandParameterProperty, ".");
                // The commands live on the page's view model, not on the item, so the binding
                // reaches them through this page's BindingContext. Either button passes the
                // question item itself as the command parameter.
                selectionControl.SetBinding(CustomSelectionControl.LeftButtonCommandProperty,
                    new Binding("BindingContext.YesSelectionCommand", source: this));
                // The left button always shows the first answer and runs the yes command, and the
                // right shows the second and runs no. Any answers beyond two are not shown.
                selectionControl.SetBinding(CustomSelectionControl.LeftButtonTextProperty, "Answers[0].Title");
                selectionControl.SetBinding(CustomSelectionControl.RightButtonCommandProperty,
                    new Binding("BindingContext.NoSelectionCommand", source: this));
                selectionControl.SetBinding(CustomSelectionControl.RightButtonTextProperty, "Answers[1].Title");

                var contentLayout = new StackLayout
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(15),
                    Spacing = 15
                };
                contentLayout.Children.Add(headerLayout);
                contentLayout.Children.Add(selectionControl);

                return new MaterialFrame
                {
                    Margin = new Thickness(5, 10),
                    CornerRadius = 3,
                    HasShadow = true,
                    Content = contentLayout
                };
            });
        }
    }
}
