/*
 * Builds the page in code: a scrolling transaction view with a category accordion above a button
 * bar.
 */
using ZalleVia.Converters;
using ZalleVia.CustomControls;
using ZalleVia.CustomControls.AccordionControl;
using ZalleVia.Globalization;
using ZalleVia.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZalleVia.Modules.Bank
{
    public partial class BankCategories : BankCategoriesBase
    {
        /// <summary>
        /// Every binding uses this page as its source, so each path starts with BindingContext.
        /// </summary>
        private void InitializeComponent()
        {
            Binding Bind(string path, IValueConverter converter = null) => new Binding(path, converter: converter, source: this);
            object FindStaticResource(string key) => Application.Current.Resources[key];

            var intToBool = new IntegerToBoolConverter();
            var resources = new ResourceDictionary();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("BankCategoriesRoot", this);
            if (StyleId == null)
                StyleId = "BankCategoriesRoot";
            BankCategoriesRoot = this;
            Resources = resources;
            resources.Add("intToBool", intToBool);

            SetBinding(Page.TitleProperty, Bind("BindingContext.CurrentTransaction.BankDetail.CashName"));
            SetValue(VisualElement.BackgroundColorProperty, Color.White);

            var grid = new Grid { RowSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Scrollable content
            var content = new StackLayout();
            var scrollView = new ScrollView { Content = content };
            Grid.SetRow(scrollView, 0);

            var navigation = new NavigationTemplate { Margin = new Thickness(10) };
            navigation.SetBinding(NavigationTemplate.BadgeCountProperty, Bind("BindingContext.CurrentTransaction.TransactionCount"));
            navigation.SetBinding(NavigationTemplate.IsDisabledNextButtonProperty, Bind("BindingContext.DisabledNextBankButton"));
            navigation.SetBinding(NavigationTemplate.IsDisabledPreviousButtonProperty, Bind("BindingContext.DisabledPreviousBankButton"));
            navigation.SetBinding(NavigationTemplate.NextCommandProperty, Bind("BindingContext.NextBankCommand"));
            navigation.SetBinding(NavigationTemplate.PreviousCommandProperty, Bind("BindingContext.PreviousBankCommand"));
            content.Children.Add(navigation);

            var transactionPanel = new StackLayout { Padding = new Thickness(0), Spacing = 10 };

            var detailPanel = new StackLayout { Margin = new Thickness(10), Spacing = 10 };

            var descriptionLabel = new LargeLabel();
            descriptionLabel.SetBinding(Label.TextProperty, Bind("BindingContext.CurrentTransactionRow.Description"));
            detailPanel.Children.Add(descriptionLabel);

            var infoRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 10 };

            var voucherPanel = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            var voucherIcon = new SvgView();
            voucherIcon.SetValue(SvgView.ImageProperty, "Sharp.svg");
            voucherIcon.Style = (Style)FindStaticResource("svgStyle");
            voucherIcon.SetValue(SvgView.SvgHeightProperty, 10);
            voucherIcon.SetValue(SvgView.SvgWidthProperty, 10);
            voucherPanel.Children.Add(voucherIcon);
            var voucherLabel = new SmallLabel();
            voucherLabel.SetBinding(Label.TextProperty, Bind("BindingContext.CurrentTransactionRow.VoucherNo"));
            voucherPanel.Children.Add(voucherLabel);
            infoRow.Children.Add(voucherPanel);

            var datePanel = new StackLayout { Orientation = StackOrientation.Horizontal };
            var dateIcon = new SvgView();
            dateIcon.SetValue(SvgView.ImageProperty, "Date.svg");
            dateIcon.Style = (Style)FindStaticResource("svgStyle");
            dateIcon.SetValue(SvgView.SvgHeightProperty, 10);
            dateIcon.SetValue(SvgView.SvgWidthProperty, 10);
            datePanel.Children.Add(dateIcon);
            var dateLabel = new SmallLabel();
            dateLabel.SetBinding(Label.TextProperty, Bind("BindingContext.CurrentTransactionRow.Date"));
            datePanel.Children.Add(dateLabel);
            infoRow.Children.Add(datePanel);

            detailPanel.Children.Add(infoRow);
            transactionPanel.Children.Add(detailPanel);

            var amountPanel = new StackLayout
            {
                Padding = new Thickness(10),
                BackgroundColor = new Color(0.2980392277240753, 0.8509804010391235, 0.3921568691730499, 0.10196078568696976),
                Orientation = StackOrientation.Horizontal
            };
            var amountTitle = new LargeLabel();
            amountTitle.SetValue(Label.TextProperty, AppResources.BankCategories_Tutar);
            amountPanel.Children.Add(amountTitle);
            var amountLabel = new MoneyLabel();
            amountLabel.SetBinding(MoneyLabel.CurrencyProperty, Bind("BindingContext.CurrentTransactionRow.Currency"));
            amountLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            amountLabel.SetBinding(MoneyLabel.MoneyProperty, Bind("BindingContext.CurrentTransactionRow.Amount", (IValueConverter)FindStaticResource("moneyConverter")));
            amountLabel.SetBinding(MoneyLabel.TextColorProperty, Bind("BindingContext.CurrentTransactionRow.AmountColor"));
            amountPanel.Children.Add(amountLabel);
            transactionPanel.Children.Add(amountPanel);

            var userChooser = new IconableChooseControl { Margin = new Thickness(10) };
            userChooser.SetValue(IconableChooseControl.IsRequiredProperty, true);
            userChooser.SetValue(IconableChooseControl.LabelTextProperty, AppResources.BankCategories_Kisi);
            userChooser.SetValue(IconableChooseControl.ShowLabelProperty, true);
            userChooser.SetBinding(IconableChooseControl.TabbedCommandProperty, Bind("BindingContext.NavigateToUserCommand"));
            userChooser.SetBinding(IconableChooseControl.TextProperty, Bind("BindingContext.SelectedUser.FullName"));
            transactionPanel.Children.Add(userChooser);

            content.Children.Add(transactionPanel);

            var accordion = new CustomAccordionView { Margin = new Thickness(10, 0) };
            accordion.SetBinding(CustomAccordionView.HidePredicateProperty, Bind("BindingContext.HidePredicate"));
            accordion.SetBinding(CustomAccordionView.InitOrderPredicateProperty, Bind("BindingContext.InitOrderPredicate"));
            accordion.InnerContentBindingPath = "Categories";
            accordion.InnerContentHeightRequest = 78;
            accordion.InnerContentOrderPropertyPath = "Id";
            accordion.SetBinding(CustomAccordionView.ItemsSourceProperty, Bind("BindingContext.ApartmentList"));
            accordion.SetBinding(CustomAccordionView.ShowPredicateProperty, Bind("BindingContext.ShowPredicate"));

            DataTemplate headerTemplate = null;
            headerTemplate = new DataTemplate(() => new HeaderTemplateLoader { parentValues = new object[] { headerTemplate, accordion, content, scrollView, grid, this }, root = this }.LoadDataTemplate());
            accordion.SetValue(CustomAccordionView.HeaderTemplateProperty, headerTemplate);

            DataTemplate itemTemplate = null;
            itemTemplate = new DataTemplate(() => new ItemTemplateLoader { parentValues = new object[] { itemTemplate, accordion, content, scrollView, grid, this }, root = this }.LoadDataTemplate());
            accordion.SetValue(CustomAccordionView.ItemTemplateProperty, itemTemplate);

            DataTemplate footerTemplate = null;
            footerTemplate = new DataTemplate(() => new FooterTemplateLoader { parentValues = new object[] { footerTemplate, accordion, content, scrollView, grid, this }, root = this }.LoadDataTemplate());
            accordion.SetValue(CustomAccordionView.FooterTemplateProperty, footerTemplate);

            DataTemplate footerOpenedTemplate = null;
            footerOpenedTemplate = new DataTemplate(() => new FooterOpenedTemplateLoader { parentValues = new object[] { footerOpenedTemplate, accordion, content, scrollView, grid, this }, root = this }.LoadDataTemplate());
            accordion.SetValue(CustomAccordionView.FooterOpenedTemplateProperty, footerOpenedTemplate);

            content.Children.Add(accordion);

            var typedTotalPanel = new StackLayout { Margin = new Thickness(0, 10) };
            typedTotalPanel.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.TotalAmountUserTyped", intToBool));

            var typedTotalRow = new StackLayout { Padding = new Thickness(10), Orientation = StackOrientation.Horizontal };
            typedTotalRow.SetBinding(VisualElement.BackgroundColorProperty, Bind("BindingContext.TotalAmountUserTypedBackgroundColor"));
            var typedTotalTitle = new MediumLabel();
            typedTotalTitle.SetValue(Label.FontAttributesProperty, FontAttributes.Bold);
            typedTotalTitle.SetValue(Label.TextProperty, AppResources.BankCategories_IslenenTutar);
            typedTotalRow.Children.Add(typedTotalTitle);
            var typedTotalLabel = new MoneyLabel();
            typedTotalLabel.SetBinding(MoneyLabel.CurrencyProperty, Bind("BindingContext.CurrentTransactionRow.Currency"));
            typedTotalLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            typedTotalLabel.SetBinding(MoneyLabel.MoneyProperty, Bind("BindingContext.TotalAmountUserTyped", (IValueConverter)FindStaticResource("moneyConverter")));
            typedTotalLabel.SetBinding(MoneyLabel.TextColorProperty, Bind("BindingContext.TotalAmountUserTypedTextColor"));
            typedTotalRow.Children.Add(typedTotalLabel);
            typedTotalPanel.Children.Add(typedTotalRow);

            var typedTotalText = new SmallLabel
            {
                Margin = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            typedTotalText.SetBinding(Label.TextProperty, Bind("BindingContext.TotalAmountUserTypedText"));
            typedTotalText.SetBinding(Label.TextColorProperty, Bind("BindingContext.TotalAmountUserTypedTextColor"));
            typedTotalPanel.Children.Add(typedTotalText);

            content.Children.Add(typedTotalPanel);
            grid.Children.Add(scrollView);

            // Action bar
            var actionBar = new StackLayout { BackgroundColor = new Color(1, 1, 1, 0.8509804010391235) };
            Grid.SetRow(actionBar, 1);
            actionBar.SetBinding(VisualElement.IsVisibleProperty, Bind("BindingContext.HasInsertAccess"));

            var separator = new BoxView { Style = (Style)FindStaticResource("boxStyle") };
            actionBar.Children.Add(separator);

            var buttonGrid = new Grid { Padding = new Thickness(10) };

            var removeButton = new IconableRoundedButton();
            Grid.SetColumn(removeButton, 0);
            removeButton.BorderColor = (Color)FindStaticResource("VelledorColor");
            removeButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, Bind("BindingContext.ShowRemoveTransactionPopup"));
            removeButton.SetValue(IconableRoundedButton.FillColorProperty, Color.White);
            removeButton.SetValue(IconableRoundedButton.ShowIconProperty, true);
            removeButton.SvgColor = (Color)FindStaticResource("VelledorColor");
            removeButton.SetValue(IconableRoundedButton.SvgNameProperty, "CancelIcon.svg");
            removeButton.SetValue(IconableRoundedButton.TextProperty, AppResources.NewTourRouteViewModel_Sil);
            removeButton.TextColor = (Color)FindStaticResource("VelledorColor");
            removeButton.VerticalOptions = LayoutOptions.Center;
            buttonGrid.Children.Add(removeButton);

            var approveButton = new IconableRoundedButton();
            Grid.SetColumn(approveButton, 1);
            approveButton.SetBinding(IconableRoundedButton.ButtonCommandProperty, Bind("BindingContext.ApproveTransactionCommand"));
            approveButton.FillColor = (Color)FindStaticResource("VelledorColor");
            approveButton.SetBinding(IconableRoundedButton.IsDisabledProperty, Bind("BindingContext.ApproveButtonIsDisabled"));
            approveButton.SetValue(IconableRoundedButton.ShowIconProperty, true);
            approveButton.SetValue(IconableRoundedButton.SvgColorProperty, Color.White);
            approveButton.SetValue(IconableRoundedButton.SvgNameProperty, "SaveIcon.svg");
            approveButton.SetValue(IconableRoundedButton.TextProperty, AppResources.BankCategories_Onayla);
            approveButton.SetValue(IconableRoundedButton.TextColorProperty, Color.White);
            approveButton.VerticalOptions = LayoutOptions.Center;
            buttonGrid.Children.Add(approveButton);

            actionBar.Children.Add(buttonGrid);
            grid.Children.Add(actionBar);

            SetValue(ContentPage.ContentProperty, grid);
        }
    }
}
