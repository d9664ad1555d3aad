/*
 * Supplies the page's email and phone list templates and keeps the SMS and mail reminder switches
 * in step with the task's reminder intervals. Both templates come from one builder and differ only
 * in which view-model command a tap runs.
 */
using System.Linq;
using ZalleVia.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tasks
{
    public partial class TaskPage : TaskPageBase
    {
        public DataTemplate EmailTemplate => CreateContactTemplate("BindingContext.EmailPopupCommand");

        public DataTemplate PhoneTemplate => CreateContactTemplate("BindingContext.PhonePopupCommand");

        /// <summary>
        /// A reminder is on while its interval is set (Id above zero): switching it on takes the
        /// first interval, as "Tekrarla" takes the first period, and switching it off clears it.
        /// </summary>
        private void OnSmsReminderToggled(object sender, ToggledEventArgs e)
        {
            // The comparison Id > 0 binds tighter than !=, and a null interval yields false, so
            // the interval changes only when the switch disagrees with it; switching on while an
            // interval with Id 3 is already set does nothing.
            if (BindingContext is TaskPageViewModel model && e.Value != model.TaskDetail.SmsReminderInterval?.Id > 0)
                model.TaskDetail.SmsReminderInterval = e.Value ? model.ReminderIntervals.FirstOrDefault() : null;
        }

        /// <summary>
        /// Same rule as the SMS switch, applied to the mail interval.
        /// </summary>
        private void OnEmailReminderToggled(object sender, ToggledEventArgs e)
        {
            if (BindingContext is TaskPageViewModel model && e.Value != model.TaskDetail.MailReminderInterval?.Id > 0)
                model.TaskDetail.MailReminderInterval = e.Value ? model.ReminderIntervals.FirstOrDefault() : null;
        }

        private DataTemplate CreateContactTemplate(string commandPath)
        {
            return new DataTemplate(() =>
            {
                var tapGesture = new TapGestureRecognizer();
                // The source is the page, so the path reads the command from the page's view model
                // rather than from the list item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
                // "." binds the list item itself, which is also what the label shows.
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
