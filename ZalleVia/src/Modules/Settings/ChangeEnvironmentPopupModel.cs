/*
 * Backs a popup where the user picks an environment type (Alpha, Beta or Production) and a
 * channel, then applies the choice to one API or to all of them. Setting SelectedApiType looks up
 * the matching entries in both lists and copies their ids into two validatable ints. Both apply
 * commands check those ints before calling EnvironmentManager. ShouldTokenClear compares the
 * chosen type with the stored environments to detect a move into or out of Alpha. On such a move,
 * the single-API command only shows a warning, while the all-API command logs out first.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Utility;
using MvvmHelpers;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Settings
{
    public class ChangeEnvironmentPopupModel : BindableBase
    {
        private ObservableRangeCollection<KeyValueDto> _environmentTypes;
        private ObservableRangeCollection<KeyValueDto> _channels;
        private KeyValueDto _selectedEnvironmentType;
        private EnvironmentDto _selectedApiType;
        private KeyValueDto _selectedChannel;
        private bool _isRelease;

        public ValidatableProperty<int> InternalEnvironmentType { get; set; }
        public ValidatableProperty<int> InternalChannel { get; set; }
        public ObservableRangeCollection<KeyValueDto> EnvironmentsTypes { get => _environmentTypes; set { _environmentTypes = value; OnPropertyChanged(nameof(EnvironmentsTypes)); } }
        public ObservableRangeCollection<KeyValueDto> Channels { get => _channels; set { _channels = value; OnPropertyChanged(nameof(Channels)); } }
        public KeyValueDto SelectedEnvironmentType
        {
            get => _selectedEnvironmentType; set
            {
                _selectedEnvironmentType = value;
                OnPropertyChanged(nameof(SelectedEnvironmentType));

                // Choosing Production resets the channel to the entry whose Id is 0, or to null if
                // the list has none.
                if (SelectedEnvironmentType.Id == (int)EnvironmentType.Production)
                {
                    SelectedChannel = Channels.FirstOrDefault(x => x.Id == 0);
                }
                // IsRelease is true only for Production.
                IsRelease = SelectedEnvironmentType.Id == (int)EnvironmentType.Production;
            }
        }
        public EnvironmentDto SelectedApiType
        {
            get => _selectedApiType; set
            {
                _selectedApiType = value;
                OnPropertyChanged(nameof(SelectedApiType));
                // The type is matched by Id against the numeric value of the API's Type. Assigning
                // it also runs the Production rule above. Its Id is then copied into
                // InternalEnvironmentType, which ValidateFields checks in place of the selected
                // object.
                SelectedEnvironmentType = EnvironmentsTypes.FirstOrDefault(x => x.Id == (int)SelectedApiType.Type);
                InternalEnvironmentType.Value = SelectedEnvironmentType.Id;

                // The channel comes from the API's own Channel value, overriding any reset made by
                // the Production rule.
                SelectedChannel = Channels.FirstOrDefault(x => x.Id == SelectedApiType.Channel);
                InternalChannel.Value = SelectedChannel.Id;
            }
        }
        public KeyValueDto SelectedChannel { get => _selectedChannel; set { _selectedChannel = value; OnPropertyChanged(nameof(SelectedChannel)); } }
        public bool IsRelease { get => _isRelease; set { _isRelease = value; OnPropertyChanged(nameof(IsRelease)); } }

        public ICommand ChangeEnvironmentCommand { get; set; }
        public ICommand ChangeAllEnvironmentCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        public ChangeEnvironmentPopupModel(IEnumerable<KeyValueDto> channels)
        {
            // Channels is filled before the placeholder selections below, because the
            // SelectedEnvironmentType setter may search it.
            Channels = new ObservableRangeCollection<KeyValueDto>(channels);
            EnvironmentsTypes = new ObservableRangeCollection<KeyValueDto>()
            {
                new KeyValueDto(){ Id = (int)EnvironmentType.Alpha, Value="Alpha" },
                new KeyValueDto(){ Id = (int)EnvironmentType.Beta,Value="Beta" },
                new KeyValueDto(){ Id = (int)EnvironmentType.Production,Value="Production" },
            };
            // Empty placeholders keep the Id reads in the setters from meeting null before an API
            // is chosen.
            SelectedEnvironmentType = new KeyValueDto();
            SelectedChannel = new KeyValueDto();

            InternalEnvironmentType = new ValidatableProperty<int>();
            InternalChannel = new ValidatableProperty<int>();

            InternalEnvironmentType.Validations.Add(new IsNotNullOrEmptyRule<int> { ValidationMessage = "Must choose environment type." });
            InternalChannel.Validations.Add(new IsNotNullOrEmptyRule<int>() { ValidationMessage = "Must choose channel." });

            InitCommands();
        }

        public bool ValidateFields()
        {
            // Both properties are validated before either IsValid is read, so both messages can
            // appear at once.
            InternalChannel.Validate();
            InternalEnvironmentType.Validate();

            return InternalChannel.IsValid && InternalEnvironmentType.IsValid;
        }

        protected void InitCommands()
        {
            ChangeEnvironmentCommand = new CustomCommand(async () =>
            {
                if (ValidateFields() && ValidateFields())
                {
                    // A move into or out of Alpha is refused for a single API; only the all-API
                    // command proceeds across that boundary.
                    if (ShouldTokenClear())
                    {
                        await Application.Current.MainPage.DisplayAlert("UYARI", "Alpha ortamları ve diğer ortamlar bir arada kullanılamaz. Bu ortamı kullanmak için lütfen tüm ortamları değiştirin.", "Kapat");
                    }
                    else
                    {
                        // On success the popups are closed and the app restarts from
                        // AppStartupPage.
                        EnvironmentManager.ChangeEnvironment(SelectedApiType.ApiType, (EnvironmentType)SelectedEnvironmentType.Id, SelectedChannel.Id);
                        await Application.Current.MainPage.Navigation.PopAllPopupCustom();
                        NavigationManager.SetToMainPage(new AppStartupPage());
                    }
                }
            });

            ChangeAllEnvironmentCommand = new CustomCommand(async () =>
            {
                if (ValidateFields())
                {
                    // Crossing the Alpha boundary logs the user out before the change, and this
                    // branch sets no startup page.
                    if (ShouldTokenClear())
                    {
                        await LoginProvider.Logout();
                        EnvironmentManager.ChangeEnvironment(ApiType.All, (EnvironmentType)SelectedEnvironmentType.Id, SelectedChannel.Id);
                    }
                    else
                    {
                        EnvironmentManager.ChangeEnvironment(ApiType.All, (EnvironmentType)SelectedEnvironmentType.Id, SelectedChannel.Id);
                        NavigationManager.SetToMainPage(new AppStartupPage());
                    }
                    await Application.Current.MainPage.Navigation.PopAllPopupCustom();
                }
            });

            CloseCommand = new CustomCommand(async () =>
            {
                await Application.Current.MainPage.Navigation.PopAllPopupCustom();
            });
        }

        private bool ShouldTokenClear()
        {
            // hasAlpha is true if any stored environment is Alpha. With an Alpha stored and Beta
            // picked, the result is true. With no Alpha stored and Alpha picked, it is also true.
            // Moving from Beta to Production gives false.
            var hasAlpha = EnvironmentManager.Environments.Any(x => x.Type == EnvironmentType.Alpha);

            return (hasAlpha && SelectedEnvironmentType.Id != (int)EnvironmentType.Alpha) || (!hasAlpha && SelectedEnvironmentType.Id == (int)EnvironmentType.Alpha);
        }
    }
}
