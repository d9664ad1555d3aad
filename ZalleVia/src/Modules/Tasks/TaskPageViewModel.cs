/*
 * Runs the screen for creating, editing and deleting one task. Each constructor sets the title
 * and, for a new record, a task dated now, then starts Init without waiting for it. Init builds
 * the commands and empty lookup lists, loads the lookups (plus the profile's email and phone when
 * a profile id exists) through LoadData, then either loads the existing task or fills defaults
 * from the first lookup entries. The email and phone popups are each created once and share one
 * popup model whose commands edit the task's reminder target lists. Save, update and delete go
 * through the task service; on success they send "TaskListRefresh", pop the page and show a toast.
 */
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tasks
{
    public class TaskPageViewModel : Core.ViewModel.BaseViewModel
    {
        /// <summary>
        /// Set only by the three-argument constructor. Init, SaveCommand, DeleteCommand,
        /// GetTaskDetail and DeleteTask all use the same null, empty or Guid.Empty-string test on
        /// it to tell a new record from an existing one.
        /// </summary>
        private readonly string TaskExternalId;
        /// <summary>
        /// Read once in Init from the login provider. It decides whether GetEmail and GetPhone are
        /// queued, and is passed to both.
        /// </summary>
        private string ProfileExternalId;
        /// <summary>
        /// Built on the first EmailPopupCommand call and reused after that, so every later opening
        /// shows the same page bound to the same AddEmailPopupModel.
        /// </summary>
        private AddEmailPopup AddEmailPopup;
        /// <summary>
        /// Built on the first PhonePopupCommand call and reused, like AddEmailPopup.
        /// </summary>
        private AddPhonePopup AddPhonePopup;
        Models.TaskDetailDto _taskDetail;
        AddEmailPopupModel _addEmailPopupModel;
        AddPhonePopupModel _addPhonePopupModel;
        private readonly ITaskService _taskService;

        #region Properties

        public string Title { get; set; }

        /// <summary>
        /// Prefill for the add-email popup. Init sets it to an empty string, and it stays empty
        /// unless GetEmail succeeds.
        /// </summary>
        public string CurrentEmail { get; set; }
        public string CurrentPhone { get; set; }


        /// <summary>
        /// Each lookup list is created in Init before its first await, so the lists exist by the
        /// time a constructor returns. Their items arrive later from the Get methods.
        /// </summary>
        public ObservableRangeCollection<Entities.KeyValueDto> Periods { get; set; }
        public ObservableRangeCollection<Entities.KeyValueDto> ReminderIntervals { get; set; }
        public ObservableRangeCollection<Entities.KeyValueDto> Priorities { get; set; }
        public ObservableRangeCollection<Entities.KeyValueDto> Statuses { get; set; }
        public ObservableRangeCollection<Entities.KeyValueDto> AgendaVisibilities { get; set; }

        /// <summary>
        /// The setter raises a change only when the whole object is replaced, as GetTaskDetail
        /// does. Changes made inside the object do not raise it here.
        /// </summary>
        public Models.TaskDetailDto TaskDetail
        {
            get
            {
                return _taskDetail;
            }
            set
            {
                _taskDetail = value;
                OnPropertyChanged("TaskDetail");
            }
        }

        public AddEmailPopupModel AddEmailPopupModel
        {
            get
            {
                return _addEmailPopupModel;
            }
            set
            {
                _addEmailPopupModel = value;
                OnPropertyChanged("AddEmailPopupModel");
            }
        }

        public AddPhonePopupModel AddPhonePopupModel
        {
            get
            {
                return _addPhonePopupModel;
            }
            set
            {
                _addPhonePopupModel = value;
                OnPropertyChanged("AddPhonePopupModel");
            }
        }

        #endregion

        #region Commands

        public System.Windows.Input.ICommand ChangePeriodCommand { get; set; }
        public System.Windows.Input.ICommand EmailPopupCommand { get; set; }
        public System.Windows.Input.ICommand PhonePopupCommand { get; set; }
        public System.Windows.Input.ICommand SaveCommand { get; set; }
        public System.Windows.Input.ICommand ShowRemovePopupCommand { get; set; }
        public System.Windows.Input.ICommand DeleteCommand { get; set; }

        public System.Windows.Input.ICommand CancelPopupCommand { get; set; }

        #endregion

        /// <summary>
        /// For a new record, TaskDetail holds a task dated now before Init starts, so Init's
        /// default branch has an object to fill.
        /// </summary>
        public TaskPageViewModel(Page currentPage, ITaskService taskService) : base(currentPage)
        {
            _taskService = taskService;

            Title = Globalization.AppResources.TaskPageViewModel_YeniIsKaydi;
            TaskDetail = NewTaskDetail();

            _ = Init();
        }

        /// <summary>
        /// When an id is given, TaskDetail is left null until GetTaskDetail assigns it. An empty id
        /// behaves like the other constructor, except for the title.
        /// </summary>
        public TaskPageViewModel(Page currentPage, ITaskService taskService, string taskExternalId) : base(currentPage)
        {
            _taskService = taskService;
            TaskExternalId = taskExternalId;
            Title = Globalization.AppResources.TaskPageViewModel_YapilacakIsDetayi;

            if (string.IsNullOrEmpty(taskExternalId) || taskExternalId == Guid.Empty.ToString())
                TaskDetail = NewTaskDetail();

            _ = Init();
        }

        /// <summary>A new task starts and ends now.</summary>
        private static Models.TaskDetailDto NewTaskDetail() => new Models.TaskDetailDto
        {
            InternalBeginDate = { Value = DateTime.Now.Date },
            InternalBeginTime = { Value = DateTime.Now.TimeOfDay },
            InternalEndDate = { Value = DateTime.Now.Date },
            InternalEndTime = { Value = DateTime.Now.TimeOfDay }
        };

        /// <summary>
        /// The order matters: the lookups must be loaded before the new-record defaults are picked
        /// from them. Everything before the first await runs while the constructor is still
        /// executing.
        /// </summary>
        private async Task Init()
        {
            InitCommands();

            CurrentEmail = string.Empty;
            CurrentPhone = string.Empty;
            Periods = new ObservableRangeCollection<Entities.KeyValueDto>();
            ReminderIntervals = new ObservableRangeCollection<Entities.KeyValueDto>();
            Priorities = new ObservableRangeCollection<Entities.KeyValueDto>();
            Statuses = new ObservableRangeCollection<Entities.KeyValueDto>();
            AgendaVisibilities = new ObservableRangeCollection<Entities.KeyValueDto>();

            ProfileExternalId = Helper.LoginProvider.GetCurrentProfileExternalId();

            Func<Task>[] functions;

            // With no usable profile id, the email and phone prefills are not fetched, and
            // CurrentEmail and CurrentPhone stay empty.
            if (!string.IsNullOrEmpty(ProfileExternalId) && ProfileExternalId != Guid.Empty.ToString())
            {
                functions = new Func<Task>[]
                {
                    GetStatuses,
                    GetPriorities,
                    GetAgendas,
                    GetPeriods,
                    GetReminderIntervals,
                    GetEmail,
                    GetPhone
                };
            }
            else
            {
                functions = new Func<Task>[]
                {
                    GetStatuses,
                    GetPriorities,
                    GetAgendas,
                    GetPeriods,
                    GetReminderIntervals
                };
            }

            // If a lookup call fails, its list stays empty, and the matching default below becomes
            // FirstOrDefault's result for an empty list.
            await LoadData(true, true, functions);

            // An existing task is loaded only when its id is non-empty and not the all-zero Guid
            // string. Otherwise the screen is treated as a new record, with the date and time set
            // in the constructor.
            if (!string.IsNullOrEmpty(TaskExternalId) && TaskExternalId != Guid.Empty.ToString())
            {
                await LoadData(true, true, GetTaskDetail);
            }
            else
            {
                // The first entry of each list is the default. For example, if ReminderIntervals
                // loaded as [A, B], then the mail, SMS and notification intervals all start as A.
                TaskDetail.Priority = Priorities.FirstOrDefault();
                TaskDetail.MailReminderInterval = ReminderIntervals.FirstOrDefault();
                TaskDetail.SmsReminderInterval = ReminderIntervals.FirstOrDefault();
                TaskDetail.NotificationReminderInterval = ReminderIntervals.FirstOrDefault();
                TaskDetail.Status = Statuses.FirstOrDefault();
                TaskDetail.AgendaVisibility = AgendaVisibilities.FirstOrDefault();
            }
        }

        public override void InitCommands()
        {
            base.InitCommands();

            // Toggles HasPeriod. Turning it on picks the first loaded period, and turning it off
            // resets Period to its default.
            ChangePeriodCommand = new Core.Base.CustomCommand(() =>
            {
                TaskDetail.HasPeriod = !TaskDetail.HasPeriod;
                TaskDetail.Period = TaskDetail.HasPeriod ? Periods.FirstOrDefault() : default;
            });

            // A string parameter means editing that existing address. Any other parameter means
            // adding a new one, prefilled with CurrentEmail.
            EmailPopupCommand = new Core.Base.CustomCommand(async (e) =>
            {
                if (AddEmailPopup is null)
                {
                    // The nested commands read the AddEmailPopupModel property when they run, so
                    // they act on whatever mode and index the latest opening set.
                    AddEmailPopupModel = new AddEmailPopupModel()
                    {
                        AddCommand = new Core.Base.CustomCommand(async () =>
                        {
                            // If validation fails, the command returns before touching the list or
                            // closing the popup, so the user can correct the entry.
                            AddEmailPopupModel.Email.Validate();

                            if (!AddEmailPopupModel.Email.IsValid)
                                return;

                            if (AddEmailPopupModel.IsUpdate)
                            {
                                // Replaces the entry at the index that IndexOf found when the
                                // popup opened. For example, editing either "a" in [a, b, a] gives
                                // index 0, so the first "a" is replaced.
                                TaskDetail.ReminderTargetMails[AddEmailPopupModel.PreviousIndex] = AddEmailPopupModel.Email.Value;
                            }
                            else
                            {
                                TaskDetail.ReminderTargetMails.Add(AddEmailPopupModel.Email.Value);
                            }

                            // Called after every change to ReminderTargetMails, on both the add
                            // and the edit path.
                            TaskDetail.UpdateMailVisibility();

                            await CurrentPage.Navigation.PopAllPopupCustom();
                        }),
                        DeleteCommand = new Core.Base.CustomCommand(async () =>
                        {
                            // Removes only when PreviousIndex is not negative. In add mode it is
                            // -1, so delete just refreshes and closes the popup.
                            if (AddEmailPopupModel.PreviousIndex > -1)
                                TaskDetail.ReminderTargetMails.RemoveAt(AddEmailPopupModel.PreviousIndex);

                            TaskDetail.UpdateMailVisibility();

                            await CurrentPage.Navigation.PopAllPopupCustom();
                        })
                    };

                    if (AddEmailPopup is null)
                        AddEmailPopup = new AddEmailPopup
                        {
                            BindingContext = AddEmailPopupModel
                        };
                }

                if (e is string value)
                {
                    AddEmailPopupModel.IsUpdate = true;
                    AddEmailPopupModel.Title = Globalization.AppResources.TaskPageViewModel_EPostaDuzenle;
                    AddEmailPopupModel.Email.Value = value;
                    // IndexOf is used only when the list exists and has items. Otherwise the index
                    // is -1.
                    AddEmailPopupModel.PreviousIndex = TaskDetail != null && TaskDetail.ReminderTargetMails != null && TaskDetail.ReminderTargetMails.Any() ? TaskDetail.ReminderTargetMails.IndexOf(value) : -1;
                }
                else
                {
                    AddEmailPopupModel.IsUpdate = false;
                    AddEmailPopupModel.Title = Globalization.AppResources.TaskPageViewModel_EPostaEkle;
                    AddEmailPopupModel.Email.Value = CurrentEmail;
                    AddEmailPopupModel.PreviousIndex = -1;
                }

                // Closes any open popups first, so only this popup is shown.
                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(AddEmailPopup);
            });

            // Mirrors EmailPopupCommand for ReminderTargetPhones, with CurrentPhone as the prefill
            // for a new entry.
            PhonePopupCommand = new Core.Base.CustomCommand(async (e) =>
            {
                if (AddPhonePopup is null)
                {
                    AddPhonePopupModel = new AddPhonePopupModel()
                    {
                        AddCommand = new Core.Base.CustomCommand(async () =>
                        {
                            // As with email, an invalid phone leaves the popup open and the list
                            // unchanged.
                            AddPhonePopupModel.Phone.Validate();

                            if (!AddPhonePopupModel.Phone.IsValid)
                                return;

                            if (AddPhonePopupModel.IsUpdate)
                            {
                                // Replaces the first occurrence of the edited value, because
                                // PreviousIndex came from IndexOf.
                                TaskDetail.ReminderTargetPhones[AddPhonePopupModel.PreviousIndex] = AddPhonePopupModel.Phone.Value;
                            }
                            else
                            {
                                TaskDetail.ReminderTargetPhones.Add(AddPhonePopupModel.Phone.Value);
                            }

                            TaskDetail.UpdatePhoneVisibility();

                            await CurrentPage.Navigation.PopAllPopupCustom();
                        }),
                        DeleteCommand = new Core.Base.CustomCommand(async (removed) =>
                        {
                            // In add mode PreviousIndex is -1, so nothing is removed.
                            if (AddPhonePopupModel.PreviousIndex > -1)
                                TaskDetail.ReminderTargetPhones.RemoveAt(AddPhonePopupModel.PreviousIndex);

                            TaskDetail.UpdatePhoneVisibility();

                            await CurrentPage.Navigation.PopAllPopupCustom();
                        })
                    };

                    if (AddPhonePopup is null)
                        AddPhonePopup = new AddPhonePopup
                        {
                            BindingContext = AddPhonePopupModel
                        };
                }

                if (e is string value)
                {
                    AddPhonePopupModel.IsUpdate = true;
                    AddPhonePopupModel.Title = Globalization.AppResources.TaskPageViewModel_TelefonDuzenle;
                    AddPhonePopupModel.Phone.Value = value;
                    // PreviousIndex is -1 when the phone list is null or empty.
                    AddPhonePopupModel.PreviousIndex = TaskDetail != null && TaskDetail.ReminderTargetPhones != null && TaskDetail.ReminderTargetPhones.Any() ? TaskDetail.ReminderTargetPhones.IndexOf(value) : -1;
                }
                else
                {
                    AddPhonePopupModel.IsUpdate = false;
                    AddPhonePopupModel.Title = Globalization.AppResources.TaskPageViewModel_TelefonEkle;
                    AddPhonePopupModel.Phone.Value = CurrentPhone;
                    AddPhonePopupModel.PreviousIndex = -1;
                }

                await CurrentPage.Navigation.PopAllPopupCustom();
                await CurrentPage.Navigation.PushPopupAsync(AddPhonePopup);

            });

            // The checks run in order, and the first one that fails stops the save: field
            // validation, then mail targets, then phone targets. Only then does the command choose
            // update or create.
            SaveCommand = new Core.Base.CustomCommand(async (e) =>
            {
                if (TaskDetail is null || !TaskDetail.ValidateFields())
                    return;

                // A mail interval with Id above zero needs at least one address. For example, Id 2
                // with an empty ReminderTargetMails shows the error popup and saves nothing, while
                // Id 0 or a null interval skips this check.
                if ((TaskDetail != null && TaskDetail.MailReminderInterval != null && TaskDetail.MailReminderInterval.Id > 0) && !TaskDetail.ReminderTargetMails.Any())
                {
                    await ShowErrorInformationPopup(Globalization.AppResources.TaskPageViewModel_EPostaAlaniBosOlamaz);

                    return;
                }

                // The same rule applies to SMS: an SMS interval with Id above zero needs at least
                // one phone number.
                if ((TaskDetail != null && TaskDetail.SmsReminderInterval != null && TaskDetail.SmsReminderInterval.Id > 0) && !TaskDetail.ReminderTargetPhones.Any())
                {
                    await ShowErrorInformationPopup(Globalization.AppResources.TaskPageViewModel_TelefonNumarasiAlaniBos);

                    return;
                }

                // An existing id sends UpdateTask. Otherwise CreateTask runs through SaveTask.
                if (!string.IsNullOrEmpty(TaskExternalId) && TaskExternalId != Guid.Empty.ToString())
                {
                    await LoadData(true, true, UpdateTask);
                }
                else
                {
                    await LoadData(true, true, SaveTask);
                }

            });

            // Closes every open popup. It is given to the delete confirmation as its second
            // command.
            CancelPopupCommand = new Core.Base.CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            // Run from the confirmation popup. A new record has nothing on the server, so this
            // only closes the popups.
            DeleteCommand = new Core.Base.CustomCommand(async () =>
            {
                if (!string.IsNullOrEmpty(TaskExternalId) && TaskExternalId != Guid.Empty.ToString())
                    await LoadData(true, true, DeleteTask);

                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            ShowRemovePopupCommand = new Core.Base.CustomCommand(async () =>
            {
                // Shows the confirmation with the Evet and Hayir texts and passes DeleteCommand
                // and CancelPopupCommand as the two actions.
                await ShowActionPopup(
                    Globalization.AppResources.TaskPageViewModel_SilmekIstediginizeEminMisiniz,
                    Globalization.AppResources.BaseViewModel_Evet,
                    Globalization.AppResources.BaseViewModel_Hayir,
                    "InformationIcon.svg",
                    DeleteCommand,
                    CancelPopupCommand);
            });
        }

        /// <summary>
        /// Every lookup loader has the same shape: call the service, pass the result to
        /// ControlServiceResult, and append Data only on success. AddRange appends, so each list
        /// relies on Init having just created it empty.
        /// </summary>
        private async Task GetStatuses()
        {
            var result = await _taskService.GetStatuses();

            await ControlServiceResult(result);

            if (result.Success)
            {
                Statuses.AddRange(result.Data);
            }
        }

        private async Task GetPriorities()
        {
            var result = await _taskService.GetPriorities();

            await ControlServiceResult(result);

            if (result.Success)
            {
                Priorities.AddRange(result.Data);
            }
        }

        private async Task GetAgendas()
        {
            var result = await _taskService.GetAgendaVisibilities();

            await ControlServiceResult(result);

            if (result.Success)
            {
                AgendaVisibilities.AddRange(result.Data);
            }
        }

        private async Task GetPeriods()
        {
            var result = await _taskService.GetPeriods();

            await ControlServiceResult(result);

            if (result.Success)
            {
                Periods.AddRange(result.Data);
            }
        }

        private async Task GetReminderIntervals()
        {
            var result = await _taskService.GetReminderIntervals();

            await ControlServiceResult(result);

            if (result.Success)
            {
                ReminderIntervals.AddRange(result.Data);
            }
        }

        /// <summary>
        /// On failure CurrentEmail keeps the empty string set in Init.
        /// </summary>
        private async Task GetEmail()
        {
            var result = await _taskService.GetEmail(ProfileExternalId);

            await ControlServiceResult(result);

            if (result.Success)
            {
                CurrentEmail = result.Data;
            }
        }

        /// <summary>
        /// On failure CurrentPhone keeps the empty string set in Init.
        /// </summary>
        private async Task GetPhone()
        {
            var result = await _taskService.GetPhone(ProfileExternalId);

            await ControlServiceResult(result);

            if (result.Success)
            {
                CurrentPhone = result.Data;
            }
        }

        /// <summary>
        /// The guard duplicates Init's check, so calling this for a new record does nothing.
        /// </summary>
        private async Task GetTaskDetail()
        {
            if (string.IsNullOrEmpty(TaskExternalId) || TaskExternalId == Guid.Empty.ToString())
                return;

            var result = await _taskService.GetTaskDetail(TaskExternalId);

            await ControlServiceResult(result);

            if (result.Success)
            {
                // The whole object is replaced, so the change notification reaches the bindings.
                // Init's default branch never runs for an existing task, so the selections come
                // only from the loaded data.
                TaskDetail = result.Data;
                TaskDetail.FillInternalValues();
            }
        }

        /// <summary>
        /// Posts the object built by GetTaskForPost. On success, the refresh event is sent before
        /// the page is popped, so the list is told to reload as this page closes.
        /// </summary>
        private async Task UpdateTask()
        {
            var result = await _taskService.UpdateTask(TaskDetail.GetTaskForPost());

            await ControlServiceResult(result);

            if (result.Success)
            {
                Utility.Event.Send("TaskListRefresh");
                await Utility.NavigationManager.PopAsync();
                ShowSuccessToast(Globalization.AppResources.TaskPageViewModel_IsKaydiBasariIle);
            }
        }

        /// <summary>
        /// Same flow as UpdateTask but calls CreateTask, and uses its own success text.
        /// </summary>
        private async Task SaveTask()
        {
            var result = await _taskService.CreateTask(TaskDetail.GetTaskForPost());

            await ControlServiceResult(result);

            if (result.Success)
            {
                Utility.Event.Send("TaskListRefresh");
                await Utility.NavigationManager.PopAsync();
                ShowSuccessToast(Globalization.AppResources.TaskPageViewModel_IsKaydiBasariIle1);
            }
        }

        /// <summary>
        /// Returns without calling the service when no existing id is set. On success it follows
        /// the same refresh, pop and toast sequence as saving.
        /// </summary>
        private async Task DeleteTask()
        {
            if (string.IsNullOrEmpty(TaskExternalId) || TaskExternalId == Guid.Empty.ToString())
                return;

            var result = await _taskService.DeleteTask(TaskExternalId);

            await ControlServiceResult(result);

            if (result.Success)
            {
                Utility.Event.Send("TaskListRefresh");
                await Utility.NavigationManager.PopAsync();
                ShowSuccessToast(Globalization.AppResources.TaskPageViewModel_IsKaydiBasariIle2);
            }
        }

    }
}
