/*
 * Builds, in code, the view for one point-scored audit question: a vertical stack of the question
 * number, the question text, a whole-number score entry and a photo gallery. Most controls bind by
 * property name to the binding context they inherit, while the score entry looks up the nearest
 * ancestor whose binding context is an AuditQuestionDto and binds to MaxValue and
 * InternalRatedValue there. Each call returns a new container.
 */
using Xamarin.Forms;
using ZalleVia.Globalization;
using ZalleVia.CustomControls;
using ZalleVia.Modules.Audit.Models;

namespace ZalleVia.Modules.Audit {
    public partial class AuditFillingPage {
        private View LoadQuestionPointTemplate() {
            var container = new StackLayout {
                BackgroundColor = Color.White,
                Spacing = 0d,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var numberLabel = new MediumLabel {
                Margin = new Thickness(20d, 20d, 20d, 0d)
            };
            object velledorColor;
            // The colour is looked up in the page's resources first and only then in the
            // application's resources, so a page-level entry takes precedence.
            if (!Resources.TryGetValue("VelledorColor", out velledorColor))
                Application.Current.Resources.TryGetValue("VelledorColor", out velledorColor);
            numberLabel.TextColor = (Color)velledorColor;

            // Two spans make up the label: the bound question number, then a fixed localized
            // suffix, so a QuestionNumber of 3 is shown as 3 followed by that suffix text.
            var formattedText = new FormattedString();
            var numberSpan = new Span();
            numberSpan.SetBinding(Span.TextProperty, new Binding(nameof(AuditQuestionDto.QuestionNumber)));
            formattedText.Spans.Add(numberSpan);
            formattedText.Spans.Add(new Span { Text = AppResources.AuditFillingPage_Soru });
            numberLabel.FormattedText = formattedText;
            container.Children.Add(numberLabel);

            var questionLabel = new LargeLabel {
                Margin = new Thickness(20d, 3d, 20d, 0d),
                LineBreakMode = LineBreakMode.WordWrap
            };
            questionLabel.SetBinding(Label.TextProperty, new Binding(nameof(AuditQuestionDto.Question)));
            container.Children.Add(questionLabel);

            var scoreEntry = new IconableNumericEntry();
            // The title is MaxValue passed through the localized format string, so a maximum of 10
            // is shown inside that resource's wording.
            scoreEntry.SetBinding(IconableNumericEntry.TitleProperty, new Binding("MaxValue",
                stringFormat: AppResources.AuditFilling_Puan,
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(AuditQuestionDto))));
            scoreEntry.SetValue(View.MarginProperty, new Thickness(20d));
            scoreEntry.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
            scoreEntry.SetValue(IconableNumericEntry.EnableGroupSeparatorProperty, false);
            scoreEntry.SetValue(IconableNumericEntry.HasTitleProperty, true);
            scoreEntry.SetValue(VisualElement.HeightRequestProperty, 100d);
            scoreEntry.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            // Zero decimal digits limits the score to whole points, and the maximum is bound below
            // to the same MaxValue shown in the title.
            scoreEntry.SetValue(IconableNumericEntry.MaximumNumberDecimalDigitProperty, 0);
            scoreEntry.SetBinding(IconableNumericEntry.MaximumValueProperty, new Binding("MaxValue",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(AuditQuestionDto))));
            scoreEntry.SetValue(IconableNumericEntry.ShowAddonProperty, false);
            // The entry edits the InternalRatedValue object rather than a plain number.
            scoreEntry.SetBinding(IconableNumericEntry.ValidatableObjectProperty, new Binding("InternalRatedValue",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(AuditQuestionDto))));
            scoreEntry.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            container.Children.Add(scoreEntry);

            var gallery = new ImageGallery();
            gallery.SetValue(View.MarginProperty, new Thickness(20d, 0d, 20d, 20d));
            gallery.SetValue(ImageGallery.BodyTextProperty, AppResources.ImageGallery_FotografCek);
            gallery.SetBinding(ImageGallery.ByteItemsSourceProperty, new Binding(nameof(AuditQuestionDto.Images)));
            // Photos can be taken but not removed, and the gallery appears only while HasPhoto is
            // true.
            gallery.SetValue(ImageGallery.HasRemoveAccessProperty, false);
            gallery.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            gallery.SetValue(ImageGallery.IsEditableProperty, true);
            gallery.SetValue(ImageGallery.IsOnlyTakePhotoProperty, true);
            gallery.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPhoto"));
            gallery.SetBinding(ImageGallery.ItemsSourceProperty, new Binding("ImageUrls"));
            gallery.SetValue(ImageGallery.ShowLabelProperty, true);
            container.Children.Add(gallery);

            return container;
        }
    }
}
