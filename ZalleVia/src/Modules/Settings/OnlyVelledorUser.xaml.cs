/*
 * Shows a popup page that holds an OnlyVelledorUsersDto in the one-way bindable Configuration
 * property, for its XAML to read.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace ZalleVia.Modules.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OnlyVelledorUser : PopupPage
	{
		public static readonly BindableProperty ConfigurationProperty =
			BindableProperty.Create(
				"Configuration",
				typeof(OnlyVelledorUsersDto),
				typeof(OnlyVelledorUser),
				default(OnlyVelledorUsersDto),
				BindingMode.OneWay,
				null,
				null,
				null,
				null,
				null);

		public OnlyVelledorUser()
		{
			InitializeComponent();
			// Making the page its own binding context lets XAML bindings resolve Configuration
			// directly on the page.
			BindingContext = this;
		}

		public OnlyVelledorUsersDto Configuration
		{
			get
			{
				// Reads the value stored under ConfigurationProperty, which stays null until a
				// binding or caller sets it.
				return (OnlyVelledorUsersDto)GetValue(ConfigurationProperty);
			}
			set
			{
				SetValue(ConfigurationProperty, value);
			}
		}
	}
}
