/*
 * Shows a paged list of in-app notifications and opens the target of a tapped one. Construction
 * runs Init, which builds DetailCommand and hands LoadListItems to the inherited LoadData. Each
 * LoadListItems call asks the service for the current PageNumber and appends the returned items to
 * Notifications, so pages build up in one collection. Tapping an item passes its Param to the
 * push-notification navigation manager.
 */
namespace ZalleVia.Modules.Notification
{
    using ZalleVia.Core;
    using ZalleVia.Core.Base;
    using ZalleVia.Core.Service;
    using ZalleVia.Core.ViewModel;
    using ZalleVia.Utility;
    using MvvmHelpers;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class NotificationListViewModel : Core.ViewModel.BaseViewModel, IListPagination
    {
        private ObservableRangeCollection<NotificationDto> _notifications;
        private readonly INotificationTokenService Service;
        private readonly IPushNotificationNavigationManager PushNotificationNavigationManager;
        /// <summary>
        /// The setter notifies the view only when the whole collection is swapped; items added
        /// later through AddRange notify through the collection itself.
        /// </summary>
        public ObservableRangeCollection<NotificationDto> Notifications
        {
            get => _notifications;
            set
            {
                _notifications = value;
                OnPropertyChanged(nameof(Notifications));
            }
        }

        public ICommand DetailCommand { get; set; }

        public NotificationListViewModel(Page currentPage, INotificationTokenService service, IPushNotificationNavigationManager pushNotificationNavigationManager) : base(currentPage)
        {
            Service = service;
            Notifications = new ObservableRangeCollection<NotificationDto>();
            PushNotificationNavigationManager = pushNotificationNavigationManager;
            // Init is async void and is not awaited, so the constructor returns before the first
            // page arrives.
            Init();
        }
        public async void Init()
        {
            InitCommands();
            await LoadData(usePartialLoading: true, usePageLoading: true, LoadListItems);
        }

        public override void InitCommands()
        {
            DetailCommand = new CustomCommand(
                action: (e) =>
                {
                    // A parameter that is not a NotificationDto, null included, becomes null here
                    // and the tap is ignored.
                    var notificationDto = e as NotificationDto;
                    if (notificationDto != null)
                    {
                        PushNotificationNavigationManager.Navigate(notificationDto.Param);
                    }
                }
            );

            base.InitCommands();
        }

        public async Task LoadListItems()
        {
            ServiceResult<List<NotificationDto>> result = await Service.GetNotificationList(PageNumber);
            // Every result goes to ControlServiceResult before Success is checked; only a
            // successful page updates EndOfPage and adds its items.
            await ControlServiceResult(result);
            if (result.Success)
            {
                result.CheckIsLastPage(ref EndOfPage);
                Notifications.AddRange(result.Data);
            }
        }
    }
}
