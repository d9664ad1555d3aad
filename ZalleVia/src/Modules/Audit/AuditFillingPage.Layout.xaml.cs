/*
 * Builds the audit-filling page in code: a scrollable header showing the current audit's name,
 * date, description and progress, a carousel of its questions, and a footer with previous and next
 * buttons. Every page-level binding uses the page as its source with a "BindingContext." path, so
 * the values follow whatever view model is set as the binding context. Swiping is turned off and
 * the carousel position is two-way bound to SelectedTabIndex. This means pages change through the
 * view model's previous and next commands, and the carousel writes its position back.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.Audit.Models;
using CarouselView.FormsPlugin.Abstractions;
using Xamarin.Forms;

namespace ZalleVia.Modules.Audit
{
    public partial class AuditFillingPage
    {
        private AuditFillingPageBase AuditFillingPageRoot;

        /// <summary>
        /// The three question templates are stored under resource keys and also passed to the
        /// selector that the carousel uses as its ItemTemplate, so both share the same template
        /// instances.
        /// </summary>
        private void InitializeComponent()
        {
            AuditFillingPageRoot = this;
            if (StyleId == null)
            {
                StyleId = "AuditFillingPageRoot";
            }

            var resources = new ResourceDictionary();
            var questionChoiceTemplate = new DataTemplate(LoadQuestionChoiceTemplate);
            resources.Add("QuestionChoiceTemplate", questionChoiceTemplate);
            var questionCommentTemplate = new DataTemplate(LoadQuestionCommentTemplate);
            resources.Add("QuestionCommentTemplate", questionCommentTemplate);
            var questionPointTemplate = new DataTemplate(LoadQuestionPointTemplate);
            resources.Add("QuestionPointTemplate", questionPointTemplate);
            var questionTemplateSelector = new QuestionTemplateSelector
            {
                ChoiceTemplate = questionChoiceTemplate,
                CommentTemplate = questionCommentTemplate,
                PointTemplate = questionPointTemplate
            };
            resources.Add("QuestionTemplateSelector", questionTemplateSelector);

            Title = AppResources.CreateAuditRecordPageViewModel_DenetimKaydi;
            BackgroundColor = Color.FromRgb(245, 245, 245);
            Resources = resources;

            var rootGrid = new Grid { RowSpacing = 0d };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var contentStack = new StackLayout { Spacing = 0d };

            var headerStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Spacing = 5d
            };

            var nameLabel = new LargeLabel
            {
                Margin = new Thickness(20d, 20d, 20d, 0d),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.CurrentAudit.Name", source: this));
            headerStack.Children.Add(nameLabel);

            var dateLabel = new MediumLabel
            {
                Margin = new Thickness(20d, 0d),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            dateLabel.SetBinding(Label.TextProperty, new Binding(
                "BindingContext.CurrentAudit.Date",
                converter: (IValueConverter)Application.Current.Resources["dateConverter"],
                converterParameter: "numberdate",
                source: this));
            headerStack.Children.Add(dateLabel);

            var descriptionLabel = new MediumLabel
            {
                Margin = new Thickness(20d, 0d),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start
            };
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.CurrentAudit.Description", source: this));
            headerStack.Children.Add(descriptionLabel);

            var progressBar = new CustomProgressBar
            {
                Margin = new Thickness(0d, 6d, 0d, 0d),
                HeightRequest = 4d,
                VerticalOptions = LayoutOptions.End
            };
            progressBar.SetValue(CustomProgressBar.FillColorProperty, Color.FromRgba(0, 165, 223, 51));
            progressBar.SetBinding(CustomProgressBar.ProgressProperty, new Binding("BindingContext.CurrentProgressValue", source: this));
            progressBar.SetValue(CustomProgressBar.ProgressColorProperty, Color.FromRgb(0, 165, 223));
            headerStack.Children.Add(progressBar);

            contentStack.Children.Add(headerStack);

            var questionCarousel = new CarouselViewControl
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = questionTemplateSelector,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            questionCarousel.SetValue(CarouselViewControl.IsSwipeEnabledProperty, false);
            questionCarousel.SetBinding(CarouselViewControl.ItemsSourceProperty, new Binding("BindingContext.CurrentAudit.AuditFormQuestions", source: this));
            questionCarousel.SetBinding(CarouselViewControl.PositionProperty, new Binding("BindingContext.SelectedTabIndex", BindingMode.TwoWay, source: this));
            questionCarousel.SetValue(CarouselViewControl.ShowArrowsProperty, false);
            questionCarousel.SetValue(CarouselViewControl.ShowIndicatorsProperty, false);
            contentStack.Children.Add(questionCarousel);

            var scrollView = new ScrollView { Content = contentStack };
            rootGrid.Children.Add(scrollView);

            var footerStack = new StackLayout
            {
                BackgroundColor = Color.FromRgba(255, 255, 255, 217)
            };
            Grid.SetRow(footerStack, 1);

            var separator = new BoxView
            {
                Style = (Style)Application.Current.Resources["boxStyle"]
            };
            footerStack.Children.Add(separator);

            var buttonGrid = new Grid { Padding = new Thickness(10d) };

            var previousButton = new IconableRoundedButton
            {
                BorderColor = (Color)Application.Current.Resources["VelledorColor"],
                TextColor = (Color)Application.Current.Resources["VelledorColor"],
                VerticalOptions = LayoutOptions.Center
            };
            previousButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, new Binding("BindingContext.PreviousCommand", source: this));
            previousButton.SetValue(IconableRoundedButton.FillColorProperty, Color.White);
            previousButton.SetValue(IconableRoundedButton.TextProperty, AppResources.NavigationTemplate_Onceki);
            buttonGrid.Children.Add(previousButton);

            var nextButton = new IconableRoundedButton
            {
                FillColor = (Color)Application.Current.Resources["VelledorColor"],
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(nextButton, 1);
            nextButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, new Binding("BindingContext.NextCommand", source: this));
            nextButton.SetBinding(IconableRoundedButton.TextProperty, new Binding("BindingContext.NextButtonText", source: this));
            nextButton.SetValue(IconableRoundedButton.TextColorProperty, Color.White);
            buttonGrid.Children.Add(nextButton);

            footerStack.Children.Add(buttonGrid);
            rootGrid.Children.Add(footerStack);

            Content = rootGrid;
        }

        /// <summary>
        /// The comment question cell: number, question text, a free-text editor bound to Comment
        /// and the photo gallery.
        /// </summary>
        private View LoadQuestionCommentTemplate()
        {
            var container = new StackLayout { BackgroundColor = Color.White, Spacing = 0d, VerticalOptions = LayoutOptions.FillAndExpand };

            // The first span is bound to the question number and the second is fixed localized
            // text, so the label shows the number followed by that text.
            var numberSpan = new Span();
            numberSpan.SetBinding(Span.TextProperty, nameof(AuditQuestionDto.QuestionNumber));
            var formattedText = new FormattedString();
            formattedText.Spans.Add(numberSpan);
            formattedText.Spans.Add(new Span { Text = AppResources.AuditFillingPage_Soru });
            container.Children.Add(new MediumLabel
            {
                Margin = new Thickness(20d, 20d, 20d, 0d),
                TextColor = (Color)Application.Current.Resources["VelledorColor"],
                FormattedText = formattedText
            });

            var questionLabel = new LargeLabel { Margin = new Thickness(20d, 3d, 20d, 0d), LineBreakMode = LineBreakMode.WordWrap };
            questionLabel.SetBinding(Label.TextProperty, nameof(AuditQuestionDto.Question));
            container.Children.Add(questionLabel);

            var commentEditor = new TransparentEditor
            {
                BackgroundColor = Color.Transparent,
                FontFamily = (string)Application.Current.Resources["NormalFont"],
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Editor)),
                VerticalOptions = LayoutOptions.Center,
                MaxLength = 500,
                HeightRequest = 100d,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Editor.Text binds two-way by default, so typed text, capped at 500 characters, flows
            // back into Comment.
            commentEditor.SetBinding(Editor.TextProperty, nameof(AuditQuestionDto.Comment));
            container.Children.Add(new Frame
            {
                Margin = new Thickness(20d),
                Padding = new Thickness(10d),
                BorderColor = (Color)Application.Current.Resources["BorderColor"],
                CornerRadius = 6f,
                HasShadow = false,
                IsClippedToBounds = true,
                Content = commentEditor
            });

            var gallery = new ImageGallery { Margin = new Thickness(20d, 0d, 20d, 20d), HorizontalOptions = LayoutOptions.FillAndExpand };
            gallery.SetValue(ImageGallery.BodyTextProperty, AppResources.ImageGallery_FotografCek);
            gallery.SetBinding(ImageGallery.ByteItemsSourceProperty, nameof(AuditQuestionDto.Images));
            gallery.SetValue(ImageGallery.HasRemoveAccessProperty, false);
            gallery.SetValue(ImageGallery.IsEditableProperty, true);
            gallery.SetValue(ImageGallery.IsOnlyTakePhotoProperty, true);
            // The gallery is shown only while HasPhoto is true; it only takes new photos, and
            // removing is turned off.
            gallery.SetBinding(VisualElement.IsVisibleProperty, nameof(AuditQuestionDto.HasPhoto));
            gallery.SetBinding(ImageGallery.ItemsSourceProperty, nameof(AuditQuestionDto.ImageUrls));
            gallery.SetValue(ImageGallery.ShowLabelProperty, true);
            container.Children.Add(gallery);

            return container;
        }
    }
}
