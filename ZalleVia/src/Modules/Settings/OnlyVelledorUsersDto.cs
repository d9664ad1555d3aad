/*
 * A settings object that shows which base URL configuration the app uses, alongside the version,
 * tokens and login id. It also lets the user switch configuration. The constructor reads current
 * values from SettingsManager and LoginProvider and blocks on a network check that controls
 * whether the picker shows. Setting SelectedConfiguration to a different entry calls
 * SettingsManager.ChangeBaseUrl and refreshes BaseUrl.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using ZalleVia.Helper;

namespace ZalleVia.Modules.Settings
{
    public class OnlyVelledorUsersDto : BindableBase
    {       
        public OnlyVelledorUsersDto()
        {
            
            var baseUrlType = SettingsManager.BaseUrlType;
           
            BaseUrl = baseUrlType.ToString();

            // The constructor blocks until CheckLocalNetwork finishes, and any exception it throws
            // surfaces here.
            var task = Task.Run(async () => await HttpClientExtensions.CheckLocalNetwork());
            task.GetAwaiter().GetResult();
            ShowPicker = task.Result;

            Version = SettingsManager.ApplicationVersion;
            AccessToken = LoginProvider.GetAccessToken();
            RefreshToken = LoginProvider.GetRefreshToken();
            LoginId = LoginProvider.GetUser()?.LoginId;

            baseUrlType = SettingsManager.BaseUrlType;
            // Any value other than Alpha or Beta falls back to the Release entry, Id 2.
            SelectedConfiguration = baseUrlType switch
            {
                BaseUrlType.Alpha => new () { Id = 0, Value = "Alpha"},
                BaseUrlType.Beta => new() { Id = 1, Value = "Beta" },
                BaseUrlType.Release => new() { Id = 2, Value = "Release" },
                _ => new() { Id = 2, Value = "Release"},
            };        
        }

        public string Version { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public int? LoginId { get; set; }

        /// <summary>
        /// These Ids match the ones the constructor's switch produces, so a picker item lines up
        /// with SelectedConfiguration by Id.
        /// </summary>
        public List<KeyValueDto> Configuration { get; set; } = new () {
            new() { Id = 0, Value = "Alpha" },
            new() { Id = 1, Value = "Beta" },
            new() { Id = 2, Value = "Release" }
        };
        
        private bool _showPicker;
        public bool ShowPicker
        {
            get { return _showPicker; }
            set
            {
                _showPicker = value; 
                OnPropertyChanged(nameof(ShowPicker));
            }
        }

        private string _baseUrl;
        public string BaseUrl
        {
            get { return _baseUrl; }
            set
            {
                _baseUrl = value;
                OnPropertyChanged(nameof(BaseUrl));
            }
        }
        

        private KeyValueDto _selectedConfiguration;


        public KeyValueDto SelectedConfiguration
        {
            get { return _selectedConfiguration; }
            set
            {
                // The constructor's first assignment finds the backing field null, so it never
                // calls ChangeBaseUrl. Null or same-Id selections are stored without any change.
                if (value != null && _selectedConfiguration!=null && _selectedConfiguration.Id != value.Id)
                {                    
                    // The cast relies on each entry's Id equalling the BaseUrlType value; for
                    // example, picking Id 0 after Id 2 requests (BaseUrlType)0.
                    SettingsManager.ChangeBaseUrl((BaseUrlType)value.Id);
                    // BaseUrl is read back from SettingsManager rather than from the chosen entry.
                    BaseUrl = SettingsManager.BaseUrlType.ToString();
                }
                _selectedConfiguration = value;
                OnPropertyChanged(nameof(SelectedConfiguration));
            }
        }
    }
}
