using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.ForceUpdate;
using ZalleVia.Modules.Login;
using ZalleVia.Utility;
using Xamarin.Forms;

namespace ZalleVia.Modules.Unavailable
{
    /// <summary>
    /// View model for the maintenance screen; its only action re-queries the service and either
    /// restarts the app or apologises.
    /// </summary>
    public class ServiceUnavailablePageViewModel : BaseViewModel
    {
        #region Dependencies
        private readonly IForceUpdateService Service;
        #endregion

        public ICommand CheckApiCommand { get; set; }

        public ServiceUnavailablePageViewModel(Page currentPage, IForceUpdateService service) : base(currentPage)
        {
            Service = service;
            Init();
        }

        public void Init()
        {
            InitCommands();
        }

        public override void InitCommands()
        {
            // Wraps CheckApi in LoadData; the true/false flags are passed through as LoadData
            // defines them.
            CheckApiCommand = new CustomCommand(async () => await LoadData(true, false, CheckApi));
        }

        public async Task CheckApi()
        {
            var result = await Service.ForceUpdate();

            if (result.Success)
            {
                // Success replaces the whole navigation root with a fresh startup page instead of
                // pushing, so the user cannot go back to this screen. It is set at once, as App
                // sets it, so that the login page it chooses while being built comes after it.
                Application.Current.MainPage = new AppStartupPage(null);
            }
            else
            {
                // Waits five seconds before the apology toast, which then shows for three seconds.
                await Task.Delay(5000);
                ShowSuccessToast(AppResources.SorryStillUnder_UzgunuzBakim, TimeSpan.FromMilliseconds(3000));
            }
        }
    }
}
