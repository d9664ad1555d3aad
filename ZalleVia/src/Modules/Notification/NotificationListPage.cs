/*
 * Builds the notification list in code. The view model supplies the Notifications collection, the
 * command run when a row is tapped and the command that loads more. Each row shows a
 * notification's bold title above its body, and the page refuses no authority type.
 */
using Xamarin.Forms;
using ZalleVia.Core.View;
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Notification
{
    /// <summary>
    /// The in-app notifications, a page of 20 at a time; a tap opens the notification's page.
    /// </summary>
    public class NotificationListPage : BaseViewPage
    {
        public NotificationListPage()
        {
            InitViewModel<NotificationListViewModel>();
            Title = AppResources.NotificationListPage_Bildirimler;

            var list = new CustomListView
            {
                UsePaging = true,
                ItemTemplate = new DataTemplate(() =>
                {
                    var title = new Label { FontAttributes = FontAttributes.Bold };
                    title.SetBinding(Label.TextProperty, nameof(NotificationDto.Title));
                    var body = new Label();
                    body.SetBinding(Label.TextProperty, nameof(NotificationDto.Body));
                    return new ViewCell { View = new StackLayout { Padding = new Thickness(20, 10), Children = { title, body } } };
                })
            };
            // All three names come from NotificationListViewModel, so they resolve only when the
            // page's BindingContext is that view model.
            list.SetBinding(CustomListView.ItemsSourceProperty, nameof(NotificationListViewModel.Notifications));
            list.SetBinding(CustomListView.TappedCommandProperty, nameof(NotificationListViewModel.DetailCommand));
            list.SetBinding(CustomListView.LoadMoreCommandProperty, nameof(NotificationListViewModel.MoreCommand));
            Content = list;
        }

        /// <summary>
        /// No refused types and an empty authority code, the same settings MenuOffPage uses.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
