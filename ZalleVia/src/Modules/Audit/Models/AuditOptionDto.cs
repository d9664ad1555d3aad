/*
 * Selectable option of an audit question. IsSelected raises change notification, and Text returns
 * Option.
 */
using ZalleVia.Core.Base;

namespace ZalleVia.Modules.Audit.Models
{
    public class AuditOptionDto : BindableBase, ISelectable
    {
        private bool _isSelected;
        public string ExternalId { get; set; }
        public string Option { get; set; }
        public string Comment { get; set; }
        public bool IsSelected { get => _isSelected; set { _isSelected = value; OnPropertyChanged("IsSelected"); } }
        public string Text => Option;
    }

}
