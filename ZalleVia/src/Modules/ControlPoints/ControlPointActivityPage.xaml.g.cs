namespace ZalleVia.Modules.ControlPoints {
    using ZalleVia.Converters;
    using ZalleVia.CustomControls;
    using ZalleVia.Globalization;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class ControlPointActivityPage : ControlPointActivityPageBase {

        private void InitializeComponent() {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("ControlPointActivityPageRoot", this);
            if (StyleId == null)
            {
                StyleId = "ControlPointActivityPageRoot";
            }
            ControlPointActivityPageRoot = this;

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("BoolToRequiredConverter", new BoolToRequiredConverter());
            var questionTemplate = new DataTemplate();
            var questionTemplateLoader = new QuestionTemplateLoader();
            questionTemplateLoader.parentValues = new object[] { questionTemplate, resources, this };
            questionTemplateLoader.root = this;
            ((IDataTemplate)questionTemplate).LoadTemplate = questionTemplateLoader.LoadDataTemplate;
            resources.Add("QuestionTemplate", questionTemplate);

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = Color.White;

            var darkTextColor = Color.FromHex("#232323");
            var borderColor = Color.FromHex("#E0E0E1");
            var svgStyle = (Style)Application.Current.Resources["svgStyle"];
            var boxStyle = (Style)Application.Current.Resources["boxStyle"];

            // Header
            var titleLabel = new LargeLabel
            {
                Margin = new Thickness(10, 0),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(titleLabel, 1);
            titleLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.ControlPointActivity.Name", source: this));

            var closeTap = new TapGestureRecognizer();
            closeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CloseCommand", source: this));

            var closeIcon = new SvgView();
            closeIcon.SetValue(SvgView.ImageProperty, "CancelIcon.svg");
            closeIcon.Style = svgStyle;
            closeIcon.SetValue(SvgView.SvgHeightProperty, 15);
            closeIcon.SetValue(SvgView.SvgWidthProperty, 15);

            var closeArea = new StackLayout
            {
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(closeArea, 2);
            closeArea.GestureRecognizers.Add(closeTap);
            closeArea.Children.Add(closeIcon);

            var headerGrid = new Grid
            {
                Padding = new Thickness(10, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 35 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 35 }
                }
            };
            headerGrid.Children.Add(titleLabel);
            headerGrid.Children.Add(closeArea);

            var headerPanel = new StackLayout
            {
                Padding = Device.RuntimePlatform == Device.Android ? new Thickness(0, 24, 0, 0) : new Thickness(0),
                Spacing = 0
            };
            Grid.SetRow(headerPanel, 0);
            headerPanel.Children.Add(headerGrid);
            headerPanel.Children.Add(new BoxView { Style = boxStyle });

            // Summary card
            var createTimeLabel = new MediumLabel
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 12,
                TextColor = Color.FromHex("#8E8E93")
            };
            createTimeLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.ControlPointActivity.CreateTime", source: this));

            var routeIcon = new SvgView();
            routeIcon.SetValue(SvgView.ImageProperty, "RouteIcon.svg");
            routeIcon.SetValue(SvgView.IsDefaultColorProperty, true);
            routeIcon.Style = svgStyle;
            routeIcon.SetValue(SvgView.SvgHeightProperty, 20);
            routeIcon.SetValue(SvgView.SvgWidthProperty, 20);
            routeIcon.VerticalOptions = LayoutOptions.Center;

            var routeLabel = new LargeLabel
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = darkTextColor,
                VerticalOptions = LayoutOptions.Center
            };
            routeLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.ControlPointActivity.RouteName", source: this));

            var routePanel = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(routePanel, 1);
            Grid.SetColumn(routePanel, 0);
            routePanel.Children.Add(routeIcon);
            routePanel.Children.Add(routeLabel);

            var personnelLabel = new MediumLabel
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = darkTextColor,
                VerticalTextAlignment = TextAlignment.Center
            };
            personnelLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.ControlPointActivity.PersonnelName", source: this));

            var personnelPanel = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(personnelPanel, 0);
            Grid.SetColumn(personnelPanel, 1);
            personnelPanel.Children.Add(personnelLabel);

            var statusLabel = new MediumLabel
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center
            };
            statusLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.ControlPointActivity.StatusText", source: this));
            statusLabel.SetBinding(Label.TextColorProperty, new Binding("BindingContext.ControlPointActivity.StatusColor", source: this));

            var statusIcon = new SvgView();
            statusIcon.SetBinding(SvgView.ImageProperty, new Binding("BindingContext.ControlPointActivity.StatusIcon", source: this));
            statusIcon.SetBinding(SvgView.ImageColorProperty, new Binding("BindingContext.ControlPointActivity.StatusColor", source: this));
            statusIcon.SetValue(SvgView.IsDefaultColorProperty, false);
            statusIcon.Style = svgStyle;
            statusIcon.SetValue(SvgView.SvgHeightProperty, 20);
            statusIcon.SetValue(SvgView.SvgWidthProperty, 20);
            statusIcon.VerticalOptions = LayoutOptions.Center;

            var statusPanel = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(statusPanel, 1);
            Grid.SetColumn(statusPanel, 1);
            statusPanel.Children.Add(statusLabel);
            statusPanel.Children.Add(statusIcon);

            var summaryGrid = new Grid
            {
                Padding = new Thickness(10),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            summaryGrid.Children.Add(createTimeLabel);
            summaryGrid.Children.Add(routePanel);
            summaryGrid.Children.Add(personnelPanel);
            summaryGrid.Children.Add(statusPanel);

            var summaryCard = new CardView { VerticalOptions = LayoutOptions.Start };
            summaryCard.InnerContent = summaryGrid;

            // Manager description
            var infoIcon = new SvgView();
            infoIcon.SetValue(SvgView.ImageProperty, "InfoIcon.svg");
            infoIcon.SetValue(SvgView.IsDefaultColorProperty, true);
            infoIcon.Style = svgStyle;
            infoIcon.SetValue(SvgView.SvgHeightProperty, 20);
            infoIcon.SetValue(SvgView.SvgWidthProperty, 20);
            infoIcon.VerticalOptions = LayoutOptions.Center;

            var managerDescriptionLabel = new LargeLabel { FontSize = 14 };
            managerDescriptionLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.ControlPointActivity.ManagerDescription", source: this));

            var managerDescriptionPanel = new StackLayout { Orientation = StackOrientation.Horizontal };
            managerDescriptionPanel.Children.Add(infoIcon);
            managerDescriptionPanel.Children.Add(managerDescriptionLabel);

            var managerDescriptionFrame = new Frame
            {
                Margin = new Thickness(10, 5, 10, 10),
                Padding = new Thickness(15),
                BackgroundColor = Color.FromHex("#F5F5F5"),
                CornerRadius = 8,
                HasShadow = false,
                IsClippedToBounds = true,
                Content = managerDescriptionPanel
            };
            managerDescriptionFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ControlPointActivity.HasManagerDescription", source: this));

            // Scan time
            var clockIcon = new SvgView();
            clockIcon.SetValue(SvgView.ImageProperty, "TourClockIcon.svg");
            clockIcon.SetValue(SvgView.ImageColorProperty, darkTextColor);
            clockIcon.SetValue(SvgView.IsDefaultColorProperty, false);
            clockIcon.Style = svgStyle;
            clockIcon.SetValue(SvgView.SvgHeightProperty, 20);
            clockIcon.SetValue(SvgView.SvgWidthProperty, 20);
            clockIcon.VerticalOptions = LayoutOptions.Center;

            var scanTimeTitleLabel = new LargeLabel
            {
                FontSize = 14,
                Text = AppResources.ControlPointActivityPage_OkutmaZamani
            };

            var arrivalTimeLabel = new LargeLabel
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            arrivalTimeLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.ControlPointActivity.ArrivalTime", source: this));

            var scanTimePanel = new StackLayout { Orientation = StackOrientation.Horizontal };
            scanTimePanel.Children.Add(clockIcon);
            scanTimePanel.Children.Add(scanTimeTitleLabel);
            scanTimePanel.Children.Add(arrivalTimeLabel);

            var scanTimeFrame = new Frame
            {
                Margin = new Thickness(10, 0),
                Padding = new Thickness(15),
                BorderColor = borderColor,
                CornerRadius = 8,
                HasShadow = false,
                IsClippedToBounds = true,
                Content = scanTimePanel
            };

            // Checklist
            var checklistTitleLabel = new LargeLabel
            {
                Margin = new Thickness(10, 10, 10, 5),
                FontSize = 14,
                Text = AppResources.IndependentMaintenanceCreatePage_KontrolListesi,
                TextColor = darkTextColor
            };
            checklistTitleLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HasQuesitons", source: this));

            var questionList = new StackLayout
            {
                Margin = new Thickness(0),
                Spacing = 0
            };
            BindableLayout.SetItemTemplate(questionList, questionTemplate);
            questionList.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ControlPointActivity.QuestionResponses"));

            var questionsFrame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0, 10),
                BackgroundColor = Color.FromHex("#F8F8F8"),
                HasShadow = false,
                Content = questionList
            };
            questionsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HasQuesitons", source: this));

            // Images
            var imageGallery = new ImageGallery();
            imageGallery.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(15));
            imageGallery.HorizontalOptions = LayoutOptions.FillAndExpand;
            imageGallery.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ControlPointActivity.HasImages", source: this));
            imageGallery.SetBinding(ImageGallery.ItemsSourceProperty, new Binding("BindingContext.ControlPointActivity.ImageUrls", source: this));

            // Personnel description
            var descriptionTitleLabel = new LargeLabel
            {
                FontSize = 14,
                Text = AppResources.PrintManager_Aciklama
            };

            var personnelDescriptionLabel = new LargeLabel { FontSize = 14 };
            personnelDescriptionLabel.SetBinding(Label.TextProperty, new Binding("BindingContext.ControlPointActivity.PersonnelDescription", source: this));

            var personnelDescriptionPanel = new StackLayout { Orientation = StackOrientation.Vertical };
            personnelDescriptionPanel.Children.Add(descriptionTitleLabel);
            personnelDescriptionPanel.Children.Add(personnelDescriptionLabel);

            var personnelDescriptionFrame = new Frame
            {
                Margin = new Thickness(10, 0),
                Padding = new Thickness(15),
                BorderColor = borderColor,
                CornerRadius = 8,
                HasShadow = false,
                IsClippedToBounds = true,
                Content = personnelDescriptionPanel
            };
            personnelDescriptionFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.ControlPointActivity.HasPersonnelDescription", source: this));

            var detailsPanel = new StackLayout();
            Grid.SetRow(detailsPanel, 1);
            detailsPanel.Children.Add(summaryCard);
            detailsPanel.Children.Add(managerDescriptionFrame);
            detailsPanel.Children.Add(scanTimeFrame);
            detailsPanel.Children.Add(checklistTitleLabel);
            detailsPanel.Children.Add(questionsFrame);
            detailsPanel.Children.Add(imageGallery);
            detailsPanel.Children.Add(personnelDescriptionFrame);

            var contentGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            contentGrid.Children.Add(headerPanel);
            contentGrid.Children.Add(detailsPanel);

            var scrollContent = new StackLayout();
            scrollContent.Children.Add(contentGrid);

            var scrollView = new ScrollView
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = scrollContent
            };

            // Footer
            var closeButton = new IconableRoundedButton();
            closeButton.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(10, 0, 10, 10));
            closeButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, new Binding("BindingContext.CloseCommand", source: this));
            closeButton.FillColor = (Color)Application.Current.Resources["VelledorColor"];
            closeButton.HeightRequest = 40;
            closeButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            closeButton.SetValue(IconableRoundedButton.TextProperty, AppResources.NfcManager_Kapat);
            closeButton.SetValue(IconableRoundedButton.TextColorProperty, Color.White);
            closeButton.VerticalOptions = LayoutOptions.Center;

            var footer = new StackLayout { VerticalOptions = LayoutOptions.EndAndExpand };
            Grid.SetRow(footer, 1);
            footer.Children.Add(new BoxView { Style = boxStyle });
            footer.Children.Add(closeButton);

            var rootGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            rootGrid.Children.Add(scrollView);
            rootGrid.Children.Add(footer);

            Content = rootGrid;
        }
    }
}
