/*
 * Models one editable question whose Type drives its answers and its validation. Title mirrors
 * into InternalTitle. Setting Type recomputes HasMultiSelection, and SelectedAnswer keeps the
 * answers' flags in step for multi-selection questions. IsValid checks the title and, for
 * non-Selection types, every answer. FillValidates pushes validated values back and gives unsaved
 * questions a generated ExternalId, and FillSelectedAnswer restores SelectedAnswer from the
 * answers' own IsSelected flags.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using ZalleVia.Utility;

using MvvmHelpers;

using Newtonsoft.Json;

using System.Linq;

namespace ZalleVia.Modules.ControlList.Models
{
    public class QuestionDto : BindableBase
    {
        public string ExternalId { get; set; }


        private string _title { get; set; }
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                InternalTitle.Value = value;
                OnPropertyChanged();
            }
        }

        private QuestionType _type { get; set; }
        public QuestionType Type
        {
            get => _type;
            set
            {
                _type = value;
                // A derived flag for bindings: only MultiSelection sets it to true, and any other
                // type resets it to false.
                HasMultiSelection = QuestionType.MultiSelection == value;
                OnPropertyChanged();
            }
        }

        private bool _isRequired { get; set; }
        public bool IsRequired
        {
            get => _isRequired;
            set
            {
                _isRequired = value;
                OnPropertyChanged();
            }
        }

        private ObservableRangeCollection<AnswerDto> _answers { get; set; }
        public ObservableRangeCollection<AnswerDto> Answers
        {
            get => _answers;
            set
            {
                _answers = value;
            }
        }

        [JsonIgnore]
        public bool IsNew { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalTitle { get; set; }

        private AnswerDto _selectedAnswer;

        [JsonIgnore]
        public AnswerDto SelectedAnswer
        {
            get => _selectedAnswer;
            set
            {
                _selectedAnswer = value;
                // For MultiSelection, exactly the chosen answer ends with IsSelected true and
                // every other answer false, and assigning null clears every flag. For other types
                // the setter only stores the reference.
                if (Type == QuestionType.MultiSelection)
                {
                    foreach (var item in Answers)
                    {
                        item.IsSelected = item == _selectedAnswer;
                    }
                }


                OnPropertyChanged();
            }
        }

        private bool _isMultiSelection { get; set; }

        [JsonIgnore]
        public bool HasMultiSelection
        {
            get => _isMultiSelection;
            set
            {
                _isMultiSelection = value;
                OnPropertyChanged();
            }
        }

        private bool? _isLeft;

        [JsonIgnore]
        public bool? IsLeft
        {
            get
            {
                return _isLeft;
            }
            set
            {
                SetProperty(ref _isLeft, value);
            }
        }

        public QuestionDto()
        {
            InternalTitle = new ValidatableProperty<string>();
            Answers = new ObservableRangeCollection<AnswerDto>();
            AddValidations();
        }

        private void AddValidations()
        {
            InternalTitle.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.QuestionDto_LutfenSoruGiriniz });
        }

        public bool IsValid()
        {
            InternalTitle.Validate();

            // Selection questions need no answers from the user: they pass, and they get a fixed
            // pair of localized answers below.
            bool isAnswersValid = Type == QuestionType.Selection;

            if (!isAnswersValid)
            {
                isAnswersValid = Answers.Any();
                foreach (var item in Answers)
                {
                    // Every answer must be valid;
                    // with no answers a non-Selection question fails.
                    bool isItemValid = item.IsValid();
                    isAnswersValid &= isItemValid;

                    if (isItemValid)
                    {
                        // Only answers that pass have their title copied back; answers that fail
                        // keep their previous Title.
                        item.FillValidates();
                    }
                }
            }
            else
            {
                // Replaces whatever answers were entered with a fresh pair of fixed localized
                // answers each time IsValid runs on a Selection question.
                Answers = new ObservableRangeCollection<AnswerDto>
                {
                    new AnswerDto {Title = AppResources.BaseViewModel_Evet },
                    new AnswerDto {Title = AppResources.BaseViewModel_Hayir }
                };
            }




            // The non-short-circuit & combines two values that are already computed; for example,
            // an empty title with valid answers yields false.
            return InternalTitle.IsValid & isAnswersValid;
        }

        public void FillValidates()
        {
            if (!Answers.IsNullOrEmpty())
            {
                foreach (var answer in Answers)
                {
                    answer.FillValidates();
                }
            }

            // Marks unsaved questions: an empty ExternalId gets a new GUID and IsNew is set, and
            // ControlListDetailDto.FillValidates later uses IsNew to clear that id.
            if (string.IsNullOrEmpty(ExternalId))
            {
                ExternalId = System.Guid.NewGuid().ToString();
                IsNew = true;
            }

            Title = InternalTitle.Value;
        }

        public void FillSelectedAnswer()
        {
            if (Answers != null && Answers.Any())
            {
                // Picks the first flagged answer, or null if none is flagged; for MultiSelection,
                // the setter then clears every other flag.
                SelectedAnswer = Answers.FirstOrDefault(x => x.IsSelected);
            }
        }
    }
}
