/*
 * Loads one control point activity by id through the injected service and exposes it to a bound
 * page, together with a flag for whether it has question responses. The constructor sets up the
 * close command and then starts the load without awaiting it, so the properties fill in after
 * construction returns.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Modules.ControlList.Models;
using ZalleVia.Modules.ControlPoints.Models;
using ZalleVia.Utility;

namespace ZalleVia.Modules.ControlPoints
{
    public class ControlPointActivityViewModel : BaseViewModel
    {
        private readonly string ControlPointActivityId;
        private bool _hasQuestions;
        private ControlPointActivityDto _controlPointActivity;
        private readonly IControlPointsService Service;

        public bool HasQuesitons
        {
            get { return _hasQuestions; }
            set
            {
                _hasQuestions = value;
                OnPropertyChanged("HasQuesitons");
            }
        }

        public ControlPointActivityDto ControlPointActivity
        {
            get { return _controlPointActivity; }
            set
            {
                _controlPointActivity = value;
                OnPropertyChanged("ControlPointActivity");
            }
        }

        #region commands

        public System.Windows.Input.ICommand CloseCommand { get; set; }

        #endregion

        /// <summary>
        /// InitCommands runs before Init, so CloseCommand already exists while the load is still
        /// pending.
        /// </summary>
        public ControlPointActivityViewModel(Xamarin.Forms.Page currentPage, string id, IControlPointsService service) : base(currentPage)
        {
            Service = service;
            ControlPointActivityId = id;
            InitCommands();
            Init();
        }

        private async void Init()
        {
            await LoadData(false, true, GetControlPointActivity);
        }

        public override void InitCommands()
        {
            base.InitCommands();
            CloseCommand = new CustomCommand(async () => { await NavigationManager.PopModalAsync(); });
        }

        public async System.Threading.Tasks.Task GetControlPointActivity()
        {
            var result = await Service.GetControlPointActivity(ControlPointActivityId);
            // The result is passed to ControlServiceResult before it is checked. Data is applied
            // only when Success is true and Data is not null; otherwise both properties keep their
            // previous values.
            await ControlServiceResult(result);

            if (result.Success && result.Data != null)
            {
                // Question numbers are filled before the assignment, so the change notification
                // publishes data that is already numbered.
                result.Data.FillQuestionNumbers();
                ControlPointActivity = result.Data;
                HasQuesitons = !ControlPointActivity.QuestionResponses.IsNullOrEmpty();
            }

        }
    }
}
