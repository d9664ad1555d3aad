/*
 * A gallery tile view whose bindable properties carry an image address, a key, edit and remove
 * flags, and a remove command for the page to bind. Taps go through ImageTabbedCommand, which
 * opens a popup for the tapped value only when that value's text is non-empty. The popup object is
 * created once and reused, with only its image address changed for each tap.
 */
using ZalleVia.Core.Base;
using ZalleVia.Templates.Popups;
using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ImageGalleryImageItem : ContentView
	{
		/// <summary>
		/// All five properties bind two-way by default; IsEditable starts false, HasRemoveAccess
		/// starts true, and the two strings start empty.
		/// </summary>
		public static readonly BindableProperty IsEditableProperty = BindableProperty.Create(nameof(IsEditable), typeof(bool), typeof(ImageGalleryImageItem), false, BindingMode.TwoWay);
		public static readonly BindableProperty HasRemoveAccessProperty = BindableProperty.Create(nameof(HasRemoveAccess), typeof(bool), typeof(ImageGalleryImageItem), true, BindingMode.TwoWay);
		public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(string), typeof(ImageGalleryImageItem), string.Empty, BindingMode.TwoWay);
		public static readonly BindableProperty ImageKeyProperty = BindableProperty.Create(nameof(ImageKey), typeof(string), typeof(ImageGalleryImageItem), string.Empty, BindingMode.TwoWay);
		public static readonly BindableProperty ImageRemoveCommandProperty = BindableProperty.Create(nameof(ImageRemoveCommand), typeof(ICommand), typeof(ImageGalleryImageItem), default(ICommand), BindingMode.TwoWay);
		public bool IsEditable
		{
			get { return (bool)GetValue(IsEditableProperty); }
			set { SetValue(IsEditableProperty, value); }
		}
		public bool HasRemoveAccess
		{
			get { return (bool)GetValue(HasRemoveAccessProperty); }
			set { SetValue(HasRemoveAccessProperty, value); }
		}
		public string ImageSource
		{
			get { return (string)GetValue(ImageSourceProperty); }
			set { SetValue(ImageSourceProperty, value); }
		}
		public string ImageKey
		{
			get { return (string)GetValue(ImageKeyProperty); }
			set { SetValue(ImageKeyProperty, value); }
		}
		public ICommand ImageRemoveCommand
		{
			get { return (ICommand)GetValue(ImageRemoveCommandProperty); }
			set { SetValue(ImageRemoveCommandProperty, value); }
		}
		/// <summary>
		/// This is a plain property, not a bindable one; it is assigned in the constructor before
		/// InitializeComponent runs.
		/// </summary>
		public ICommand ImageTabbedCommand { get; set; }
		public ImageGalleryImageItem()
		{
			ImageTabbedCommand = new CustomCommand(async e =>
			{
				// A null parameter, or one whose ToString gives an empty string, is ignored and
				// opens no popup.
				if (e != null && !string.IsNullOrEmpty(e.ToString()))
				{
					await ShowSuccessInformationPopup(e.ToString());
				}
			});
			InitializeComponent();
		}

		/// <summary>
		/// Holds the popup between taps and stays null until the first tap.
		/// </summary>
		public ImageGalleryPopup ImagePopup { get; set; }
		protected async Task ShowSuccessInformationPopup(string imageUrl)
		{
			await Navigation.PopAllPopupCustom(false);
			await Task.Delay(50);
#pragma warning disable CS0618 // Type or member is obsolete
			// A second tap with another URL pushes this same instance with only ImageUrl replaced.
			if (ImagePopup == null)
			{
				ImagePopup = new ImageGalleryPopup();
			}
			ImagePopup.ImageUrl = imageUrl;
			await Navigation.PushPopupAsync(ImagePopup);
#pragma warning restore CS0618 // Type or member is obsolete
		}
	}
}
