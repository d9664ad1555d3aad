/*
 * Renders each note in NotesLayout as a code-built card showing the note's converted Date and
 * bold, tail-truncated Text; tapping a card runs the page view model's AddNotePopupCommand with
 * that note. Resources come from the page, else the application.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Ticket
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTicket : NewTicketBase
    {
        public NewTicket()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates NotesLayout; the factory runs once
            // per bound note.
            BindableLayout.SetItemTemplate(NotesLayout, new DataTemplate(CreateNoteCard));
        }

        private CardView CreateNoteCard()
        {
            var layout = new StackLayout
            {
                Padding = new Thickness(20d, 15d)
            };

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.AddNotePopupCommand", source: this));
            // "." passes the whole note as the command parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            layout.GestureRecognizers.Add(tapGesture);

            var dateLabel = new SmallLabel();
            dateLabel.SetBinding(Label.TextProperty,
                new Binding("Date", converter: (IValueConverter)FindResource("dateConverter")));
            dateLabel.TextColor = (Color)FindResource("SubHeaderLabelTextColor");
            dateLabel.VerticalOptions = LayoutOptions.Start;
            layout.Children.Add(dateLabel);

            var textLabel = new MediumLabel
            {
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
            textLabel.VerticalOptions = LayoutOptions.Start;
            layout.Children.Add(textLabel);

            var card = new CardView();
            card.InnerContent = layout;
            return card;
        }

        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The indexer throws when neither dictionary holds the key.
            return Application.Current.Resources[key];
        }
    }
}
