/*
 * Builds, in code, the view for one choice-type audit question: a vertical stack holding a number
 * header, the question text, a separator, a group of options, an optional comment box and an
 * optional photo gallery. Every binding names a property of AuditQuestionDto and sets no source,
 * so it resolves against whatever BindingContext the returned view inherits. Colors and the font
 * come through FindResource, which checks the page's own resources before the application's.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.Audit.Models;
using Xamarin.Forms;

namespace ZalleVia.Modules.Audit
{
    public partial class AuditFillingPage
    {
        /// <summary>
        /// Looks a key up in the page dictionary first, so a page-level entry overrides an
        /// application-level entry with the same key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Callers cast the result directly to Color or string, so an entry of another type
            // here raises an invalid cast when the template is built.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Returns a fresh tree on each call and keeps no reference to it, so controls built by
        /// separate calls are never shared.
        /// </summary>
        private View LoadQuestionChoiceTemplate()
        {
            var root = new StackLayout
            {
                BackgroundColor = Color.White,
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var questionNumberLabel = new MediumLabel
            {
                Margin = new Thickness(20, 20, 20, 0),
                FontSize = 16,
                TextColor = (Color)FindResource("VelledorColor")
            };
            // The header mixes a bound span and a fixed span, so a QuestionNumber of 3 shows as
            // "3" followed at once by the localized AuditFillingPage_Soru text, with no space
            // added by this code.
            var numberSpan = new Span();
            numberSpan.SetBinding(Span.TextProperty, nameof(AuditQuestionDto.QuestionNumber));
            var formattedText = new FormattedString();
            formattedText.Spans.Add(numberSpan);
            formattedText.Spans.Add(new Span { Text = AppResources.AuditFillingPage_Soru });
            questionNumberLabel.FormattedText = formattedText;
            root.Children.Add(questionNumberLabel);

            var questionLabel = new LargeLabel
            {
                Margin = new Thickness(20, 3, 20, 0),
                FontSize = 16,
                LineBreakMode = LineBreakMode.WordWrap
            };
            questionLabel.SetBinding(Label.TextProperty, nameof(AuditQuestionDto.Question));
            root.Children.Add(questionLabel);

            var separator = new BoxView
            {
                Margin = new Thickness(0, 20, 0, 0),
                BackgroundColor = (Color)FindResource("SeperatorColor"),
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            root.Children.Add(separator);

            // Both the option list and whether one or many may be picked come from the bound
            // question, so the same template serves both selection modes.
            var optionsGroup = new CheckboxRadioGroup();
            optionsGroup.SetBinding(CheckboxRadioGroup.ItemsSourceProperty, nameof(AuditQuestionDto.AuditFormOptions));
            optionsGroup.SetBinding(CheckboxRadioGroup.SelectionModeProperty, nameof(AuditQuestionDto.SelectionMode));
            optionsGroup.SetValue(CheckboxRadioGroup.ShowSeperatorProperty, true);
            root.Children.Add(optionsGroup);

            var commentLayout = new StackLayout
            {
                Margin = new Thickness(20),
                Spacing = 3
            };
            // The whole comment block, label included, hides when HasComment is false. Any bound
            // Comment text stays on the context.
            commentLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(AuditQuestionDto.HasComment));
            commentLayout.Children.Add(new MediumLabel { Text = AppResources.PrintManager_Aciklama });

            var commentFrame = new Frame
            {
                Padding = new Thickness(10),
                BorderColor = (Color)FindResource("BorderColor"),
                CornerRadius = 6,
                HasShadow = false,
                IsClippedToBounds = true
            };
            var commentEditor = new TransparentEditor
            {
                BackgroundColor = Color.Transparent,
                FontFamily = (string)FindResource("NormalFont"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Editor)),
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                MaxLength = 500,
                VerticalOptions = LayoutOptions.Center
            };
            // Two-way editing depends on the default binding mode of Editor.Text. MaxLength caps
            // typed input at 500 characters.
            commentEditor.SetBinding(Editor.TextProperty, nameof(AuditQuestionDto.Comment));
            commentFrame.Content = commentEditor;
            commentLayout.Children.Add(commentFrame);
            root.Children.Add(commentLayout);

            // The gallery is set to take new photos only and not to remove them. Byte data and
            // URLs are bound separately, from Images and ImageUrls.
            var imageGallery = new ImageGallery
            {
                Margin = new Thickness(20, 10, 20, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            imageGallery.SetValue(ImageGallery.BodyTextProperty, AppResources.ImageGallery_FotografCek);
            imageGallery.SetBinding(ImageGallery.ByteItemsSourceProperty, nameof(AuditQuestionDto.Images));
            imageGallery.SetValue(ImageGallery.HasRemoveAccessProperty, false);
            imageGallery.SetValue(ImageGallery.IsEditableProperty, true);
            imageGallery.SetValue(ImageGallery.IsOnlyTakePhotoProperty, true);
            // Like the comment block, the gallery shows only when the bound question's HasPhoto is
            // true.
            imageGallery.SetBinding(VisualElement.IsVisibleProperty, nameof(AuditQuestionDto.HasPhoto));
            imageGallery.SetBinding(ImageGallery.ItemsSourceProperty, nameof(AuditQuestionDto.ImageUrls));
            imageGallery.SetValue(ImageGallery.ShowLabelProperty, true);
            root.Children.Add(imageGallery);

            return root;
        }
    }
}
