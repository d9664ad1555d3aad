/*
 * A lightweight list entry with an id and a display name; IsSelected raises change notifications
 * for binding and is left out of JSON.
 */
using ZalleVia.Core.Base;

using Newtonsoft.Json;

namespace ZalleVia.Modules.ControlList.Models
{
    public class ControlListDto : BindableBase, ISelectable
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }

        private bool _isSelected;
        [JsonIgnore]
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }

    }
}
