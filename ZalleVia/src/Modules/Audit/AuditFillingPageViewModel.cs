/*
 * Drives a step-by-step audit form in which each question sits on its own tab and SelectedTabIndex
 * is the zero-based index of the current one. Progress is the per-question fraction times the
 * one-based tab position. Init loads the audit and the result types, after which Previous and Next
 * move between tabs. Next on the last question opens a result-choice popup bound to this view
 * model, and its save command stores the chosen result and sends the audit to the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.CustomControls;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Audit.Models;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using Xamarin.Forms;

namespace ZalleVia.Modules.Audit
{
    public class AuditFillingPageViewModel: BaseViewModel
    {
        /// <summary>
        /// Both external ids are passed together to the service when the audit is fetched.
        /// </summary>
        private readonly string AuditId;
        private readonly string AuditFormId;
        /// <summary>
        /// Created on the first Next from the last question, then reused so later pushes show the
        /// same popup bound to this view model.
        /// </summary>
        public ChooseAuditResultPopup ChoosePopup;
        /// <summary>
        /// Fraction of the bar one question is worth; it stays 0 when the audit has no questions.
        /// </summary>
        private double ProgressValue { get; set; }
        private double _currentProgressValue;
        public double CurrentProgressValue
        {
            get => _currentProgressValue;
            set
            {
                _currentProgressValue = value;
                OnPropertyChanged(nameof(CurrentProgressValue));
            }
        }
        
        private AuditDto _currentAudit;
        public AuditDto CurrentAudit
        {
            get => _currentAudit;
            set
            {
                _currentAudit = value;
                OnPropertyChanged(nameof(CurrentAudit));
            }
        }
        
        private int _selectedTabIndex;
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                _selectedTabIndex = value;
                OnPropertyChanged(nameof(SelectedTabIndex));
            }
        }
        
        private string _nextButtonText;
        public string NextButtonText
        {
            get => _nextButtonText;
            set
            {
                _nextButtonText = value;
                OnPropertyChanged(nameof(NextButtonText));
            }
        }
        public ObservableRangeCollection<KeyValueDto> ResultTypes { get; set; }
        private KeyValueDto _selectedResultType;

        public KeyValueDto SelectedResultType
        {
            get => _selectedResultType;
            set
            {
                _selectedResultType = value;
                OnPropertyChanged(nameof(SelectedResultType));
            }
        }
        
        private bool _isSaving;

        public bool IsSaving
        {
            get { return _isSaving; }
            set
            {
                _isSaving = value;
                OnPropertyChanged(nameof(IsSaving));
            }
        }
        
        #region Commands

        public ICommand PreviousCommand { get; set; }
        public ICommand NextCommand { get; set; }
        public ICommand SaveAuditCommand { get; set; }
        
        #endregion
        private readonly IAuditService Service;
        public AuditFillingPageViewModel(Page currentPage, string auditExternalId, string auditFormExternalId,
            IAuditService service) : base(currentPage)
        {
            AuditId = auditExternalId;
            AuditFormId = auditFormExternalId;
            Service = service;
            NextButtonText = AppResources.AuditFillingPageViewModel_Sonraki;
            CurrentAudit = new AuditDto();
            ResultTypes = new ObservableRangeCollection<KeyValueDto>();
            Init();
        }

        /// <summary>
        /// Runs as async void from the constructor, so its caller does not wait for loading to
        /// finish.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, GetAudit, GetAuditResultType);
            if (CurrentAudit?.AuditFormQuestions != null && CurrentAudit.AuditFormQuestions.Any())
            {
                // With 4 questions this is 0.25, so tab 0 shows 0.25 and the last tab (3) shows
                // 1.0.
                ProgressValue = 1 / (double) CurrentAudit.AuditFormQuestions.Count;
            }
            CurrentProgressValue = ProgressValue * (SelectedTabIndex + 1);
            SetNextButtonText();
        }

        public override void InitCommands()
        {
            // On the first tab, Previous leaves the page instead of moving to another tab.
            PreviousCommand = new CustomCommand(async () =>
            {
                if (SelectedTabIndex > 0)
                {
                    SelectedTabIndex--;
                    CurrentProgressValue = ProgressValue * (SelectedTabIndex + 1);
                }
                else
                {
                    await NavigationManager.GoBack();
                }

                SetNextButtonText();
            });
            NextCommand = new CustomCommand(async () =>
            {
                // Index 2 of 3 questions reaches this branch: the result is preselected and the
                // popup opens, while the next check keeps the index at 2.
                if (SelectedTabIndex+1 == CurrentAudit.AuditFormQuestions.Count)
                {
                    // Preselects the audit's stored result when one matches, otherwise the first
                    // loaded type; it is null if no types were loaded.
                    SelectedResultType = ResultTypes.FirstOrDefault(x => x.Id == CurrentAudit.Result) ??
                                         ResultTypes.FirstOrDefault();
                    if (ChoosePopup == null)
                    {
                        ChoosePopup = new ChooseAuditResultPopup {BindingContext = this};
                    }
                    await CurrentPage.Navigation.PushPopupAsync(ChoosePopup);
                }
                if (SelectedTabIndex + 1 < CurrentAudit.AuditFormQuestions.Count)
                {
                    SelectedTabIndex++;
                    CurrentProgressValue = ProgressValue * (SelectedTabIndex + 1);
                }

                SetNextButtonText();
            });
            // Bound from the popup, which receives this view model as its BindingContext.
            SaveAuditCommand = new CustomCommand(async () =>
            {
                await LoadData(true, true, SaveAudit);
            });
        }

        private void SetNextButtonText()

        {
            if (CurrentAudit !=null && CurrentAudit.AuditFormQuestions != null &&
                CurrentAudit.AuditFormQuestions.Any())
            {
                if (SelectedTabIndex+1 == CurrentAudit.AuditFormQuestions.Count )
                {
                    NextButtonText = AppResources.AuditFillingPageViewModel_Tamamla;
                }
                // The last tab gets the Tamamla text and every other tab gets Sonraki; with no
                // questions the text is left unchanged.
                NextButtonText = CurrentAudit.AuditFormQuestions.Count == SelectedTabIndex+1
                    ? AppResources.AuditFillingPageViewModel_Tamamla
                    : AppResources.AuditFillingPageViewModel_Sonraki;
            }
        }

        public async Task GetAudit()
        {
            ServiceResult<AuditDto> result = await Service.GetAudit(AuditId,AuditFormId);
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                CurrentAudit = result.Data;
                // Numbering runs right after loading, before the form is displayed from the new
                // audit.
                CurrentAudit.FillQuestionNumbers();
            }
            
        }
       

        /// <summary>
        /// IsSaving is set back to false after the save whether or not the service reports success.
        /// </summary>
        public async Task SaveAudit()
        {
            IsSaving = true;
            // The chosen result is copied onto the audit before sending, so the service receives
            // it together with the comments gathered by FillComments.
            CurrentAudit.Result = SelectedResultType.Id;
            ServiceResult<object> result = await Service.SaveAudit(CurrentAudit.FillComments());
            await ControlServiceResult(result);
            if (result.Success )
            {
                // On success all popups are closed first, then the result page is opened with the
                // audit's date, name and chosen result, cast to AuditResultType.
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await NavigationManager.NavigateTo(new AuditResultPage(new AuditResultDto
                {
                    Date = CurrentAudit.Date,
                    Subject = CurrentAudit.Name,
                    ResultTypeName = SelectedResultType.Value,
                    Result = (AuditResultType) SelectedResultType.Id
                }), true);
                // Removes one page from the custom navigation stack, and only when the main page
                // is a CustomNavigationPage.
                if (Application.Current.MainPage is CustomNavigationPage customNavigationPage)
                customNavigationPage.RemoveLastPageByCount(1);
            }
            IsSaving = false;
        }
        public async Task GetAuditResultType()
        {
            ServiceResult<List<KeyValueDto>> result = await Service.GetAuditResultTypes();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // Appends rather than replaces, so each call adds the loaded types after any
                // already present.
                ResultTypes.AddRange(result.Data, NotifyCollectionChangedAction.Add);
            }
        }
    }
    
}
