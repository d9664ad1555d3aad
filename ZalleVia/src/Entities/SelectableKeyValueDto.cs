using ZalleVia.Core.Base;

namespace ZalleVia.Entities
{
    /// <summary>
    /// A KeyValueDto that can be picked in a list. Every set of IsSelected raises a change notice.
    /// </summary>
    public class SelectableKeyValueDto : KeyValueDto, ISelectable, System.ComponentModel.INotifyPropertyChanged
    {
        private bool _isSelected;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
