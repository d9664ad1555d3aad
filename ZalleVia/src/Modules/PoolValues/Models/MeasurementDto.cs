/*
 * Holds one measured parameter and keeps its nullable Value paired with a ValidatableProperty that
 * the form can bind to. Setting Value pushes the number into InternalValue, and InternalValue's
 * change callback writes edits back into Value, so the serialized Value follows what was entered.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using Newtonsoft.Json;

namespace ZalleVia.Modules.PoolValues.Models
{
    public class MeasurementDto : BindableBase
    {
        private string _name;
        private decimal? _value;

        public string ExternalId { get; set; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public decimal? Value
        {
            get => _value;
            set
            {
                _value = value;
                InternalValue.Value = _value;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Kept out of JSON, so only ExternalId, Name and Value are serialized.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<decimal?> InternalValue { get; set; }

        public MeasurementDto()
        {
            // Both constructor flags are false. The callback routes changes made through the
            // wrapper back into the Value setter.
            InternalValue = new ValidatableProperty<decimal?>(false, false)
            {
                ValueChangedCallBack = e => { Value = e; }
            };
        }
    }
}
