/*
 * Describes one audit question as received and sent, plus client-only display state marked
 * JsonIgnore. AuditDto.FillQuestionNumbers sets QuestionNumber and InternalRatedValue, and
 * AuditDto.FillComments copies the rating back to RatedValue.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.CustomControls;
using ZalleVia.Entities;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZalleVia.Modules.Audit.Models
{
    public class AuditQuestionDto : BindableBase
    {
        private int? _ratedValue;
        private int _maxValue;
        private int _questionNumber;
        public string ExternalId { get; set; }
        public string FormExternalId { get; set; }
        public string Question { get; set; }
        public QuestionType Type { get; set; }
        public List<AuditOptionDto> AuditFormOptions { get; set; }
        public string Comment { get; set; }
        public bool HasComment { get; set; }
        public bool HasPhoto { get; set; }
        public List<ImageUrlItem> ImageUrls { get; set; }
        public List<ImageItem> Images { get; set; }
        public string SelectedValue { get; set; }
        /// <summary>
        /// Nullable on the wire. The editable value lives in InternalRatedValue, where a null
        /// rating is seeded as 0.
        /// </summary>
        public int? RatedValue { get => _ratedValue; set { _ratedValue = value; OnPropertyChanged("RatedValue"); } }
        public int MaxValue { get => _maxValue; set { _maxValue = value; OnPropertyChanged("MaxValue"); } }
        [JsonIgnore]
        public bool IsComment => Type == QuestionType.Comment;
        [JsonIgnore]
        public int QuestionNumber { get => _questionNumber; set { _questionNumber = value; OnPropertyChanged("QuestionNumber"); } }
        [JsonIgnore]
        public bool IsSubCommentVisible => HasComment;
        /// <summary>
        /// Radio questions allow one choice; every other type allows several.
        /// </summary>
        [JsonIgnore]
        public RepeaterSelectionMode SelectionMode => Type == QuestionType.Radio ? RepeaterSelectionMode.Single : RepeaterSelectionMode.Multiple;
        /// <summary>
        /// Created with both message flags false, and no validation rule is added to it in this
        /// class.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<int> InternalRatedValue { get; set; } = new ValidatableProperty<int>(showValidationMessageAfterFirstChange: false, showValidationMessageJustWhenFocused: false);
    }
}
