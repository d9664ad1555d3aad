#pragma warning disable 1591

namespace ZalleVia.Modules.Visitors {
    using Xamarin.Forms;
    using ZalleVia.CustomControls;
    using ZalleVia.Globalization;

    public partial class VisitorDetailPage : global::ZalleVia.Modules.Visitors.VisitorDetailPageBase {
        
        private void InitializeComponent() {
            Binding Bind(string path, BindingMode mode = BindingMode.Default) => new Binding(path, mode, source: this);

            VisitorDetailPageRoot = this;
            if (StyleId == null) {
                StyleId = "VisitorDetailPageRoot";
            }
            Title = AppResources.VisitorDetailPage_ZiyaretciKaydiDetayi;
            BackgroundColor = Color.White;

            var accentColor = (Color)Application.Current.Resources["VelledorColor"];

            var rootGrid = new Grid();
            rootGrid.SetValue(Grid.RowDefinitionsProperty, new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,Auto,Auto"));
            rootGrid.RowSpacing = 0d;

            var scrollView = new ScrollView {
                Padding = new Thickness(0d),
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never
            };

            var formStack = new StackLayout {
                Padding = new Thickness(20d),
                Spacing = 0d
            };

            var nameEntry = new IconableEntryView();
            nameEntry.SetValue(IconableEntryView.IsRequiredProperty, true);
            nameEntry.SetValue(IconableEntryView.LabelTextProperty, AppResources.NewVisitorPage_ZiyaretciAdi);
            nameEntry.MaxChracterLimit = 40;
            nameEntry.SetBinding(IconableEntryView.ValidatableObjectProperty, Bind("BindingContext.Visitor.InternalFullName"));
            formStack.Children.Add(nameEntry);

            var entranceCardPicker = new IconablePickerView();
            entranceCardPicker.SetValue(IconablePickerView.DisplayBindingPathProperty, "Value");
            entranceCardPicker.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.HasCardIntegration"));
            entranceCardPicker.SetBinding(IconablePickerView.ItemSourceProperty, Bind("BindingContext.EntranceCards"));
            entranceCardPicker.SetValue(IconablePickerView.LabelTextProperty, AppResources.NewVisitorPage_GirisKarti);
            entranceCardPicker.SetBinding(IconablePickerView.SelectedItemProperty, Bind("BindingContext.SelectedEntranceCard"));
            entranceCardPicker.SetValue(IconablePickerView.ShowDropDownIconProperty, true);
            formStack.Children.Add(entranceCardPicker);

            var forbiddenCheckbox = new CheckboxRadio();
            forbiddenCheckbox.SetValue(View.MarginProperty, new Thickness(0d, 5d, 0d, 15d));
            forbiddenCheckbox.SetValue(CheckboxRadio.ControlTypeProperty, RadioType.Checkbox);
            forbiddenCheckbox.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
            forbiddenCheckbox.SetBinding(CheckboxRadio.IsSelectedProperty, Bind("BindingContext.Visitor.IsForbiddenUser"));
            forbiddenCheckbox.SetValue(CheckboxRadio.LabelTemplateProperty, CreateBannedPersonTemplate());
            formStack.Children.Add(forbiddenCheckbox);

            var authorityGroupPicker = new IconablePickerView();
            authorityGroupPicker.SetValue(IconablePickerView.DisplayBindingPathProperty, "Value");
            authorityGroupPicker.SetBinding(IconablePickerView.ItemSourceProperty, Bind("BindingContext.AuthorityGroups"));
            authorityGroupPicker.SetValue(IconablePickerView.LabelTextProperty, AppResources.NewVisitorPage_YetkiGrubu);
            authorityGroupPicker.SetBinding(IconablePickerView.SelectedItemProperty, Bind("BindingContext.SelectedAuthorityGroup", BindingMode.TwoWay));
            authorityGroupPicker.SetValue(IconablePickerView.ShowDropDownIconProperty, true);
            formStack.Children.Add(authorityGroupPicker);

            var identificationEntry = new IconableEntryView();
            identificationEntry.SetValue(IconableEntryView.KeyboardProperty, Keyboard.Numeric);
            identificationEntry.SetValue(IconableEntryView.LabelTextProperty, AppResources.NewVisitorPage_KimlikNo);
            identificationEntry.MaxChracterLimit = 20;
            identificationEntry.SetBinding(IconableEntryView.TextProperty, Bind("BindingContext.Visitor.IdentificationNumber"));
            formStack.Children.Add(identificationEntry);

            var drivingLicenceEntry = new IconableEntryView();
            drivingLicenceEntry.SetValue(IconableEntryView.LabelTextProperty, AppResources.NewVisitorPage_EhliyetNo);
            drivingLicenceEntry.MaxChracterLimit = 20;
            drivingLicenceEntry.SetBinding(IconableEntryView.TextProperty, Bind("BindingContext.Visitor.DrivingLicenceNumber"));
            formStack.Children.Add(drivingLicenceEntry);

            var phoneGrid = new Grid();
            phoneGrid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,Auto"));
            phoneGrid.ColumnSpacing = 0d;

            var qrSendButton = new IconableRoundedButton();
            qrSendButton.SetValue(Grid.ColumnProperty, 1);
            qrSendButton.SetValue(View.MarginProperty, new Thickness(10d, 7d, 0d, 0d));
            qrSendButton.BorderColor = accentColor;
            qrSendButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, Bind("BindingContext.ShowQrSendCommand"));
            qrSendButton.SetValue(IconableRoundedButton.FillColorProperty, Color.White);
            qrSendButton.SetValue(VisualElement.HeightRequestProperty, 38d);
            qrSendButton.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.CanUseQr"));
            qrSendButton.SetValue(IconableRoundedButton.ShowIconProperty, true);
            qrSendButton.SvgColor = accentColor;
            qrSendButton.SetValue(IconableRoundedButton.SvgNameProperty, "Qrcode.svg");
            qrSendButton.SetValue(IconableRoundedButton.TextProperty, AppResources.VisitorDetailPage_QrGonder);
            qrSendButton.TextColor = accentColor;
            qrSendButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
            phoneGrid.Children.Add(qrSendButton);

            var phoneEntry = new IconableEntryView();
            phoneEntry.SetValue(IconableEntryView.KeyboardProperty, Keyboard.Numeric);
            phoneEntry.SetValue(IconableEntryView.LabelTextProperty, AppResources.AddPhonePopup_Telefon);
            phoneEntry.MaxChracterLimit = 20;
            phoneEntry.SetBinding(IconableEntryView.TextProperty, Bind("BindingContext.Visitor.PhoneNumber"));
            phoneEntry.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
            phoneGrid.Children.Add(phoneEntry);
            formStack.Children.Add(phoneGrid);

            var relatedPersonChooser = new IconableChooseControl();
            relatedPersonChooser.SetValue(IconableChooseControl.IsRequiredProperty, true);
            relatedPersonChooser.SetValue(IconableChooseControl.LabelTextProperty, AppResources.NewVisitorPage_IlgiliKisi);
            relatedPersonChooser.SetValue(IconableChooseControl.ShowLabelProperty, true);
            relatedPersonChooser.SetBinding(IconableChooseControl.TabbedCommandProperty, Bind("BindingContext.SearchRelatedPersonCommand"));
            relatedPersonChooser.SetBinding(IconableChooseControl.TextProperty, Bind("BindingContext.SelectedRelatedPerson.FullName"));
            relatedPersonChooser.SetBinding(IconableChooseControl.ValidatableObjectProperty, Bind("BindingContext.Visitor.InternalRelatedPersonExternalId"));
            formStack.Children.Add(relatedPersonChooser);

            var apartmentPicker = new IconablePickerView();
            apartmentPicker.SetValue(IconablePickerView.DisplayBindingPathProperty, "Value");
            apartmentPicker.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.HasApartment"));
            apartmentPicker.SetBinding(IconablePickerView.ItemSourceProperty, Bind("BindingContext.Apartments"));
            apartmentPicker.SetValue(IconablePickerView.LabelTextProperty, AppResources.NewVisitorPage_IlgiliDaire);
            apartmentPicker.SetBinding(IconablePickerView.SelectedItemProperty, Bind("BindingContext.SelectedApartment"));
            apartmentPicker.SetValue(IconablePickerView.ShowDropDownIconProperty, true);
            apartmentPicker.SetValue(IconablePickerView.ShowLabelTextProperty, true);
            apartmentPicker.SetValue(IconablePickerView.TitleTextProperty, AppResources.ToursFilterPage_Seciniz);
            formStack.Children.Add(apartmentPicker);

            var exitWarningPicker = new IconablePickerView();
            exitWarningPicker.SetValue(IconablePickerView.DisplayBindingPathProperty, "Value");
            exitWarningPicker.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.CanCreateExitWarning"));
            exitWarningPicker.SetBinding(IconablePickerView.ItemSourceProperty, Bind("BindingContext.ExitWarnings"));
            exitWarningPicker.SetValue(IconablePickerView.LabelTextProperty, AppResources.NewVisitorPage_CikisYapilmadigindaUyar);
            exitWarningPicker.SetBinding(IconablePickerView.SelectedItemProperty, Bind("BindingContext.SelectedExitWarning"));
            exitWarningPicker.SetValue(IconablePickerView.ShowDropDownIconProperty, true);
            formStack.Children.Add(exitWarningPicker);

            var plateEntry = new IconableEntryView();
            plateEntry.SetValue(IconableEntryView.LabelTextProperty, AppResources.CampaignRegisterPage_AracPlaka);
            plateEntry.MaxChracterLimit = 20;
            plateEntry.SetBinding(IconableEntryView.TextProperty, Bind("BindingContext.Visitor.PlateNumber"));
            formStack.Children.Add(plateEntry);

            var vehicleBrandChooser = new IconableChooseControl();
            vehicleBrandChooser.SetValue(IconableChooseControl.LabelTextProperty, AppResources.CampaignRegisterPage_AracMarka);
            vehicleBrandChooser.SetValue(IconableChooseControl.ShowLabelProperty, true);
            vehicleBrandChooser.SetBinding(IconableChooseControl.TabbedCommandProperty, Bind("BindingContext.SearchVehicleBrandCommand"));
            vehicleBrandChooser.SetBinding(IconableChooseControl.TextProperty, Bind("BindingContext.SelectedVehicleBrand.Value"));
            formStack.Children.Add(vehicleBrandChooser);

            var vehicleModelChooser = new IconableChooseControl();
            vehicleModelChooser.SetValue(IconableChooseControl.LabelTextProperty, AppResources.CampaignRegisterPage_AracModel);
            vehicleModelChooser.SetValue(IconableChooseControl.ShowLabelProperty, true);
            vehicleModelChooser.SetBinding(IconableChooseControl.TabbedCommandProperty, Bind("BindingContext.SearchVehicleModelCommand"));
            vehicleModelChooser.SetBinding(IconableChooseControl.TextProperty, Bind("BindingContext.SelectedVehicleModel.Value"));
            formStack.Children.Add(vehicleModelChooser);

            var expectedEntranceEntry = new IconableEntryView();
            expectedEntranceEntry.SetValue(IconableEntryView.IsDisabledProperty, true);
            expectedEntranceEntry.SetValue(IconableEntryView.LabelTextProperty, AppResources.VisitorDetailPage_BeklenenGirisTarihi);
            expectedEntranceEntry.SetBinding(IconableEntryView.TextProperty, Bind("BindingContext.Visitor.ExpectedEnteranceDate"));
            formStack.Children.Add(expectedEntranceEntry);

            var entranceGrid = new Grid();
            entranceGrid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,*"));

            var entranceDatePicker = new IconableDatePickerView();
            entranceDatePicker.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            entranceDatePicker.SetValue(IconableDatePickerView.IsRequiredProperty, true);
            entranceDatePicker.SetValue(IconableDatePickerView.LabelTextProperty, AppResources.NewVisitorPage_GirisTarihi);
            entranceDatePicker.SetValue(IconableDatePickerView.ShowDropDownIconProperty, false);
            entranceDatePicker.SetValue(IconableDatePickerView.ShowIconProperty, true);
            entranceDatePicker.SetValue(IconableDatePickerView.ShowLabelTextProperty, true);
            entranceDatePicker.SetValue(IconableDatePickerView.SvgNameProperty, "CalendarIcon.svg");
            entranceDatePicker.SetValue(IconableDatePickerView.TitleTextProperty, AppResources.ToursFilterPage_Seciniz);
            entranceDatePicker.SetBinding(IconableDatePickerView.ValidatableObjectProperty, Bind("BindingContext.Visitor.InternalEntranceDate", BindingMode.TwoWay));
            entranceGrid.Children.Add(entranceDatePicker);

            var entranceTimePicker = new IconableTimePickerView();
            entranceTimePicker.SetValue(Grid.ColumnProperty, 1);
            entranceTimePicker.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            entranceTimePicker.SetValue(IconableTimePickerView.LabelTextProperty, " ");
            entranceTimePicker.SetValue(IconableTimePickerView.ShowDropDownIconProperty, false);
            entranceTimePicker.SetValue(IconableTimePickerView.ShowIconProperty, true);
            entranceTimePicker.SetValue(IconableTimePickerView.ShowLabelTextProperty, true);
            entranceTimePicker.SetValue(IconableTimePickerView.SvgNameProperty, "IconTime.svg");
            entranceTimePicker.SetValue(IconableTimePickerView.TitleTextProperty, AppResources.ToursFilterPage_Seciniz);
            entranceTimePicker.SetBinding(IconableTimePickerView.ValidatableObjectProperty, Bind("BindingContext.Visitor.InternalEntranceTime", BindingMode.TwoWay));
            entranceGrid.Children.Add(entranceTimePicker);
            formStack.Children.Add(entranceGrid);

            var exitGrid = new Grid();
            exitGrid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,*"));

            var exitDatePicker = new IconableDatePickerView();
            exitDatePicker.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            exitDatePicker.SetValue(IconableDatePickerView.LabelTextProperty, AppResources.NewVisitorPage_CikisTarihi);
            exitDatePicker.SetValue(IconableDatePickerView.ShowDropDownIconProperty, false);
            exitDatePicker.SetValue(IconableDatePickerView.ShowIconProperty, true);
            exitDatePicker.SetValue(IconableDatePickerView.ShowLabelTextProperty, true);
            exitDatePicker.SetValue(IconableDatePickerView.SvgNameProperty, "CalendarIcon.svg");
            exitDatePicker.SetValue(IconableDatePickerView.TitleTextProperty, AppResources.ToursFilterPage_Seciniz);
            exitDatePicker.SetBinding(IconableDatePickerView.ValidatableObjectProperty, Bind("BindingContext.Visitor.InternalExitDate", BindingMode.TwoWay));
            exitGrid.Children.Add(exitDatePicker);

            var exitTimePicker = new IconableTimePickerView();
            exitTimePicker.SetValue(Grid.ColumnProperty, 1);
            exitTimePicker.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            exitTimePicker.SetValue(IconableTimePickerView.LabelTextProperty, " ");
            exitTimePicker.SetValue(IconableTimePickerView.ShowDropDownIconProperty, false);
            exitTimePicker.SetValue(IconableTimePickerView.ShowIconProperty, true);
            exitTimePicker.SetValue(IconableTimePickerView.ShowLabelTextProperty, true);
            exitTimePicker.SetValue(IconableTimePickerView.SvgNameProperty, "IconTime.svg");
            exitTimePicker.SetValue(IconableTimePickerView.TitleTextProperty, AppResources.ToursFilterPage_Seciniz);
            exitTimePicker.SetBinding(IconableTimePickerView.ValidatableObjectProperty, Bind("BindingContext.Visitor.InternalExitTime", BindingMode.TwoWay));
            exitGrid.Children.Add(exitTimePicker);
            formStack.Children.Add(exitGrid);

            var descriptionEditor = new EditorView();
            descriptionEditor.SetValue(EditorView.LabelTextProperty, AppResources.PrintManager_Aciklama);
            descriptionEditor.SetValue(EditorView.ShowLabelProperty, true);
            descriptionEditor.SetBinding(EditorView.TextProperty, Bind("BindingContext.Visitor.Description"));
            formStack.Children.Add(descriptionEditor);

            scrollView.Content = formStack;
            rootGrid.Children.Add(scrollView);

            var separator = new BoxView();
            separator.SetValue(Grid.RowProperty, 1);
            separator.HeightRequest = 1d;
            separator.Style = (Style)Application.Current.Resources["boxStyle"];
            rootGrid.Children.Add(separator);

            var actionGrid = new Grid();
            actionGrid.SetValue(Grid.RowProperty, 2);
            actionGrid.Padding = new Thickness(10d);
            actionGrid.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.HasInsertAccess"));

            var actionStack = new StackLayout {
                BackgroundColor = new Color(1d, 1d, 1d, 0.8509804010391235),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 10d,
                VerticalOptions = LayoutOptions.EndAndExpand
            };

            var deleteButton = new IconableRoundedButton();
            deleteButton.BorderColor = accentColor;
            deleteButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, Bind("BindingContext.ShowDeleteCommand"));
            deleteButton.SetValue(IconableRoundedButton.FillColorProperty, Color.White);
            deleteButton.SetValue(VisualElement.HeightRequestProperty, 45d);
            deleteButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            deleteButton.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.HasFullAccess"));
            deleteButton.SetValue(IconableRoundedButton.ShowIconProperty, true);
            deleteButton.SvgColor = accentColor;
            deleteButton.SetValue(IconableRoundedButton.SvgNameProperty, "CancelIcon.svg");
            deleteButton.SetValue(IconableRoundedButton.TextProperty, AppResources.NewTourRouteViewModel_Sil);
            deleteButton.TextColor = accentColor;
            deleteButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.EndAndExpand);
            actionStack.Children.Add(deleteButton);

            var updateButton = new IconableRoundedButton();
            updateButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, Bind("BindingContext.UpdateCommand"));
            updateButton.FillColor = accentColor;
            updateButton.SetValue(VisualElement.HeightRequestProperty, 45d);
            updateButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            updateButton.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.HasFullAccess"));
            updateButton.SetValue(IconableRoundedButton.ShowIconProperty, true);
            updateButton.SetValue(IconableRoundedButton.SvgColorProperty, Color.White);
            updateButton.SetValue(IconableRoundedButton.SvgNameProperty, "SaveIcon.svg");
            updateButton.SetValue(IconableRoundedButton.TextProperty, AppResources.AddPhonePopup_Guncelle);
            updateButton.SetValue(IconableRoundedButton.TextColorProperty, Color.White);
            updateButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.EndAndExpand);
            actionStack.Children.Add(updateButton);

            actionGrid.Children.Add(actionStack);
            rootGrid.Children.Add(actionGrid);

            Content = rootGrid;
        }
    }
}
