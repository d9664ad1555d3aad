/*
 * Backs the page for creating or editing a single control question and its list of answers. Either
 * constructor sets Question before calling Init, because Init picks SelectedQuestionType from
 * Question.Type, and that property's setter writes the type back onto Question. The commands then
 * change Question.Answers, keeping their Index values numbered 1 to n. On save or delete they send
 * the question, or its ExternalId, as an Event message and close the modal.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.ControlList
{
    public class ControlQuestionCreateViewModel : BaseViewModel
    {
        #region Fields

        private QuestionDto _question;
        private KeyValueDto _selectedQuestionType;

        private bool _isUpdate;
        private string _pageTitle;

        #endregion

        public List<KeyValueDto> QuestionTypes { get; set; }
        public QuestionDto Question
        {
            get { return _question; }
            set
            {
                _question = value;
                OnPropertyChanged(nameof(Question));
            }
        }
        public KeyValueDto SelectedQuestionType
        {
            get { return _selectedQuestionType; }
            set
            {
                _selectedQuestionType = value;
                // Id 0 maps to Selection and any other Id maps to MultiSelection, so Question must
                // already be set when this runs.
                Question.Type = SelectedQuestionType.Id == 0 ? QuestionType.Selection : QuestionType.MultiSelection;
                OnPropertyChanged(nameof(SelectedQuestionType));
            }
        }
        public bool IsUpdate
        {
            get { return _isUpdate; }
            set { _isUpdate = value; OnPropertyChanged(nameof(IsUpdate)); }
        }
        public string PageTitle
        {
            get { return _pageTitle; }
            set { _pageTitle = value; OnPropertyChanged(nameof(PageTitle)); }
        }
        public ICommand DeleteAnswerCommand { get; set; }
        public ICommand CreateAnswerCommand { get; set; }
        public ICommand DeleteQuestionCommand { get; set; }
        public ICommand SaveQuestionCommand { get; set; }
        public ICommand PopupModalCommand { get; set; }
        public ControlQuestionCreateViewModel(Page currentPage) : base(currentPage)
        {
            PageTitle = AppResources.ControlQuestionCreateViewModel_KontrolOlustur;
            // A new question starts with two blank answers indexed 1 and 2.
            Question = new QuestionDto
            {
                Answers = new MvvmHelpers.ObservableRangeCollection<AnswerDto>()
                {
                    new AnswerDto{ Index = 1 },
                    new AnswerDto{ Index = 2 }
                }
            };

            Init();
        }

        public ControlQuestionCreateViewModel(Page currentPage, QuestionDto question) : base(currentPage)
        {
            Question = question ?? new QuestionDto();
            PageTitle = AppResources.ControlQuestionCreateViewModel_KontrolDuzenle;
            IsUpdate = true;
            // Renumbers the incoming answers so that their indices start at 1 and have no gaps.
            SetAnswerNumbers();

            Init();
        }

        public void Init()
        {
            QuestionTypes = new List<KeyValueDto>()
            {
                new KeyValueDto{ Id = 0, Value = AppResources.ControlQuestionCreateViewModel_EvetHayir },
                new KeyValueDto{ Id = 1, Value = AppResources.ControlQuestionCreateViewModel_SikliSoru }                
            };

            if (Question != null)
            {
                // The match compares the enum's numeric value with the Ids 0 and 1 listed above.
                SelectedQuestionType = QuestionTypes.FirstOrDefault(x => x.Id == (int)Question.Type);
            }

            InitCommands();
        }

        public override void InitCommands()
        {
            CreateAnswerCommand = new Command(() =>
            {
                Question.Answers.Add(new AnswerDto
                {
                    Index = Question.Answers.Count + 1
                });
            });

            SaveQuestionCommand = new CustomCommand(new System.Action(async () =>
            {
                // A multi-selection question needs at least two answers. With fewer, an error
                // popup is shown and nothing is saved.
                if (Question.Type == QuestionType.MultiSelection)
                {
                    if (Question.Answers.IsNullOrEmpty() || Question.Answers.Count < 2)
                    {
                        await ShowErrorInformationPopup(AppResources.ControlQuestionCreateViewModel_EnAz2Cevap, AppResources.ImageGallery_Tamam);
                        return;
                    }
                }

                if (Question.IsValid())
                {
                    // Only a question that passes IsValid is finalised, sent to the listening page
                    // and then has its modal closed.
                    Question.FillValidates();

                    Event.Send("ControlListCreatePageAddQuestion", Question);

                    PopupModalCommand?.Execute(null);
                }
            }));

            DeleteAnswerCommand = new Command(new Action<object>((e) =>
            {
                // Parameters that are not an AnswerDto are ignored.
                var answer = e as AnswerDto;

                if (answer is not null)
                {
                    Question.Answers.Remove(answer);
                    // Keeps the indices contiguous: deleting answer 2 of 3 turns the old answer 3
                    // into answer 2.
                    SetAnswerNumbers();
                }
            }));

            DeleteQuestionCommand = new CustomCommand(new System.Action(() =>
            {
                Event.Send("ControlListCreatePageDeleteQuestion", Question.ExternalId);

                // PopupModalCommand is read when the command runs, not when it is built, so
                // assigning it last below still works.
                PopupModalCommand?.Execute(null);
            }));

            PopupModalCommand = new CustomCommand(new Action<object>(async (e) =>
            {
                await NavigationManager.PopModalAsync();
            }));
        }

        private void SetAnswerNumbers()
        {
            // The loop runs from 1 so each answer's Index is its zero-based position plus one.
            for (int i = 1; i <= Question.Answers.Count; i++)
            {
                Question.Answers[i - 1].Index = i;
            }
        }
    }
}
