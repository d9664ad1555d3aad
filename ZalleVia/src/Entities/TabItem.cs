/*
 * A tab entry with an index and a title. Only IsSelected notifies bindings, and it raises a change
 * on every set, even when unchanged.
 */
using ZalleVia.Core.Base;
using System.ComponentModel;

namespace ZalleVia.Entities
{
    public class TabItem : BindableBase, ISelectable, INotifyPropertyChanged
    {
        private bool _isSelected;

        public int Index { get; set; }

        public string Title { get; set; }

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
