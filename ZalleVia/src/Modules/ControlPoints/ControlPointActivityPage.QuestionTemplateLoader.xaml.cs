/*
 * Builds the visual tree for one question row of a data template in code: a padded vertical stack
 * holding a label that reads index, question and a required marker, followed by an indented answer
 * label. All text comes from bindings to Index, Question, IsRequired and Answer on the row's
 * binding context. Shared resources, the required converter and the error color, are looked up
 * first on the elements held in parentValues, then in the application's resources.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;

namespace ZalleVia.Modules.ControlPoints
{
    public partial class ControlPointActivityPage : ControlPointActivityPageBase
    {
        private sealed partial class QuestionTemplateLoader
        {
            /// <summary>
            /// Candidate elements whose resource dictionaries are searched in array order, with the
            /// first match winning; when null, only application resources are consulted.
            /// </summary>
            internal object[] parentValues;
            internal ControlPointActivityPage root;

            internal object LoadDataTemplate()
            {
                var container = new StackLayout
                {
                    Margin = new Thickness(10.0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0.0
                };

                var content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                var questionLabel = new MediumLabel
                {
                    FontSize = 14.0,
                    HorizontalOptions = LayoutOptions.Start,
                    TextColor = Color.FromRgb(35, 35, 35),
                    VerticalOptions = LayoutOptions.Start
                };

                var questionText = new FormattedString();

                // With Index 3 and Question "Name", the spans read "3. Name? " followed by
                // whatever the converter returns for IsRequired.
                var indexSpan = new Span();
                indexSpan.SetBinding(Span.TextProperty, "Index");
                questionText.Spans.Add(indexSpan);

                questionText.Spans.Add(new Span { Text = ". " });

                var questionSpan = new Span();
                questionSpan.SetBinding(Span.TextProperty, "Question");
                questionText.Spans.Add(questionSpan);

                questionText.Spans.Add(new Span { Text = "? " });

                var requiredSpan = new Span();
                // If the converter key is found nowhere, the cast yields null and the bool is
                // bound without conversion.
                requiredSpan.SetBinding(Span.TextProperty, new Binding("IsRequired", converter: (IValueConverter)ResolveResource("BoolToRequiredConverter")));
                // This is an unboxing cast, so a missing ErrorColor resource, which comes back as
                // null, throws here.
                requiredSpan.TextColor = (Color)ResolveResource("ErrorColor");
                questionText.Spans.Add(requiredSpan);

                questionLabel.FormattedText = questionText;
                content.Children.Add(questionLabel);

                var answerLabel = new MediumLabel
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 12.0,
                    HorizontalOptions = LayoutOptions.Start
                };
                answerLabel.SetBinding(Label.TextProperty, "Question");
                answerLabel.TextColor = Color.FromRgb(35, 35, 35);
                answerLabel.VerticalOptions = LayoutOptions.Start;

                var answerText = new FormattedString();
                // Three leading spaces indent the answer under the question text.
                answerText.Spans.Add(new Span { Text = "   " });

                var answerSpan = new Span();
                answerSpan.SetBinding(Span.TextProperty, "Answer");
                answerText.Spans.Add(answerSpan);

                answerLabel.FormattedText = answerText;
                content.Children.Add(answerLabel);

                container.Children.Add(content);
                return container;
            }

            /// <summary>
            /// Returns the first resource whose key matches, so a parent's resource shadows an
            /// application-wide one with the same key.
            /// </summary>
            private object ResolveResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var value in parentValues)
                    {
                        if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                        {
                            return resource;
                        }
                    }
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                {
                    return appResource;
                }

                // Null when the key exists nowhere; the callers cast this result directly.
                return null;
            }
        }
    }
}
