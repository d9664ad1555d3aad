/*
 * Builds the template for note rows on the ticket page: a card with the note's date and text,
 * whose tap sends that note to the page's add-note popup command.
 */
namespace ZalleVia.Modules.Ticket
{
    using Xamarin.Forms;
    using ZalleVia.CustomControls;

    public partial class TicketDetail : TicketDetailBase
    {
        private DataTemplate CreateNoteItemTemplate()
        {
            // The factory runs once for each created row, so the resource lookups below repeat for
            // every note.
            return new DataTemplate(() =>
            {
                var noteLayout = new StackLayout
                {
                    Padding = new Thickness(20, 15)
                };

                var noteTap = new TapGestureRecognizer();
                // The source is the page because the row's binding context is the note, not the
                // page's view model.
                noteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddNotePopupCommand", source: this));
                // "." passes the whole note item as the command parameter.
                noteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                noteLayout.GestureRecognizers.Add(noteTap);

                var dateLabel = new SmallLabel();
                dateLabel.SetBinding(Label.TextProperty, new Binding("Date", converter: (IValueConverter)FindPageResource("dateConverter")));
                dateLabel.TextColor = (Color)FindPageResource("SubHeaderLabelTextColor");
                dateLabel.VerticalOptions = LayoutOptions.Start;
                noteLayout.Children.Add(dateLabel);

                var textLabel = new MediumLabel
                {
                    FontAttributes = FontAttributes.Bold,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
                textLabel.VerticalOptions = LayoutOptions.Start;
                noteLayout.Children.Add(textLabel);

                var noteCard = new CardView();
                noteCard.InnerContent = noteLayout;
                return noteCard;
            });
        }

        private object FindPageResource(string key)
        {
            object value;
            // Page resources win; the application dictionary is consulted only when the page has
            // no dictionary or lacks the key.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
