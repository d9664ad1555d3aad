/*
 * Holds one task as received from and sent back to the API, plus editable, validatable copies of
 * its title and date-times and flags that drive which reminder sections the view shows. After the
 * API fields are loaded, FillInternalValues copies the header into InternalTitle and splits each
 * date-time into a date part and a time part. The user edits those copies, ValidateFields checks
 * the title and begin/end dates, and GetTaskForPost writes the edited values back onto the API
 * fields. Setting a reminder interval recomputes its Has flag and empties the matching target list
 * when that interval is off. Members marked JsonIgnore are left out when Newtonsoft.Json
 * serializes the object.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalleVia.Modules.Tasks.Models
{
    /// <summary>
    /// İşleri temsil etmek üzere kullanılan model sınıfı
    /// </summary>
    public class TaskDetailDto : Core.Base.BindableBase
    {
        #region Fields
        /// <summary>
        /// Backing fields for properties that raise change notifications through OnPropertyChanged.
        /// </summary>
        private ObservableRangeCollection<string> _reminderTargetMails;
        private ObservableRangeCollection<string> _reminderTargetPhones;
        private KeyValueDto _period;
        private KeyValueDto _status;
        private KeyValueDto _smsReminderInterval;
        private KeyValueDto _notificationReminderInterval;
        private KeyValueDto _mailReminderInterval;
        private KeyValueDto _priority;
        private KeyValueDto _agendaVisibility;
        private bool _hasPeriod;
        private bool _hasSmsReminder;
        private bool _hasEmailReminder;
        private bool _hasEmails;
        private bool _hasPhones;
        #endregion

        #region Properties from api
        public string ExternalId { get; set; }
        public string Header { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public DateTime? PeriodEndTime { get; set; }
        public IList<ImageUrlItem> ImageUrls { get; set; }
        public IList<ImageItem> ImageBytes { get; set; }
        public ObservableRangeCollection<string> ReminderTargetMails
        {
            get
            {
                return _reminderTargetMails;
            }
            set
            {
                _reminderTargetMails = value;
                // Only replacing the whole collection passes through this setter, so adding or
                // removing items in place leaves HasEmails stale until UpdateMailVisibility is
                // called.
                UpdateMailVisibility();
                OnPropertyChanged();
            }
        }
        public ObservableRangeCollection<string> ReminderTargetPhones
        {
            get
            {
                return _reminderTargetPhones;
            }
            set
            {
                _reminderTargetPhones = value;
                UpdatePhoneVisibility();
                OnPropertyChanged();
            }
        }
        public KeyValueDto Period
        {
            get
            {
                return _period;
            }
            set
            {
                _period = value;
                OnPropertyChanged();
            }
        }
        public KeyValueDto Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                OnPropertyChanged();
            }
        }
        public KeyValueDto SmsReminderInterval
        {
            get
            {
                return _smsReminderInterval;
            }
            set
            {
                _smsReminderInterval = value;
                // A null interval or one with Id 0 or below counts as no SMS reminder; for example
                // Id 0 gives HasSmsReminder false.
                HasSmsReminder = _smsReminderInterval != null && _smsReminderInterval.Id > 0;
                UpdatePhoneVisibility();
                // With the SMS reminder off, any phone targets already entered are removed, so the
                // list holds no numbers for a disabled reminder.
                if (!HasSmsReminder)
                {
                    ReminderTargetPhones?.Clear();
                }
                OnPropertyChanged();
            }
        }
        public KeyValueDto NotificationReminderInterval
        {
            get
            {
                return _notificationReminderInterval;
            }
            set
            {
                // Unlike the SMS and mail intervals, this one drives no flag and no target list.
                _notificationReminderInterval = value;
                OnPropertyChanged();
            }
        }
        public KeyValueDto MailReminderInterval
        {
            get
            {
                return _mailReminderInterval;
            }
            set
            {
                _mailReminderInterval = value;
                // Same rule as the SMS interval: it is on only when the value is non-null and its
                // Id is above 0.
                HasEmailReminder = _mailReminderInterval != null && _mailReminderInterval.Id > 0;

                UpdateMailVisibility();
                // With the mail reminder off, the mail target list is emptied.
                if (!HasEmailReminder)
                {
                    ReminderTargetMails?.Clear();
                }
                OnPropertyChanged();
            }
        }
        public KeyValueDto Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
                OnPropertyChanged();
            }
        }
        public KeyValueDto AgendaVisibility
        {
            get
            {
                return _agendaVisibility;
            }
            set
            {
                _agendaVisibility = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region UI Properties
        /// <summary>
        /// UI-only state, kept out of the JSON payload by JsonIgnore.
        /// </summary>
        [JsonIgnore]
        public bool HasPeriod
        {
            get
            {
                return _hasPeriod;
            }
            set
            {
                _hasPeriod = value;
                OnPropertyChanged();
            }
        }
        [JsonIgnore]
        public bool HasSmsReminder
        {
            get
            {
                return _hasSmsReminder;
            }
            set
            {
                _hasSmsReminder = value;
                OnPropertyChanged();
            }
        }
        [JsonIgnore]
        public bool HasEmailReminder
        {
            get
            {
                return _hasEmailReminder;
            }
            set
            {
                _hasEmailReminder = value;
                OnPropertyChanged();
            }
        }
        [JsonIgnore]
        public bool HasEmails
        {
            get
            {
                return _hasEmails;
            }
            set
            {
                _hasEmails = value;
                OnPropertyChanged();
            }
        }
        [JsonIgnore]
        public bool HasPhones
        {
            get
            {
                return _hasPhones;
            }
            set
            {
                _hasPhones = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Validatable Properties
        /// <summary>
        /// Edit-side copies of Header and the three date-times. The view binds to these, and
        /// GetTaskForPost copies them back onto the API fields.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<string> InternalTitle { get; set; }
        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalBeginDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalEndDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalPeriodEndDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan?> InternalBeginTime { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan?> InternalEndTime { get; set; }
        [JsonIgnore]
        public ValidatableProperty<TimeSpan?> InternalPeriodEndTime { get; set; }
        #endregion

        public TaskDetailDto()
        {
            // Assigning through the properties runs their setters, so HasPhones and HasEmails
            // start out false for the new empty lists.
            ReminderTargetPhones = new ObservableRangeCollection<string>();
            ReminderTargetMails = new ObservableRangeCollection<string>();
            ImageUrls = new List<ImageUrlItem>();
            ImageBytes = new List<ImageItem>();
            InternalTitle = new ValidatableProperty<string>(false, false);
            InternalBeginDate = new ValidatableProperty<DateTime?>(false, false);
            InternalEndDate = new ValidatableProperty<DateTime?>(false, false);
            InternalPeriodEndDate = new ValidatableProperty<DateTime?>(false, false);
            InternalBeginTime = new ValidatableProperty<TimeSpan?>(false, false);
            InternalEndTime = new ValidatableProperty<TimeSpan?>(false, false);
            InternalPeriodEndTime = new ValidatableProperty<TimeSpan?>(false, false);
            // Must come after the Internal properties are created, because AddValidations reads
            // and changes them.
            AddValidations();
        }

        private void AddValidations()
        {
            InternalTitle.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.TaskDetailDto_BaslikGirmelisiniz });
            // The rule is attached to the end date but compares it against the begin date. Its
            // CompareValue is captured once here, so on its own it would keep the begin date that
            // existed at construction.
            var beginDateCompareRule = new DateTimeCompareRule<DateTime?>
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = InternalBeginDate.Value
            };
            // Each change to the begin date is pushed into the rule, so end-date validation always
            // uses the current begin date.
            InternalBeginDate.ValueChangedCallBack = delegate (DateTime? e)
            {
                beginDateCompareRule.CompareValue = e;
            };
            InternalEndDate.Validations.Add(beginDateCompareRule);
        }

        /// <summary>
        /// Returns true only when the title and both dates pass their rules. The period end date
        /// and the time parts are not checked here.
        /// </summary>
        public bool ValidateFields()
        {
            // All three Validate calls run before the results are combined. Putting them inside
            // the && chain would stop at the first failure and leave later fields without their
            // error state.
            InternalTitle.Validate();
            InternalBeginDate.Validate();
            InternalEndDate.Validate();
            return InternalTitle.IsValid &&
                InternalBeginDate.IsValid &&
                InternalEndDate.IsValid;
        }

        public void UpdateMailVisibility()
        {
            // False both for a null collection and for an empty one.
            HasEmails = ReminderTargetMails != null && ReminderTargetMails.Any();
        }

        public void UpdatePhoneVisibility()
        {
            HasPhones = ReminderTargetPhones != null && ReminderTargetPhones.Any();
        }

        /// <summary>
        /// Call after the API values have been assigned, so the editable copies and the flags
        /// reflect them. HasPeriod follows whether a Period is present.
        /// </summary>
        public void FillInternalValues()
        {
            HasPeriod = Period != null;
            UpdateMailVisibility();
            UpdatePhoneVisibility();
            InternalTitle.Value = this.Header;
            // A value whose time of day is 14:30 becomes its date at midnight plus the TimeSpan
            // 14:30. When BeginTime is null, the internal begin fields keep whatever they held.
            if (BeginTime.HasValue)
            {
                InternalBeginDate.Value = BeginTime.Value.Date;
                InternalBeginTime.Value = BeginTime.Value.TimeOfDay;
            }
            if (EndTime.HasValue)
            {
                InternalEndDate.Value = EndTime.Value.Date;
                InternalEndTime.Value = EndTime.Value.TimeOfDay;
            }
            if (PeriodEndTime.HasValue)
            {
                InternalPeriodEndDate.Value = PeriodEndTime.Value.Date;
                InternalPeriodEndTime.Value = PeriodEndTime.Value.TimeOfDay;
            }
        }

        /// <summary>
        /// Changes this instance in place and returns it rather than a copy. The returned object
        /// still carries its UI and validation members, which are excluded from the JSON.
        /// </summary>
        public TaskDetailDto GetTaskForPost()
        {
            Header = InternalTitle.Value;
            // A date and a time are added together. A date without a time gives that date at
            // midnight, and a time without a date gives null.
            BeginTime = InternalBeginDate.Value.HasValue && InternalBeginTime.Value.HasValue ? InternalBeginDate.Value.Value.Add(InternalBeginTime.Value.Value) : InternalBeginDate.Value;
            EndTime = InternalEndDate.Value.HasValue && InternalEndTime.Value.HasValue ? InternalEndDate.Value.Value.Add(InternalEndTime.Value.Value) : InternalEndDate.Value;
            // The period end is sent only while HasPeriod is set. Otherwise it is cleared, even if
            // an end date was entered earlier.
            if (HasPeriod)
            {
                PeriodEndTime = InternalPeriodEndDate.Value.HasValue && InternalPeriodEndTime.Value.HasValue ? InternalPeriodEndDate.Value.Value.Add(InternalPeriodEndTime.Value.Value) : InternalPeriodEndDate.Value;
            }
            else
            {
                PeriodEndTime = null;
            }
            return this;
        }
    }
}
