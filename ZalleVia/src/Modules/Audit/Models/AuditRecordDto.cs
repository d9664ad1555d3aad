/*
 * Holds an audit record in two forms: plain fields that are serialized, and ValidatableProperty
 * fields marked JsonIgnore that the page binds and validates. FillInternalValues copies plain into
 * validated after a load. FillPostValues copies validated back into plain before a create or
 * update. IsValid gates the submit.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System;

namespace ZalleVia.Modules.Audit.Models
{
    public class AuditRecordDto
    {
        public string ExternalId { get; set; }
        public DateTime Date { get; set; }
        public string FormExternalId { get; set; }
        public string FormName { get; set; }
        public string Subject { get; set; }
        public string SupervisorExternalId { get; set; }
        public string SupervisorName { get; set; }
        public string Description { get; set; }
        public string Participant { get; set; }
        public int Result { get; set; }
        [JsonIgnore]
        public ValidatableProperty<DateTime?> InternalDate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalAuditFormId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalSubject { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalSupervisorId { get; set; }
        /// <summary>
        /// The date defaults to the current time. Form, subject and supervisor start without a
        /// value and get a required rule in AddValidations.
        /// </summary>
        public AuditRecordDto()
        {
            InternalDate = new ValidatableProperty<DateTime?>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalAuditFormId = new ValidatableProperty<string>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalSubject = new ValidatableProperty<string>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalSupervisorId = new ValidatableProperty<string>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
            InternalDate.Value = DateTime.Now;

            AddValidations();
        }
        /// <summary>
        /// Only form, subject and supervisor get a not-null-or-empty rule; InternalDate gets none
        /// in this class.
        /// </summary>
        public void AddValidations()
        {
            InternalAuditFormId.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.AuditRecordDto_FormSecmenizGerekmektedir });
            InternalSubject.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.AuditRecordDto_KonuGirmenizGerekmektedir });
            InternalSupervisorId.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = AppResources.AuditRecordDto_DenetleyenKisiSecmenizGerekmektedir });
        }
        public void ValidateFields()
        {
            InternalDate.Validate();
            InternalAuditFormId.Validate();
            InternalSubject.Validate();
            InternalSupervisorId.Validate();
        }
        /// <summary>
        /// Validates all four fields first, so each shows its current message, then returns true
        /// only when all four pass.
        /// </summary>
        public bool IsValid()
        {
            ValidateFields();
            return InternalDate.IsValid && InternalAuditFormId.IsValid && InternalSubject.IsValid && InternalSupervisorId.IsValid;
        }
        /// <summary>
        /// Copies only when InternalDate has a value. With a null date nothing is copied, including
        /// form, subject and supervisor, and the plain fields keep their old values. Returns this
        /// so it can be passed straight to a service call.
        /// </summary>
        public AuditRecordDto FillPostValues()
        {
            if (InternalDate.Value.HasValue)
            {
                Date = InternalDate.Value.Value;
                FormExternalId = InternalAuditFormId.Value;
                Subject = InternalSubject.Value;
                SupervisorExternalId = InternalSupervisorId.Value;
            }
            return this;
        }
        /// <summary>
        /// Overwrites all four validated values, including the default date, with the loaded plain
        /// fields.
        /// </summary>
        public AuditRecordDto FillInternalValues()
        {
            InternalDate.Value = Date;
            InternalAuditFormId.Value = FormExternalId;
            InternalSubject.Value = Subject;
            InternalSupervisorId.Value = SupervisorExternalId;
            return this;
        }
    }
}
