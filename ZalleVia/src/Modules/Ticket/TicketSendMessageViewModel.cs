/*
 * Backs a page that shows one ticket's message thread and lets the user post to it. The
 * constructor stores the ticket id and service, then Init wires SendMessageCommand and loads the
 * thread through GetMessages. Each send posts through the service and, on success, either appends
 * the new entry to TicketMessages or reloads the thread, then clears Message. Both property
 * setters raise change notifications so bound views refresh.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public class TicketSendMessageViewModel : BaseViewModel
    {
        private TicketMessagesDto _ticketMessages;
        public TicketMessagesDto TicketMessages
        {
            get => _ticketMessages;
            set
            {
                _ticketMessages = value;
                OnPropertyChanged(nameof(TicketMessages));
            }
        }

        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged(nameof(Message));
            }
        }
        /// <summary>
        /// Assigned by InitCommands, which Init runs synchronously before its first await, so it is
        /// set by the time the constructor returns.
        /// </summary>
        public ICommand SendMessageCommand { set; get; }

        /// <summary>
        /// The ticket id sent with every fetch and post; it stays fixed for the view model's life.
        /// </summary>
        private readonly string _ticketExternalId;


        private readonly ITicketService TicketService;
        public TicketSendMessageViewModel(Page currentPage, string ticketExternalId, ITicketService ticketService) : base(currentPage)
        {
            TicketService = ticketService;

            _ticketExternalId = ticketExternalId;
            Init();
        }
        /// <summary>
        /// Because this is async void, the constructor cannot await it: the load finishes after
        /// construction, and its exceptions do not reach the caller.
        /// </summary>
        private async void Init()
        {
            InitCommands();
            // The thread is loaded once at construction. Later sends update the list locally
            // rather than fetching it again, unless that first load did not succeed.
            await LoadData(false, true, GetMessages);
        }

        public override void InitCommands()
        {
            base.InitCommands();

            SendMessageCommand = new CustomCommand(async () =>
            {
                await LoadData(true, false, SendMessage);
            });
        }
        /// <summary>
        /// TicketMessages is replaced only on success; on failure the previous value, which may
        /// still be null, stays in place.
        /// </summary>
        public async Task GetMessages()
        {
            ServiceResult<TicketMessagesDto> result = await TicketService.GetMessages(_ticketExternalId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                TicketMessages = result.Data;
            }
        }

        public async Task SendMessage()
        {
            // Blank or whitespace-only text is ignored: nothing is sent and Message keeps its
            // value.
            if (!String.IsNullOrWhiteSpace(Message))
            {
                ServiceResult<object> result = await TicketService.SendMessage(new TicketSendMessageDto
                {
                    TicketExternalId = _ticketExternalId,
                    Message = Message
                });
                await ControlServiceResult(result);
                if (result.Success)
                {
                    // Only runs after the server accepts the send. If TicketMessages was not loaded
                    // yet, the thread is fetched again; otherwise the entry is added locally and
                    // stamped with the device's local time.
                    if (TicketMessages == null)
                        await GetMessages();
                    else
                        TicketMessages.Messages.Add(new TicketMessageDto { ExternalId = _ticketExternalId, Message = Message, Date = DateTime.Now, IsMine = true });
                    // Cleared only after a successful send, so a failed send leaves the typed text
                    // for another try.
                    Message = null;
                }
            }
        }
    }
}
