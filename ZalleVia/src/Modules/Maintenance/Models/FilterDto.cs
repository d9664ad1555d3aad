/*
 * One option in the maintenance filter popup: an Id, a display text, and an IsSelected flag that
 * raises change notifications so bound views update.
 */
using ZalleVia.Core.Base;

namespace ZalleVia.Modules.Maintenance.Models
{
    public class FilterDto : BindableBase, ISelectable
    {
        private bool _isSelected;
        public int Id { get; set; }
        public string Text { get; set; }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
