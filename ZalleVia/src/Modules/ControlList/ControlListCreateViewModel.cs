/*
 * Backs a page that either creates a new control list or edits a stored one, chosen by which
 * constructor is used. Both constructors set the title and call Init. Init subscribes to
 * add-question and delete-question messages, creates an empty detail object, builds the commands
 * and, in edit mode, loads the stored list through the service. Messages on those topics replace
 * or append entries in ControlList.ControlQuestions. Save validates the list, then creates or
 * updates it. Save and delete both send a refresh message and go back when they succeed.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Utility;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.ControlList
{
    public class ControlListCreateViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only by the edit constructor and stays null in create mode.
        /// </summary>
        private readonly string ControlListId;
        private ControlListDetailDto _controlList;
        /// <summary>
        /// The setter raises change notification when Init or GetControlList replaces the whole
        /// object; edits inside ControlQuestions do not pass through here.
        /// </summary>
        public ControlListDetailDto ControlList
        {
            get => _controlList;
            set
            {
                _controlList = value;
                OnPropertyChanged(nameof(ControlList));
            }
        }
        private string _pageTitle { get; set; }
        public string PageTitle
        {
            get => _pageTitle;
            set
            {
                _pageTitle = value;
                OnPropertyChanged(nameof(PageTitle));
            }
        }

        private bool _isUpdate { get; set; }
        /// <summary>
        /// True only after the id-taking constructor ran; it decides whether SaveCommand updates or
        /// creates and whether Init loads data.
        /// </summary>
        public bool IsUpdate
        {
            get => _isUpdate;
            set
            {
                _isUpdate = value;
                OnPropertyChanged(nameof(IsUpdate));
            }
        }

        public ICommand CreateQuestionCommand { get; set; }
        public ICommand QuestionDetailCommand { get; set; }
        public ICommand SaveCommand { get; set; }
        public ICommand DeleteCommand { get; set; }

        private readonly IControlListService Service;
        /// <summary>
        /// Create mode: no id is stored and IsUpdate stays false, so Init leaves ControlList empty.
        /// </summary>
        public ControlListCreateViewModel(Page currentPage, IControlListService service) : base(currentPage)
        {
            Service = service;
            PageTitle = AppResources.ControlListCreateViewModel_KontrolListesiOlustur;
            Init();
        }

        /// <summary>
        /// IsUpdate and the id are set before Init runs, because Init reads both to decide whether
        /// to load.
        /// </summary>
        public ControlListCreateViewModel(Page currentPage, IControlListService service, string id) : base(currentPage)
        {
            Service = service;
            ControlListId = id;
            IsUpdate = true;
            PageTitle = AppResources.ControlListCreateViewModel_KontrolListesiDuzenle;
            Init();
        }

        /// <summary>
        /// As async void it cannot be awaited by the constructors, which return before loading
        /// ends; ControlList is an empty object until GetControlList succeeds and replaces it.
        /// </summary>
        public async void Init()
        {
            // Matched by ExternalId: a question with the same id is swapped in at its old
            // position, otherwise the new one goes to the end. Example: with A,B,C and an edited B
            // arriving, B is removed at index 1 and the new B inserted at 1, giving A,B',C. Null
            // questions and questions without ExternalId are ignored.
            Event.Subscribe<QuestionDto>("ControlListCreatePageAddQuestion", question =>
            {
                if (question != null && !string.IsNullOrEmpty(question.ExternalId))
                {
                    var q = ControlList.ControlQuestions.FirstOrDefault(x => x.ExternalId == question.ExternalId);
                    int? index = null;
                    if (q != null)
                    {
                        index = ControlList.ControlQuestions.IndexOf(q);
                        ControlList.ControlQuestions.Remove(q);
                    }
                    if (index != null)
                        ControlList.ControlQuestions.Insert(index.Value, question);
                    else
                        ControlList.ControlQuestions.Add(question);
                }
            });
            // Removes the first question whose ExternalId equals the sent id; an empty or
            // unmatched id changes nothing.
            Event.Subscribe<string>("ControlListCreatePageDeleteQuestion", id =>
            {
                if (!string.IsNullOrEmpty(id))
                {
                    var q = ControlList.ControlQuestions.FirstOrDefault(x => x.ExternalId == id);
                    if (q != null)
                        ControlList.ControlQuestions.Remove(q);
                }
            });
            // The handlers read ControlList when a message arrives, so they act on whichever
            // object is current then.
            ControlList = new ControlListDetailDto();
            InitCommands();
            // Both checks must hold; IsUpdate alone is not enough when an empty id was passed.
            if (IsUpdate && !string.IsNullOrEmpty(ControlListId))
            {
                await LoadData(false,true, GetControlList);
            }
        }

        public override void InitCommands()
        {
            // The tapped item arrives as the command parameter; anything other than a QuestionDto
            // is ignored.
            QuestionDetailCommand = new CustomCommand(async (e) =>
           {
               if (e is QuestionDto question)
               {
                   await NavigationManager.PushModalAsync(new ControlQuestionCreatePage(question), true);
               }
           });
            // Opens an empty question page without any question data.
            CreateQuestionCommand = new CustomCommand(async () =>
            {
                await NavigationManager.PushModalAsync(new ControlQuestionCreatePage(), true);
            });
            DeleteCommand = new CustomCommand(async () =>
            {
                await DeleteControlList();
            });
            // Nothing happens when IsValid fails; with no questions an error popup appears and no
            // request is sent.
            SaveCommand = new CustomCommand(async () =>
             {
                 if (ControlList != null && ControlList.IsValid())
                 {
                     if (ControlList.ControlQuestions.IsNullOrEmpty())
                     {
                         await ShowErrorInformationPopup(AppResources.ControlListCreateViewModel_KontrolEkleyiniz, AppResources.ImageGallery_Tamam);
                         return;
                     }
                     if (IsUpdate)
                         await LoadData(true,false, UpdateControlList);
                     else
                         await LoadData(true, false, CreateControlList);
                 }
             });
        }

        /// <summary>
        /// ControlServiceResult handles the result whatever its outcome; on failure ControlList
        /// keeps the empty object from Init.
        /// </summary>
        public async Task GetControlList()
        {
            var result = await Service.GetControlList(ControlListId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                ControlList = result.Data;
            }
        }

        /// <summary>
        /// Create posts the ToPost form of the list, while UpdateControlList sends the detail
        /// object itself.
        /// </summary>
        public async Task CreateControlList()
        {
            ControlList.FillValidates();
            var result = await Service.CreateControlList(ControlList.ToPost());
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Sent only on success and before navigating back.
                Event.Send("ControlListRefresh");
                await NavigationManager.GoBack();
            }
        }

        public async Task UpdateControlList()
        {
            ControlList.FillValidates();
            var result = await Service.UpdateControlList(ControlList);
            await ControlServiceResult(result);
            if (result.Success)
            {
                Event.Send("ControlListRefresh");
                await NavigationManager.GoBack();
            }
        }

        /// <summary>
        /// Uses the id given to the edit constructor.
        /// </summary>
        public async Task DeleteControlList()
        {
            var result = await Service.DeleteControlList(ControlListId);
            await ControlServiceResult(result);
            if (result.Success)
            {
                Event.Send("ControlListRefresh");
                await NavigationManager.GoBack();
            }
        }
    }
}
