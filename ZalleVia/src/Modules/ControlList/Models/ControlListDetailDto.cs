/*
 * Holds an editable control list made of a validated title and its bindable questions. The Title
 * setter feeds InternalTitle, which IsValid checks. FillValidates copies that value back and
 * clears the identifiers of questions marked new. ToPost maps the whole tree into a post payload
 * that carries only titles, required flags, types and answer titles.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using MvvmHelpers;
using Newtonsoft.Json;
using System.Linq;

namespace ZalleVia.Modules.ControlList.Models
{
    public class ControlListDetailDto : BindableBase, ISelectable
    {
        public string ExternalId { get; set; }

        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                InternalTitle.Value = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public ObservableRangeCollection<QuestionDto> ControlQuestions { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalTitle { get; set; }

        private bool _isSelected;

        [JsonIgnore]
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public ControlListDetailDto()
        {
            InternalTitle = new ValidatableProperty<string>();
            ControlQuestions = new ObservableRangeCollection<QuestionDto>();
            AddValidations();
        }

        private void AddValidations()
        {
            InternalTitle.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.ControlListDetailDto_LutfenListeAdiGiriniz });
        }

        public bool IsValid()
        {
            InternalTitle.Validate();

            return InternalTitle.IsValid;
        }

        public void FillValidates()
        {
            Title = InternalTitle.Value;

            // This only has an effect if it runs after the questions' own FillValidates, because
            // that is where IsNew and a generated ExternalId are set.
            if (ControlQuestions != null && ControlQuestions.Any())
            {
                foreach (var item in ControlQuestions)
                {
                    if (item.IsNew)
                    {
                        item.ExternalId = null;
                    }
                }
            }
        }

        /// <summary>
        /// Select dereferences ControlQuestions and each question's Answers, so both must be
        /// non-null; the constructors start them as empty collections. External ids are not copied,
        /// so the payload describes content only.
        /// </summary>
        public ControlListPostDto ToPost()
        {
            return new ControlListPostDto
            {
                Title = Title,
                ControlQuestions = ControlQuestions.Select(x => new QuestionPostDto
                {
                    Title = x.Title,
                    IsRequired = x.IsRequired,
                    Type = x.Type,
                    Answers = x.Answers.Select(y => new AnswerPostDto
                    {
                        Title = y.Title
                    }).ToList()
                }).ToList()
            };
        }
    }
}
