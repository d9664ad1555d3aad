/*
 * Pairs a question's text with the answer given and a required flag; Index only numbers rows for
 * display, raises change notifications and is excluded from JSON.
 */
using ZalleVia.Core.Base;

using Newtonsoft.Json;

namespace ZalleVia.Modules.ControlList.Models
{
    public class QuestionResponseDto : BindableBase
    {
        private int _index;

        public string Question { get; set; }
        public string Answer { get; set; }
        public bool IsRequired { get; set; }

        [JsonIgnore]
        public int Index
        {
            get => _index;
            set
            {
                _index = value;
                OnPropertyChanged();
            }
        }
    }
}
