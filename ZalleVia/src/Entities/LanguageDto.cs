using ZalleVia.Core.Base;
using System.Globalization;

namespace ZalleVia.Entities
{
    /// <summary>
    /// A language the app offers. CultureCode is used on the device, ExternalCultureCode is sent to
    /// the server.
    /// </summary>
    public class LanguageDto : BindableBase, ISelectable
    {
        private bool _isSelected;

        public int Id { get; set; }

        public string Name { get; set; }

        public string CultureCode { get; set; }

        public string ExternalCultureCode { get; set; }

        public CultureInfo CultureInfo => new CultureInfo(CultureCode);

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
