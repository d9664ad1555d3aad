/*
 * Builds a labelled numeric input for amounts: an optional title, a rounded frame holding a
 * Syncfusion numeric text box with a grey add-on label on its right, and an error label below. The
 * text box's value is bound through ValidatableObject to that object's Value. Assigning
 * ValidatableObject also binds IsValid and ErrorMessage to the same object, so its validation
 * state drives the error label's fade and slide animations. Other bindable properties reach the
 * text box either through bindings made in the constructor or through static change callbacks that
 * write to the private NumericTextBox and AddOnContainer. Each change of the text box's value can
 * run ValueChangedCommand, with the bound object as its parameter.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using Syncfusion.SfNumericTextBox.XForms;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// A vertical stack of three children in a fixed order (title, framed input, error label),
    /// separated by a Spacing of 3.
    /// </summary>
    public class IconableNumericEntry : StackLayout
    {
        /// <summary>
        /// When this changes, its callback binds IsValid and ErrorMessage to the assigned object by
        /// member name. Those bindings, and the Value binding on the text box, resolve only if the
        /// object has members with those names.
        /// </summary>
        public static readonly BindableProperty ValidatableObjectProperty = BindableProperty.Create(nameof(ValidatableObject), typeof(object), typeof(IconableNumericEntry), null, BindingMode.TwoWay, propertyChanged: ValidatableChanged);
        public static readonly BindableProperty AddonTextProperty = BindableProperty.Create(nameof(AddonText), typeof(string), typeof(IconableNumericEntry), null, BindingMode.TwoWay);
        public static readonly BindableProperty ValueChangedCommandProperty = BindableProperty.Create(nameof(ValueChangedCommand), typeof(System.Windows.Input.ICommand), typeof(IconableNumericEntry), null, BindingMode.TwoWay);
        public static readonly BindableProperty HasTitleProperty = BindableProperty.Create(nameof(HasTitle), typeof(bool), typeof(IconableNumericEntry), false, BindingMode.TwoWay);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(IconableNumericEntry), null, BindingMode.TwoWay);
        /// <summary>
        /// The default is true, and change callbacks run only when the value actually changes. The
        /// error label therefore stays in its hidden constructor state until the bound object
        /// reports false.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(IconableNumericEntry), true, BindingMode.TwoWay, propertyChanged: ErrorChanged);
        public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(IconableNumericEntry), string.Empty, BindingMode.TwoWay);
        /// <summary>
        /// This callback and the next three push new values straight into the private controls. The
        /// constructor copies the defaults of EnableGroupSeparator and AllowNull into the text box
        /// itself, because callbacks do not run for default values.
        /// </summary>
        public static readonly BindableProperty EnableGroupSeparatorProperty = BindableProperty.Create(nameof(EnableGroupSeparator), typeof(bool), typeof(IconableNumericEntry), true, BindingMode.TwoWay, propertyChanged: EnableGroupSeparatorPropertyChanged);
        public static readonly BindableProperty ShowAddonProperty = BindableProperty.Create(nameof(ShowAddon), typeof(bool), typeof(IconableNumericEntry), true, BindingMode.TwoWay, propertyChanged: ShowAddOnPropertyChanged);
        public static readonly BindableProperty AllowNullProperty = BindableProperty.Create(nameof(AllowNull), typeof(bool), typeof(IconableNumericEntry), false, BindingMode.TwoWay, propertyChanged: AllowNullPropertyChanged);
        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(nameof(TextAlignment), typeof(TextAlignment), typeof(IconableNumericEntry), TextAlignment.End, BindingMode.TwoWay, propertyChanged: TextAlignmentPropertyChanged);
        /// <summary>
        /// The constructor binds this to the text box's Maximum. Its default of int.MaxValue
        /// (2,147,483,647) therefore replaces the larger literal Maximum given when the text box is
        /// created, unless a caller sets another value.
        /// </summary>
        public static readonly BindableProperty MaximumValueProperty = BindableProperty.Create(nameof(MaximumValue), typeof(int), typeof(IconableNumericEntry), int.MaxValue, BindingMode.TwoWay);
        /// <summary>
        /// The constructor binds this to the text box's MaximumNumberDecimalDigits. Its default of
        /// 2 matches the literal set at construction and the "0.00" watermark.
        /// </summary>
        public static readonly BindableProperty MaximumNumberDecimalDigitProperty = BindableProperty.Create(nameof(MaximumNumberDecimalDigit), typeof(int), typeof(IconableNumericEntry), 2, BindingMode.TwoWay);


        /// <summary>
        /// Created in the constructor and added as the last child. ErrorChanged animates whichever
        /// view this property holds.
        /// </summary>
        public MicroLabel ErrorLabel { get; set; }

        public object ValidatableObject
        {
            get { return GetValue(ValidatableObjectProperty); }
            set { SetValue(ValidatableObjectProperty, value); }
        }

        public string AddonText
        {
            get { return (string)GetValue(AddonTextProperty); }
            set { SetValue(AddonTextProperty, value); }
        }

        public System.Windows.Input.ICommand ValueChangedCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ValueChangedCommandProperty); }
            set { SetValue(ValueChangedCommandProperty, value); }
        }

        public bool HasTitle
        {
            get { return (bool)GetValue(HasTitleProperty); }
            set { SetValue(HasTitleProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        static void EnableGroupSeparatorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = bindable as IconableNumericEntry;
            if (item != null && newValue is bool value)
            {
                item.NumericTextBox.EnableGroupSeparator = value;
            }
        }

        public bool EnableGroupSeparator
        {
            get { return (bool)GetValue(EnableGroupSeparatorProperty); }
            set { SetValue(EnableGroupSeparatorProperty, value); }
        }

        static void ShowAddOnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = bindable as IconableNumericEntry;
            if (item != null && newValue is bool value)
            {
                item.AddOnContainer.IsVisible = value;

            }
        }

        public bool ShowAddon
        {
            get { return (bool)GetValue(ShowAddonProperty); }
            set { SetValue(ShowAddonProperty, value); }
        }

        static void AllowNullPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = bindable as IconableNumericEntry;
            if (item != null && newValue is bool value)
            {
                item.NumericTextBox.AllowNull = value;
            }
        }

        public bool AllowNull
        {
            get { return (bool)GetValue(AllowNullProperty); }
            set { SetValue(AllowNullProperty, value); }
        }

        static void TextAlignmentPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = bindable as IconableNumericEntry;
            if (item != null && newValue is TextAlignment value)
            {
                item.NumericTextBox.TextAlignment = value;
            }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set
            {
                SetValue(TextAlignmentProperty, value);
            }
        }

        public int MaximumValue
        {
            get { return (int)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }

        public int MaximumNumberDecimalDigit
        {
            get { return (int)GetValue(MaximumNumberDecimalDigitProperty); }
            set { SetValue(MaximumNumberDecimalDigitProperty, value); }
        }

        /// <summary>
        /// Its visibility is switched by the ShowAddon callback.
        /// </summary>
        RoundedRectangle AddOnContainer { get; set; }

        /// <summary>
        /// Both private controls are created in the constructor, before any property can be set on
        /// the instance, so the static callbacks use them without null checks.
        /// </summary>
        SfNumericTextBox NumericTextBox { get; set; }

        public IconableNumericEntry()
        {
            Spacing = 3;

            // Hidden unless HasTitle is true, and HasTitle defaults to false.
            var titleLabel = new MediumLabel
            {
                HorizontalTextAlignment = TextAlignment.Start
            };
            titleLabel.SetBinding(IsVisibleProperty, new Binding(nameof(HasTitle), source: this));
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            // With the "n" format and the tr-TR culture, 1234.5 is formatted as 1.234,50 (dot for
            // thousands, comma for decimals). AllowNull and EnableGroupSeparator here read the
            // bindable defaults (false and true), since nothing has been set on the instance yet.
            NumericTextBox = new SfNumericTextBox
            {
                BorderColor = Color.White,
                BackgroundColor = Color.Transparent,
                FormatString = "n",
                TextAlignment = TextAlignment.End,
                ParserMode = Parsers.Parse,
                AllowNull = AllowNull,
                Margin = Device.RuntimePlatform == "Android" ? new Thickness(10, 0, 5, -4) : new Thickness(10, 2, 2, 2),
                FontSize = 13,
                Watermark = "0.00",
                Maximum = 999999999999999,
                FontFamily = Device.RuntimePlatform == "Android" ? "Poppins-Regular.ttf#Poppins-Regular" : "Poppins-Regular",
                WatermarkColor = Color.FromHex("#e0e0e1"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Culture = new CultureInfo("tr-TR"),
                TextColor = Color.FromHex("#3b3b3b"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                EnableGroupSeparator = EnableGroupSeparator,
                MaximumNumberDecimalDigits = 2
            };
            // The path goes through ValidatableObject to its Value, so the amount follows
            // whichever object is bound. Any object exposing a Value member works, because the
            // path is resolved by name rather than through the ValidatableProperty type.
            NumericTextBox.SetBinding(SfNumericTextBox.ValueProperty, new Binding(nameof(ValidatableObject) + "." + nameof(ValidatableProperty<object>.Value), source: this));
            NumericTextBox.SetBinding(SfNumericTextBox.MaximumProperty, new Binding(nameof(MaximumValue), source: this));
            NumericTextBox.SetBinding(SfNumericTextBox.MaximumNumberDecimalDigitsProperty, new Binding(nameof(MaximumNumberDecimalDigit), source: this));
            // This listens to every property change on the text box, and the handler filters for
            // Value.
            NumericTextBox.PropertyChanged += Entry_PropertyChanged;

            contentGrid.Children.Add(NumericTextBox);

            // On Android only, a white bar 4 units high goes into the same grid cell as the text
            // box, aligned to the bottom. It is therefore drawn over the text box's lower edge,
            // which the Android margin of -4 extends downward.
            if (Device.RuntimePlatform == "Android")
            {
                var lineBox = new BoxView
                {
                    BackgroundColor = Color.White,
                    HeightRequest = 4,
                    Margin = new Thickness(3, 0, 3, 2),
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                contentGrid.Children.Add(lineBox, 0, 0);
            }

            // ButtonCommand focuses the text box, so a tap anywhere on the frame moves input into
            // the field.
            var numericTextBoxContainer = new RoundedRectangle
            {
                BorderColor = Color.FromHex("#e0e0e1"),
                ButtonCommand = new CustomCommand(() => NumericTextBox.Focus()),
                FillColor = Color.White,
                FillRectangle = true,
                RectangleType = RectangleTypes.Custom
            };

            // A horizontal row with no spacing: the text grid fills the width and the add-on sits
            // at the end.
            var innerStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
            };
            // IsClickable is false, so taps on the add-on do not trigger anything on it.
            AddOnContainer = new RoundedRectangle
            {
                BorderColor = Color.FromHex("#e0e0e1"),
                FillColor = Color.FromHex("#d2d2d2"),
                FillRectangle = true,
                BorderRadius = new Thickness(0, 5, 5, 0),
                HorizontalOptions = LayoutOptions.End,
                IsClickable = false,
                RectangleType = RectangleTypes.Custom

            };

            var innerLabel = new SmallLabel
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            innerLabel.SetBinding(Label.TextProperty, new Binding(nameof(AddonText), source: this));

            AddOnContainer.InnerContent = innerLabel;

            innerStackLayout.Children.Add(contentGrid);
            innerStackLayout.Children.Add(AddOnContainer);

            numericTextBoxContainer.InnerContent = innerStackLayout;

            // Starts fully transparent and shifted 30 units up, the same state HideErrorLabel
            // animates to. The first show therefore slides it down into place.
            ErrorLabel = new MicroLabel
            {
                HorizontalTextAlignment = TextAlignment.End,
                Opacity = 0,
                TextColor = Color.FromHex("#e42929"),
                TranslationY = -30,
            };
            ErrorLabel.SetBinding(Label.TextProperty, new Binding(nameof(ErrorMessage), source: this));

            Children.Add(titleLabel);
            Children.Add(numericTextBoxContainer);
            Children.Add(ErrorLabel);
            // A tap anywhere on the whole control, the title included, also focuses the text box.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => NumericTextBox.Focus()) });
        }

        /// <summary>
        /// Runs ValueChangedCommand whenever the text box's Value changes, whether the user typed
        /// or the bound source changed. A null value (possible when AllowNull is true) raises
        /// nothing. The command receives ValidatableObject rather than the number, so it must read
        /// the amount from that object.
        /// </summary>
        private void Entry_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SfNumericTextBox.ValueProperty.PropertyName)
            {
                if (sender is SfNumericTextBox numericTextBox)
                {
                    if (numericTextBox != null && numericTextBox.Value != null && ValueChangedCommand != null && ValueChangedCommand.CanExecute(ValidatableObject))
                    {
                        ValueChangedCommand.Execute(ValidatableObject);
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds IsValid and ErrorMessage to the new object by member name. SetBinding replaces
        /// the earlier binding on each property, so switching objects moves validation tracking to
        /// the new one. A null object adds no bindings.
        /// </summary>
        static void ValidatableChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = bindable as IconableNumericEntry;
            if (item != null && newValue != null)
            {
                item.SetBinding(IsValidProperty, new Binding(nameof(ValidatableProperty<object>.IsValid), source: newValue));
                item.SetBinding(ErrorMessageProperty, new Binding(nameof(ValidatableProperty<object>.ErrorMessage), source: newValue));
            }
        }

        /// <summary>
        /// A value of true hides the error label; any other value shows it.
        /// </summary>
        static void ErrorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = bindable as IconableNumericEntry;
            if (item != null)
            {
                if (newValue is bool value && value)
                {
                    item.HideErrorLabel(item.ErrorLabel);
                }
                else
                {
                    item.ShowErrorLabelAnimate(item.ErrorLabel);
                }
            }
        }

        /// <summary>
        /// Fades to full opacity and slides from the current offset to 0, both at once over 200 ms.
        /// Because the method is async void, ErrorChanged returns without waiting for the animation
        /// to finish.
        /// </summary>
        private async void ShowErrorLabelAnimate(View control)
        {
            await Task.WhenAll(
                control.FadeTo(1, 200),
                control.TranslateTo(0, 0, 200, Easing.SinOut));
        }

        /// <summary>
        /// The reverse of the show animation: fades out and slides back up to -30 over 200 ms,
        /// restoring the label's starting state.
        /// </summary>
        private async void HideErrorLabel(View control)
        {
            await Task.WhenAll(
                control.FadeTo(0, 200),
                control.TranslateTo(0, -30, 200, Easing.SinIn));
        }
    }
}
