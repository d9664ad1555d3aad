/*
 * Selectable campaign category with an external id and a name; setting IsSelected raises a change
 * notification every time, even when the value is the same.
 */
using ZalleVia.Core.Base;

namespace ZalleVia.Modules.SpecialOffers.Models
{
    public class CampaignCategoryDto : BindableBase, ISelectable
    {
        private bool _isSelected;

        public string ExternalId { get; set; }
        public string Name { get; set; }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
