using ZalleVia.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tasks
{
    public partial class TaskPage : TaskPageBase
    {
        /// <summary>
        /// A new template is built on every read of this property.
        /// </summary>
        public DataTemplate EmailTemplate => CreateContactTemplate("BindingContext.EmailPopupCommand");

        public DataTemplate PhoneTemplate => CreateContactTemplate("BindingContext.PhonePopupCommand");

        private DataTemplate CreateContactTemplate(string commandPath)
        {
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // The command binds to this page with the path going through BindingContext,
                // because inside a template the card's own BindingContext is the single address or
                // number, not the page model.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
                // Binding "." passes the item itself, so the popup receives the tapped address or
                // number.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var label = new MediumLabel
                {
                    FontAttributes = FontAttributes.Bold,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Start
                };
                label.SetBinding(Label.TextProperty, new Binding("."));

                var layout = new StackLayout { Padding = new Thickness(15) };
                layout.GestureRecognizers.Add(tapGesture);
                layout.Children.Add(label);

                return new CardView { InnerContent = layout };
            });
        }
    }
}
