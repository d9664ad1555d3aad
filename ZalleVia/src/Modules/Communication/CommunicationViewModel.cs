/*
 * Backs a screen for composing, previewing and sending an email or SMS. The constructors set the
 * channel and optional person, then Init creates the collections and commands and loads channel
 * and receiver types through LoadData, preselecting channel, receiver type 10 and user when a
 * person was passed. The selection setters keep NewCommunication in step: the channel sets the
 * email/SMS flags and reloads templates, the receiver type toggles the user or personnel search,
 * and the search modals report back through OnPersonSelect/OnPersonnelSelect into SelectedUser or
 * SelectedPersonnel. Send and Preview validate NewCommunication first and then post it to
 * ICommunicationService.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Persons;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Modules.Personnel;
using ZalleVia.Modules.SearchModals;
using ZalleVia.Utility;
using Autofac;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZalleVia.Modules.Communication
{
    public class CommunicationViewModel : BaseViewModel
    {
        /// <summary>
        /// Channel requested by the caller; None, set by the shorter constructor, makes Init skip
        /// preselection.
        /// </summary>
        public CommunicationType CommunicationType { get; set; }
        /// <summary>
        /// Form state being edited: the selection setters write their Ids into its Internal...Id
        /// fields, and Send and Preview post GetCommunicationForPost() of it.
        /// </summary>
        public CommunicationDto NewCommunication { get; set; }
        public PersonListDto CurrentPerson { get; set; }
        public ObservableCollection<KeyValueDto> CommunicationTypes { get; set; }
        public ObservableCollection<KeyValueDto> Templates { get; set; }
        public ObservableCollection<KeyValueDto> ReceiverTypes { get; set; }
        public ObservableCollection<KeyValueDto> UserSearchResult { get; set; }
        public ObservableCollection<KeyValueDto> PersonnelSearchResult { get; set; }
        private KeyValueDto _selectedCommunicationType;

        public KeyValueDto SelectedCommunicationType
        {
            get => _selectedCommunicationType;
            set
            {
                _selectedCommunicationType = value;
                if (_selectedCommunicationType != null)
                {
                    // Any other channel Id clears both flags.
                    HasEmail = _selectedCommunicationType.Id == (int)CommunicationType.Email;
                    HasSms = _selectedCommunicationType.Id == (int)CommunicationType.Sms;
                    IsSpecialMessage = false;
                    if (NewCommunication != null && NewCommunication.InternalCommunicationTypeId != null)
                        NewCommunication.InternalCommunicationTypeId.Value = _selectedCommunicationType.Id;

                    // Templates are fetched only for a positive Id; for an Id of 0 or below the
                    // Templates list keeps whatever it held before.
                    if (_selectedCommunicationType.Id > 0)
                        LoadData(true, false, GetCommunicationTemplates);
                }

                // Raised even for a null value, such as when Init's FirstOrDefault finds no match;
                // HasEmail, HasSms and IsSpecialMessage then keep their previous values.
                OnPropertyChanged(nameof(SelectedCommunicationType));
            }
        }

        private KeyValueDto _selectedTemplate;

        public KeyValueDto SelectedTemplate
        {
            get => _selectedTemplate;
            set
            {
                _selectedTemplate = value;
                if (_selectedTemplate != null)
                {
                    // The template's ExternalId, not its Id, is stored, and IsSpecialMessage
                    // becomes true only for one fixed ExternalId.
                    NewCommunication.InternalTemplateId.Value = _selectedTemplate?.ExternalId;
                    IsSpecialMessage = _selectedTemplate?.ExternalId == "aaf8dc63-f3ad-4e43-aa14-e82259a15fac";
                }
                else
                {
                    // Clearing the template clears the stored id but leaves IsSpecialMessage as it
                    // was.
                    NewCommunication.InternalTemplateId.Value = null;
                }
                OnPropertyChanged(nameof(SelectedTemplate));
            }
        }

        private KeyValueDto _selectedReceiverType;

        public KeyValueDto SelectedReceiverType
        {
            get => _selectedReceiverType;
            set
            {
                _selectedReceiverType = value;
                if (_selectedReceiverType != null)
                {
                    if (NewCommunication != null && NewCommunication.InternalReceiverTypeId != null)
                        NewCommunication.InternalReceiverTypeId.Value = value.Id;

                    // Id 10 shows the user search and Id 8 the personnel search; any other Id
                    // hides both, while a null selection leaves both flags unchanged.
                    ShowUserSearch = _selectedReceiverType.Id == 10;
                    ShowPersonnelSearch = _selectedReceiverType.Id == 8;
                }
                OnPropertyChanged(nameof(SelectedReceiverType));
            }
        }

        private bool showPersonnelSearch;

        public bool ShowPersonnelSearch
        {
            get => showPersonnelSearch;
            set
            {
                showPersonnelSearch = value;
                OnPropertyChanged(nameof(ShowPersonnelSearch));
            }
        }

        private bool showUserSearch;

        public bool ShowUserSearch
        {
            get => showUserSearch;
            set
            {
                showUserSearch = value;
                OnPropertyChanged(nameof(ShowUserSearch));
            }
        }

        private PersonnelDto _selectedPersonnel;

        public PersonnelDto SelectedPersonnel
        {
            get => _selectedPersonnel;
            set
            {
                _selectedPersonnel = value;
                if (value != null)
                {
                    // The personnel ExternalId goes into both PersonnelExternalId and the form
                    // field; clearing the selection sets both to an empty string rather than null.
                    NewCommunication.PersonnelExternalId = _selectedPersonnel.ExternalId;
                    NewCommunication.InternalPersonnelSearchId.Value = _selectedPersonnel.ExternalId;
                }
                else
                {
                    NewCommunication.PersonnelExternalId = string.Empty;
                    NewCommunication.InternalPersonnelSearchId.Value = string.Empty;
                }
                OnPropertyChanged(nameof(SelectedPersonnel));
            }
        }

        private PersonListDto _selectedUser;

        public PersonListDto SelectedUser
        {
            get => _selectedUser;
            set
            {
                _selectedUser = value;
                if (value != null)
                {
                    // Same pattern as SelectedPersonnel, filling ProfileExternalId and the user
                    // search field, or emptying both on null.
                    NewCommunication.ProfileExternalId = _selectedUser.ExternalId;
                    NewCommunication.InternalUserSearchId.Value = _selectedUser.ExternalId;
                }
                else
                {
                    NewCommunication.ProfileExternalId = string.Empty;
                    NewCommunication.InternalUserSearchId.Value = string.Empty;
                }
                OnPropertyChanged(nameof(SelectedUser));
            }
        }

        private bool _isSpecialMessage;

        /// <summary>
        /// Set by SelectedTemplate and reset to false on every non-null channel change; the value
        /// is passed to ValidateFields before Send and Preview.
        /// </summary>
        public bool IsSpecialMessage
        {
            get => _isSpecialMessage;
            set
            {
                _isSpecialMessage = value;
                OnPropertyChanged(nameof(IsSpecialMessage));

            }
        }

        /// <summary>
        /// Set only by the SelectedCommunicationType setter and read when the user search is
        /// opened.
        /// </summary>
        private bool HasEmail { get; set; }
        private bool HasSms { get; set; }

        public ICommand NavigateToUserCommand { get; set; }
        public ICommand NavigateToPersonnelCommand { get; set; }
        public ICommand SendCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand PreviewCommand { get; set; }
        public ICommand UserSelectedCommand { get; set; }
        public ICommand PersonnelSelectedCommand { get; set; }

        private readonly ICommunicationService CommunicationService;

        /// <summary>
        /// Opens with no preset channel or person, so Init only loads the lists.
        /// </summary>
        public CommunicationViewModel(Xamarin.Forms.Page currentPage, ICommunicationService service) : base(currentPage)
        {
            CommunicationService = service;
            CommunicationType = CommunicationType.None;
            Init();
        }
        /// <summary>
        /// Opens preset for one person and channel; Init preselects them once the lists have
        /// loaded.
        /// </summary>
        public CommunicationViewModel(Xamarin.Forms.Page currentPage, CommunicationType communicationType, PersonListDto person, ICommunicationService service) : base(currentPage)
        {
            CommunicationType = communicationType;
            CurrentPerson = person;
            CommunicationService = service;
            Init();
        }

        /// <summary>
        /// Being async void, the constructors return before the lists load, and the preselection
        /// setters fire only after the awaited LoadData completes. The collections must exist
        /// before LoadData because the loaders Clear and Add into them.
        /// </summary>
        public async void Init()
        {
            NewCommunication = new CommunicationDto();
            CommunicationTypes = new ObservableCollection<KeyValueDto>();
            Templates = new ObservableCollection<KeyValueDto>();
            ReceiverTypes = new ObservableCollection<KeyValueDto>();

            UserSearchResult = new ObservableCollection<KeyValueDto>();
            PersonnelSearchResult = new ObservableCollection<KeyValueDto>();
            InitCommands();
            await LoadData(false, true, GetCommunicationTypes, GetReceiverTypes);
            // Preselection runs only with a person and a channel other than None; the channel is
            // matched by its enum value and the receiver type by Id 10, which also turns on the
            // user search.
            if (CurrentPerson != null && CommunicationTypes != null && CommunicationType != CommunicationType.None)
            {
                SelectedCommunicationType = CommunicationTypes.FirstOrDefault(x => x.Id == (int)CommunicationType);
                SelectedReceiverType = ReceiverTypes.FirstOrDefault(x => x.Id == 10);
                SelectedUser = CurrentPerson;
            }
        }

        /// <summary>
        /// Callback handed to the user search modal; arguments that are not a PersonListDto are
        /// ignored, and a match goes through UserSelectedCommand into SelectedUser.
        /// </summary>
        public void OnPersonSelect(object e)
        {
            if (e is PersonListDto currentPerson)
            {
                UserSelectedCommand?.Execute(currentPerson);
            }
        }

        /// <summary>
        /// Personnel counterpart of OnPersonSelect, ending in SelectedPersonnel.
        /// </summary>
        public void OnPersonnelSelect(object e)
        {
            if (e is PersonnelDto currentPerson)
            {
                PersonnelSelectedCommand?.Execute(currentPerson);
            }
        }

        public override void InitCommands()
        {
            NavigateToUserCommand = new CustomCommand(async () =>
            {
                // The channel flags are read when the command runs, so the search gets the current
                // channel, and are passed as SearchUser's last two arguments.
                var hasEmail = HasEmail;
                var hasSms = HasSms;

                await NavigationManager.PushModalAsync(new SearchUser(OnPersonSelect, false, false, false, hasEmail, hasSms), true);
            });
            NavigateToPersonnelCommand = new CustomCommand(async () =>
            {
                await NavigationManager.NavigateToPersonnel(OnPersonnelSelect, false);
            });
            SendCommand = new CustomCommand(async () =>
            {
                // Nothing is sent when validation fails; IsSpecialMessage is handed to the check.
                if (NewCommunication.ValidateFields(IsSpecialMessage))
                    await LoadData(true, false, SendEmailSms);
            });
            CancelCommand = new CustomCommand(async () =>
            {
                // Closes every open popup, including the preview popup that reuses this command as
                // its cancel action.
                await CurrentPage.Navigation.PopAllPopupCustom();

            });
            PreviewCommand = new CustomCommand(async () =>
            {
                if (NewCommunication.ValidateFields(IsSpecialMessage))
                    await LoadData(true, false, Preview);
            });
            UserSelectedCommand = new CustomCommand((e) =>
            {
                if (e is PersonListDto user)
                {
                    SelectedUser = user;
                }
            });
            PersonnelSelectedCommand = new CustomCommand((e) =>
            {
                if (e is PersonnelDto user)
                {
                    SelectedPersonnel = user;
                }
            });
            base.InitCommands();
        }

        /// <summary>
        /// The loaders share one pattern: ControlServiceResult sees every result, and the
        /// collection is cleared and refilled only on success, so a failed call leaves the old
        /// entries in place.
        /// </summary>
        public async Task GetCommunicationTypes()
        {
            var result = await CommunicationService.GetCommunicationTypes();
            await ControlServiceResult(result);
            if (result.Success)
            {
                CommunicationTypes.Clear();
                foreach (var item in result.Data)
                    CommunicationTypes.Add(item);
            }
        }

        public async Task GetCommunicationTemplates()
        {
            // Needs SelectedCommunicationType to be non-null; the setter calls this only inside
            // its null check.
            var result = await CommunicationService.GetTemplates(SelectedCommunicationType.Id);
            await ControlServiceResult(result);
            if (result.Success)
            {
                Templates.Clear();
                foreach (var item in result.Data)
                    Templates.Add(item);
            }
        }

        public async Task GetReceiverTypes()
        {
            var result = await CommunicationService.GetReceiverTypes();
            await ControlServiceResult(result);
            if (result.Success)
            {
                ReceiverTypes.Clear();
                foreach (var item in result.Data)
                    ReceiverTypes.Add(item);
            }
        }

        public async Task SendEmailSms()
        {
            // On success an information popup shows the service's message with the approved icon.
            var result = await CommunicationService.SendEmailSms(NewCommunication.GetCommunicationForPost());
            await ControlServiceResult(result);
            if (result.Success)
            {
                await ShowInformationPopup("ApprovedIcon.svg", result.Message);
            }
        }

        public async Task Preview()
        {
            var result = await CommunicationService.Preview(NewCommunication.GetCommunicationForPost());
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Open popups are closed first, then the preview popup shows result.Data; its
                // accept action is SendCommand, so accepting validates and sends the same form
                // again, and its cancel closes all popups.
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(new CommunicationPreviewPopup
                {
                    CancelCommand = CancelCommand,
                    AcceptCommand = SendCommand,
                    Message = result.Data
                });
            }
        }
    }
}
