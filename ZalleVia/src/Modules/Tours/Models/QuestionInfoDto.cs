/*
 * Bindable question model that holds its answers and the current choice. SelectedAnswer and IsLeft
 * are left out of JSON. FillSelectedAnswer rebuilds the choice from the answers' IsSelected flags.
 */
using System.Linq;
using ZalleVia.Core.Base;
using ZalleVia.Modules.ControlList.Models;
using MvvmHelpers;
using Newtonsoft.Json;

namespace ZalleVia.Modules.Tours.Models
{
    public class QuestionInfoDto : BindableBase
    {
        private ObservableRangeCollection<AnswerDto> _answers;
        
        private AnswerDto _selectedAnswer;

        private bool? _isLeft;
        
        public string ExternalId { get; set; }
        public string Title { get; set; }
        public QuestionType Type { get; set; }
        public bool IsRequired { get; set; }
        public ObservableRangeCollection<AnswerDto> Answers
        {
            get => _answers;
            set => SetProperty(ref _answers, value);
        }
        
        [JsonIgnore]
        public AnswerDto SelectedAnswer
        {
            get => _selectedAnswer;
            set
            {
                _selectedAnswer = value;

                // For multi-selection questions, setting a choice rewrites every answer's
                // IsSelected so that only the assigned answer is marked. Answers must be non-null
                // in that case.
                if (Type == QuestionType.MultiSelection)
                {
                    foreach (var item in Answers)
                    {
                        item.IsSelected = item == _selectedAnswer ? true : false;
                    }
                }
                
                OnPropertyChanged();
            }
        }
        
        [JsonIgnore]
        public bool? IsLeft
        {
            get => _isLeft;
            set => SetProperty(ref _isLeft, value);
        }

        public void FillSelectedAnswer()
        {
            if (Answers != null && Answers.Any())
            {
                SelectedAnswer = Answers.FirstOrDefault(x => x.IsSelected);

                // Selection questions map to a two-way toggle. If the first answer is selected,
                // IsLeft becomes true; if the second is, it becomes false. If both are flagged,
                // false wins. If neither is, IsLeft keeps its value. At least two answers must
                // exist here.
                if (Type == QuestionType.Selection)
                {
                    if (Answers[0].IsSelected)
                        IsLeft = true;
                    if (Answers[1].IsSelected)
                        IsLeft = false;
                }
            }
        }
    }
}
