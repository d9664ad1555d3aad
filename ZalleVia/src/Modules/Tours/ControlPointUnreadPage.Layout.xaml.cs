using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    public partial class ControlPointUnreadPage : ControlPointUnreadPageBase
    {
		/// <summary>
		/// Template resources are registered before ControlPointUnreadPageRoot is set, which the
		/// picker and description bindings use as their source.
		/// </summary>
		private void InitializeComponent()
		{
			var svgStyle = (Style)Application.Current.Resources["svgStyle"];
			var boxStyle = (Style)Application.Current.Resources["boxStyle"];
			var velledorColor = (Color)Application.Current.Resources["VelledorColor"];
			var darkTextColor = Color.FromHex("#232323");

			var multiSelectionItemTemplate = CreateQuestionItemTemplate();
			var selectionItemTemplate = CreateQuestionTemplate();
			var questionTypeSelector = new QuestionTypeSelector
			{
				MultiSelectionTemplate = multiSelectionItemTemplate,
				SelectionTemplate = selectionItemTemplate
			};

			var resources = new ResourceDictionary();
			resources.Add("ControlListMultiSelectionItemTemplate", multiSelectionItemTemplate);
			resources.Add("ControlListSelectionItemTemplate", selectionItemTemplate);
			resources.Add("QuestionTypeSelector", questionTypeSelector);

			ControlPointUnreadPageRoot = this;
			Resources = resources;
			SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
			BackgroundColor = Color.White;
			IsBackButtonDisabled = true;

			// Header
			var cancelIcon = new SvgView { Style = svgStyle };
			cancelIcon.SetValue(SvgView.ImageProperty, "CancelIcon.svg");
			cancelIcon.SetValue(SvgView.SvgHeightProperty, 15);
			cancelIcon.SetValue(SvgView.SvgWidthProperty, 15);

			var closeTap = new TapGestureRecognizer();
			closeTap.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");

			var closeButton = new StackLayout
			{
				Padding = new Thickness(10, 0),
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			closeButton.GestureRecognizers.Add(closeTap);
			closeButton.Children.Add(cancelIcon);

			var headerGrid = new Grid { Padding = new Thickness(10) };
			headerGrid.Children.Add(new LargeLabel
			{
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Text = AppResources.MissingPointDto_Okunamadi
			});
			headerGrid.Children.Add(closeButton);

			var header = new StackLayout
			{
				Padding = Device.RuntimePlatform == Device.Android ? new Thickness(0, 24, 0, 0) : new Thickness(0),
				Spacing = 0
			};
			header.Children.Add(headerGrid);
			header.Children.Add(new BoxView { Style = boxStyle });

			// Unread card
			var unreadTitle = new LargeLabel
			{
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				TextColor = darkTextColor,
				VerticalOptions = LayoutOptions.StartAndExpand,
				FormattedText = new FormattedString
				{
					Spans =
					{
						new Span { Text = AppResources.ControlPointUnreadPage_NfcEtiketi },
						new Span { Text = Environment.NewLine },
						new Span { Text = AppResources.MissingPointDto_Okunamadi }
					}
				}
			};

			var helpButton = new IconableRoundedButton
			{
				FillColor = velledorColor,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				TextColor = Color.White,
				VerticalOptions = LayoutOptions.EndAndExpand
			};
			helpButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, "ShowHelpCommand");
			helpButton.SetValue(IconableRoundedButton.TextProperty, AppResources.ControlPointUnreadPage_YardimiGoster);

			var nfcIcon = new SvgView
			{
				Style = svgStyle,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			nfcIcon.SetValue(SvgView.ImageProperty, "NfcUnsuccessIcon.svg");
			nfcIcon.SetValue(SvgView.IsDefaultColorProperty, true);
			nfcIcon.SetValue(SvgView.SvgHeightProperty, 103);
			nfcIcon.SetValue(SvgView.SvgWidthProperty, 103);

			var unreadInfoGrid = new Grid
			{
				Padding = new Thickness(30),
				RowSpacing = 15,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = GridLength.Star }
				}
			};
			unreadInfoGrid.Children.Add(unreadTitle, 0, 0);
			unreadInfoGrid.Children.Add(helpButton, 0, 1);
			unreadInfoGrid.Children.Add(nfcIcon, 1, 2, 0, 2);

			var unreadCard = new CardView
			{
				VerticalOptions = LayoutOptions.Start,
				InnerContent = unreadInfoGrid
			};

			// Control point picker
			var controlPointPicker = new IconablePickerView
			{
				Margin = new Thickness(0, 0, 0, 10),
				Padding = new Thickness(10, 0),
				HeightRequest = 60
			};
			controlPointPicker.SetValue(IconablePickerView.BorderColorProperty, Color.FromHex("#E42929"));
			controlPointPicker.SetValue(IconablePickerView.DisplayBindingPathProperty, "Name");
			controlPointPicker.SetBinding(IconablePickerView.ItemSourceProperty,
				new Binding("BindingContext.MissingControlPoints", source: ControlPointUnreadPageRoot));
			controlPointPicker.SetBinding(IconablePickerView.SelectedItemProperty,
				new Binding("BindingContext.SelectedControlPoint", source: ControlPointUnreadPageRoot));
			controlPointPicker.SetValue(IconablePickerView.ShowDropDownIconProperty, true);
			controlPointPicker.SetValue(IconablePickerView.ShowIconProperty, true);
			controlPointPicker.SetValue(IconablePickerView.SvgNameProperty, "ControlPointErrorIcon.svg");
			controlPointPicker.SetValue(IconablePickerView.TitleTextProperty, AppResources.ControlPointUnreadPage_KontrolNoktasiSeciniz);

			// Arrival time card
			var clockIcon = new SvgView
			{
				Style = svgStyle,
				VerticalOptions = LayoutOptions.Center
			};
			clockIcon.SetValue(SvgView.ImageProperty, "TourClockIcon.svg");
			clockIcon.SetValue(SvgView.IsDefaultColorProperty, true);
			clockIcon.SetValue(SvgView.SvgHeightProperty, 20);
			clockIcon.SetValue(SvgView.SvgWidthProperty, 20);

			var arrivalTitle = new StackLayout { Orientation = StackOrientation.Horizontal };
			arrivalTitle.Children.Add(clockIcon);
			arrivalTitle.Children.Add(new MediumLabel
			{
				FontAttributes = FontAttributes.Bold,
				Text = AppResources.ControlPointUnreadPage_VarisZamani,
				TextColor = darkTextColor,
				VerticalOptions = LayoutOptions.Center
			});

			var arrivalMoment = new MediumLabel
			{
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				TextColor = darkTextColor,
				VerticalTextAlignment = TextAlignment.Center
			};
			arrivalMoment.SetBinding(Label.TextProperty, "ArrivalMoment");

			var arrivalGrid = new Grid
			{
				Padding = new Thickness(15),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			arrivalGrid.Children.Add(arrivalTitle, 0, 0);
			arrivalGrid.Children.Add(arrivalMoment, 1, 0);

			var arrivalCard = new CardView
			{
				VerticalOptions = LayoutOptions.Start,
				InnerContent = arrivalGrid
			};

			// Description
			var infoIcon = new SvgView
			{
				Style = svgStyle,
				VerticalOptions = LayoutOptions.Center
			};
			infoIcon.SetValue(SvgView.ImageProperty, "InfoIcon.svg");
			infoIcon.SetValue(SvgView.IsDefaultColorProperty, true);
			infoIcon.SetValue(SvgView.SvgHeightProperty, 20);
			infoIcon.SetValue(SvgView.SvgWidthProperty, 20);

			var descriptionLabel = new MediumLabel
			{
				FontAttributes = FontAttributes.Bold,
				VerticalOptions = LayoutOptions.Center
			};
			descriptionLabel.SetBinding(Label.TextProperty,
				new Binding("BindingContext.SelectedControlPoint.Description", source: ControlPointUnreadPageRoot));

			var descriptionContent = new StackLayout { Orientation = StackOrientation.Horizontal };
			descriptionContent.Children.Add(infoIcon);
			descriptionContent.Children.Add(descriptionLabel);

			var descriptionFrame = new Frame
			{
				Margin = new Thickness(10, 5, 10, 10),
				Padding = new Thickness(15),
				BackgroundColor = Color.FromHex("#F5F5F5"),
				CornerRadius = 8,
				HasShadow = false,
				IsClippedToBounds = true,
				Content = descriptionContent
			};
			descriptionFrame.SetBinding(IsVisibleProperty,
				new Binding("BindingContext.SelectedControlPoint.HasDescription", source: ControlPointUnreadPageRoot)
				{
					TargetNullValue = false,
					FallbackValue = false
				});

			// Control questions
			var questionsTitle = new MediumLabel
			{
				Margin = new Thickness(10, 0),
				FontAttributes = FontAttributes.Bold,
				Text = AppResources.IndependentMaintenanceCreatePage_KontrolListesi,
				TextColor = darkTextColor,
				VerticalOptions = LayoutOptions.Center
			};
			questionsTitle.SetBinding(IsVisibleProperty,
				new Binding("SelectedControlPoint.HasControlQuestions") { TargetNullValue = false, FallbackValue = false });

			var questionList = new StackLayout();
			BindableLayout.SetItemTemplateSelector(questionList, questionTypeSelector);
			questionList.SetBinding(BindableLayout.ItemsSourceProperty,
				new Binding("SelectedControlPoint.ControlQuestions", BindingMode.TwoWay));

			var questionsFrame = new Frame
			{
				Margin = new Thickness(0),
				Padding = new Thickness(5, 10),
				BackgroundColor = Color.FromHex("#F8F8F8"),
				HasShadow = false,
				Content = questionList
			};
			questionsFrame.SetBinding(IsVisibleProperty,
				new Binding("SelectedControlPoint.HasControlQuestions") { TargetNullValue = false, FallbackValue = false });

			// Photos
			var imageGallery = new ImageGallery
			{
				Margin = new Thickness(10, 10, 10, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			imageGallery.SetValue(ImageGallery.BodyTextProperty, AppResources.ImageGallery_FotografCek);
			imageGallery.SetBinding(ImageGallery.ByteItemsSourceProperty, "SelectedControlPoint.ImageBytes");
			imageGallery.SetValue(ImageGallery.IsEditableProperty, true);
			imageGallery.SetBinding(ImageGallery.IsOnlyTakePhotoProperty, "TourInfo.IsForceCamera");
			imageGallery.SetValue(ImageGallery.ShowLabelProperty, true);

			// Note
			var addNoteButton = new IconableRoundedButton
			{
				Padding = new Thickness(10),
				BorderColor = velledorColor,
				FillColor = Color.White,
				HeightRequest = 45,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				SvgColor = velledorColor,
				TextColor = velledorColor,
				VerticalOptions = LayoutOptions.EndAndExpand
			};
			addNoteButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, "AddNoteCommand");
			addNoteButton.SetValue(IconableRoundedButton.ShowIconProperty, true);
			addNoteButton.SetValue(IconableRoundedButton.SvgNameProperty, "AddNoteIcon.svg");
			addNoteButton.SetValue(IconableRoundedButton.TextProperty, AppResources.MissingPointDto_NotEkle);

			var noteLabel = new MediumLabel
			{
				FontAttributes = FontAttributes.Bold,
				VerticalOptions = LayoutOptions.Center
			};
			noteLabel.SetBinding(Label.TextProperty, "AddNotePopupModel.NoteText");

			var noteFrame = new Frame
			{
				Margin = new Thickness(10, 5, 10, 10),
				Padding = new Thickness(15),
				BackgroundColor = Color.FromHex("#F5F5F5"),
				CornerRadius = 8,
				HasShadow = false,
				IsClippedToBounds = true,
				Content = noteLabel
			};
			noteFrame.SetBinding(IsVisibleProperty, "AddNotePopupModel.HasNote");

			var content = new StackLayout();
			content.Children.Add(unreadCard);
			content.Children.Add(controlPointPicker);
			content.Children.Add(arrivalCard);
			content.Children.Add(descriptionFrame);
			content.Children.Add(questionsTitle);
			content.Children.Add(questionsFrame);
			content.Children.Add(imageGallery);
			content.Children.Add(addNoteButton);
			content.Children.Add(noteFrame);

			var scrollView = new ScrollView { Content = content };

			// Footer
			var separator = new BoxView
			{
				HeightRequest = 1,
				Style = boxStyle,
				VerticalOptions = LayoutOptions.EndAndExpand
			};

			var continueButton = new IconableRoundedButton
			{
				Padding = new Thickness(10, 0),
				FillColor = velledorColor,
				HeightRequest = 45,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = Color.White,
				VerticalOptions = LayoutOptions.EndAndExpand
			};
			continueButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, "ContinueTourCommand");
			continueButton.SetValue(IconableRoundedButton.TextProperty, AppResources.TourRunningViewModel_TuraDevamEt);

			var mainGrid = new Grid
			{
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = new GridLength(50) }
				}
			};
			mainGrid.Children.Add(header, 0, 0);
			mainGrid.Children.Add(scrollView, 0, 1);
			mainGrid.Children.Add(separator, 0, 1);
			mainGrid.Children.Add(continueButton, 0, 2);

			Content = mainGrid;
		}
	}
}
