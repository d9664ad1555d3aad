/*
 * Builds the bank categories page's list pieces in code: a row for each category, the closed "show
 * all" footer, and loader classes that hand these builders to the list's templates. The
 * constructor passes the current transaction row and the transaction to the base as Autofac typed
 * parameters before loading the XAML. Row bindings with no source resolve against each category
 * item, while bindings with the page as source read from the page's view model. The footer is
 * built in two states: the closed one here and the opened one in the hide header template.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.CustomControls;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Bank
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankCategories : BankCategoriesBase
    {

        /// <summary>
        /// Autofac matches each TypedParameter by its declared type, not by the constructor
        /// parameter's name.
        /// </summary>
        public BankCategories(BankTransactionsRow currentTransactionRow,
        BankTransactionsDto transaction) : base(new Autofac.TypedParameter[] { new Autofac.TypedParameter(typeof(BankTransactionsRow), currentTransactionRow), new Autofac.TypedParameter(typeof(BankTransactionsDto), transaction) })
        {
            // Runs after the base constructor, which has already received both typed parameters.
            InitializeComponent();
        }

        /// <summary>
        /// One category row of an apartment: name, owed amount and the entry for the amount to post.
        /// </summary>
        private View CreateCategoryItemTemplate()
        {
            var texts = new StackLayout { VerticalOptions = LayoutOptions.Center };
            // A headless layout only arranges its children and gets no native view of its own,
            // which cuts the native views in each row; it can then carry no background or
            // gestures.
            CompressedLayout.SetIsHeadless(texts, true);
            var nameLabel = new MediumLabel();
            nameLabel.SetBinding(Label.TextProperty, nameof(VoucherCategories.Name));
            texts.Children.Add(nameLabel);
            var valueLabel = new SmallLabel();
            valueLabel.SetBinding(Label.TextProperty, nameof(VoucherCategories.ValueFormatted));
            texts.Children.Add(valueLabel);

            var amountEntry = new IconableNumericEntry { WidthRequest = 150 };
            // The source is the page, so this path goes through the page's BindingContext rather
            // than the row's category item; the currency and the value-changed command come from
            // the view model.
            amountEntry.SetBinding(IconableNumericEntry.AddonTextProperty, new Binding("BindingContext.CurrentTransactionRow.Currency", source: this));
            amountEntry.SetBinding(IconableNumericEntry.ValueChangedCommandProperty, new Binding("BindingContext.ValueChangedCommand", source: this));
            // This binding has no source, so it binds to the row's own category item and its value
            // to post.
            amountEntry.SetBinding(IconableNumericEntry.ValidatableObjectProperty, nameof(VoucherCategories.InternalValueForPost));
            var entryStack = new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand, Children = { amountEntry } };
            CompressedLayout.SetIsHeadless(entryStack, true);

            var row = new StackLayout
            {
                Padding = new Thickness(10),
                BackgroundColor = Color.FromRgb(245, 245, 245),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { texts, entryStack }
            };
            // If "boxStyle" is not found, FindStyle returns null and the separator has no style.
            // Its grey matches the box borders.
            var separator = new BoxView { Style = FindStyle("boxStyle"), Color = Color.FromRgb(216, 216, 216) };
            // Zero spacing places the separator directly beneath the row.
            return new StackLayout { Spacing = 0, Children = { row, separator } };
        }

        /// <summary>
        /// The closed footer of an apartment: the "show all" box with a down arrow.
        /// </summary>
        private View CreateShowAllTemplate()
        {
            // This is the same arrow as the hide header's, but without the 180 degree turn, so it
            // points down.
            var arrow = new SvgView { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center, Style = FindStyle("svgStyle") };
            arrow.SetValue(SvgView.ImageProperty, "DownArrow.svg");
            arrow.SetValue(SvgView.SvgHeightProperty, 10);
            arrow.SetValue(SvgView.SvgWidthProperty, 10);

            var box = new RoundedRectangle { FillRectangle = true, IsClickable = false };
            box.SetValue(RoundedRectangle.BorderColorProperty, Color.FromRgb(216, 216, 216));
            box.SetValue(RoundedRectangle.BorderRadiusProperty, new Thickness(5));
            box.SetValue(RoundedRectangle.FillColorProperty, Color.FromRgb(245, 245, 245));
            box.SetValue(RoundedRectangle.RectangleTypeProperty, RectangleTypes.Custom);
            box.InnerContent = new StackLayout
            {
                Padding = new Thickness(10, 0),
                Orientation = StackOrientation.Horizontal,
                Children = { new MediumLabel { Text = AppResources.BankCategories_TumunuGoster, VerticalOptions = LayoutOptions.Center }, arrow }
            };
            return new StackLayout { Padding = new Thickness(10), BackgroundColor = Color.FromRgb(245, 245, 245), Children = { box } };
        }

        /// <summary>
        /// Each loader keeps the page as root and builds a new view on every LoadDataTemplate call,
        /// so no two rows share controls.
        /// </summary>
        private sealed class HeaderTemplateLoader
        {
            public object[] parentValues;
            public BankCategories root;
            /// <summary>
            /// CreateApartmentTemplate returns a template, so CreateContent is needed to create the
            /// view. The other loaders' builders return views directly.
            /// </summary>
            public object LoadDataTemplate() => root.CreateApartmentTemplate().CreateContent();
        }

        private sealed class ItemTemplateLoader
        {
            public object[] parentValues;
            public BankCategories root;
            public object LoadDataTemplate() => root.CreateCategoryItemTemplate();
        }

        private sealed class FooterTemplateLoader
        {
            public object[] parentValues;
            public BankCategories root;
            public object LoadDataTemplate() => root.CreateShowAllTemplate();
        }

        private sealed class FooterOpenedTemplateLoader
        {
            public object[] parentValues;
            public BankCategories root;
            /// <summary>
            /// The opened footer is the hide header, whose arrow is turned to point up.
            /// </summary>
            public object LoadDataTemplate() => root.CreateHideHeaderTemplate();
        }
    }
}
