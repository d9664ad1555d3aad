/*
 * Holds the criteria for filtering tickets. BeginDate and EndDate are validatable dates. EndDate
 * is checked against BeginDate's current value through a shared DateTimeCompareRule.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System;

namespace ZalleVia.Modules.Ticket
{
    public class TicketFilterDto : BindableBase
    {
        /// <summary>
        /// These backing fields are public, so writing them directly skips the SetProperty change
        /// notification that the matching properties raise.
        /// </summary>
        public BlockDto _selectedBlock;
        public string _assignedPersonel;
        public string _apartmentName;
        public string AssignedPersonnelExternalId { get; set; }
        public string ApartmentExternalId { get; set; }
        public KeyValueDto Status { get; set; }
        public ValidatableProperty<DateTime?> BeginDate { get; set; }
        public ValidatableProperty<DateTime?> EndDate { get; set; }

        private bool _isNotCompleted;

        public BlockDto SelectedBlock
        {
            get => _selectedBlock;
            set => this.SetProperty(ref _selectedBlock, value);
        }
        public string AssignedPersonel
        {
            get => _assignedPersonel;
            set => this.SetProperty(ref _assignedPersonel, value);
        }
        public string ApartmentName
        {
            get => _apartmentName;
            set => this.SetProperty(ref _apartmentName, value);
        }

        public bool IsNotCompleted
        {
            get => _isNotCompleted;
            set => this.SetProperty(ref _isNotCompleted, value);
        }
        public TicketFilterDto()
        {
            BeginDate = new ValidatableProperty<DateTime?>(true, false);
            EndDate = new ValidatableProperty<DateTime?>();

            AddValidations();
        }
        private void AddValidations()
        {
            // CompareValue starts from BeginDate.Value when the filter is built. After that,
            // BeginDate's callback overwrites it on every change.
            var compareRule = new DateTimeCompareRule<DateTime?>
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = BeginDate.Value,
            };
            // This replaces any ValueChangedCallBack that BeginDate already had. For example, once
            // BeginDate is set to a day, the next EndDate.Validate compares against that day.
            BeginDate.ValueChangedCallBack = e =>
            {
                compareRule.CompareValue = e;
            };
            EndDate.Validations.Add(compareRule);
        }

        /// <summary>
        /// Both dates are validated before either result is read, so both messages can appear
        /// together.
        /// </summary>
        public bool ValidateFields()
        {
            BeginDate.Validate();
            EndDate.Validate();

            return BeginDate.IsValid && EndDate.IsValid;
        }
    }
}
