/*
 * Pairs a name with a value. Its selection flag raises a property change on every set, even when
 * the value is unchanged.
 */
using ZalleVia.Core.Base;
using Newtonsoft.Json;

namespace ZalleVia.Entities
{
    public class NameValueDto : BindableBase, ISelectable
    {
        [JsonIgnore]
        private bool _isSelected;

        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
