/*
 * Builds a tappable selection control. It is a grid whose first column stacks a checked and an
 * unchecked SVG icon in the same cell, with their visibility bound to IsSelected so the two icons
 * swap as the flag flips. A tap anywhere on the grid negates IsSelected, and the TwoWay default
 * pushes that change back to a bound source. ControlType picks the pair of icon files, and
 * LabelTemplate supplies the view placed beside the icons in column 1. A ControlType change
 * overwrites both path properties, so custom icon paths have to be set after it.
 */
using ZalleVia.Converters;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class CheckboxRadio : ContentView
    {
        #region Properties
        /// <summary>
        /// The default of 10.0 matches the grid's initial ColumnSpacing. The constructor binds the
        /// grid's spacing to this value, so it governs the gap between the icon column and the
        /// label column.
        /// </summary>
        public static readonly BindableProperty ControlColumnSpacingProperty = BindableProperty.Create(nameof(ControlColumnSpacing), typeof(double), typeof(CheckboxRadio), 10.0, BindingMode.OneWay);
        /// <summary>
        /// The defaults equal the Radio pair written by TypeChanged, so a control left at the
        /// default ControlType shows radio icons even though TypeChanged never runs for an
        /// unchanged default.
        /// </summary>
        public static readonly BindableProperty UnCheckedSvgPathProperty = BindableProperty.Create(nameof(UnCheckedSvgPath), typeof(string), typeof(CheckboxRadio), defaultValue: "RadioUnchecked.svg", BindingMode.OneWay);
        public static readonly BindableProperty CheckedSvgPathProperty = BindableProperty.Create(nameof(CheckedSvgPath), typeof(string), typeof(CheckboxRadio), defaultValue: "RadioChecked.svg", BindingMode.OneWay);
        /// <summary>
        /// TwoWay by default, so the toggle made by a tap flows back to whatever IsSelected is
        /// bound to.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(CheckboxRadio), false, BindingMode.TwoWay);

        /// <summary>
        /// Runs on each LabelTemplate change. It builds one instance of the new template and places
        /// it at column 1, row 0 of MainLayout. A null new value adds nothing.
        /// </summary>
        private static void DataTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CheckboxRadio;

            if (control != null)
            {
                if (newValue is DataTemplate dataTemplate)
                {
                    var templateContent = dataTemplate.CreateContent();

                    // Template content that is a View is used directly. Otherwise it is cast to
                    // ViewCell and its View is taken, so content of any other type throws
                    // InvalidCastException.
                    var viewCell = templateContent is View ? templateContent as View : ((ViewCell)templateContent).View;

                    control.MainLayout.Children.Add(viewCell, 1, 0);
                }
            }
        }

        /// <summary>
        /// The default is default(RepeaterView), which is null, so a label view appears only once a
        /// template is assigned.
        /// </summary>
        public static readonly BindableProperty LabelTemplateProperty = BindableProperty.Create(propertyName: nameof(LabelTemplate), typeof(DataTemplate), typeof(CheckboxRadio), default(RepeaterView), BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(DataTemplateChanged), null, null, null);

        /// <summary>
        /// Maps ControlType to a pair of icon files. Checkbox gets the checkbox pair, while Radio
        /// and any other value get the radio pair. Writing the path properties here replaces any
        /// values set on them earlier.
        /// </summary>
        private static void TypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CheckboxRadio;

            if (control != null)
            {
                if (newValue is RadioType radioType)
                {
                    switch (radioType)
                    {
                        case RadioType.Radio:
                            {
                                control.CheckedSvgPath = "RadioChecked.svg";
                                control.UnCheckedSvgPath = "RadioUnchecked.svg";
                            }
                            break;
                        case RadioType.Checkbox:
                            {
                                control.CheckedSvgPath = "CheckboxChecked.svg";
                                control.UnCheckedSvgPath = "CheckboxUnchecked.svg";
                            }
                            break;
                        default:
                            {
                                control.CheckedSvgPath = "RadioChecked.svg";
                                control.UnCheckedSvgPath = "RadioUnchecked.svg";
                            }
                            break;
                    }
                }
            }
        }

        public static readonly BindableProperty ControlTypeProperty = BindableProperty.Create(propertyName: nameof(ControlType), typeof(RadioType), typeof(CheckboxRadio), RadioType.Radio, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(TypeChanged), null, null, null);

        #endregion Properties

        #region Methods
        public CheckboxRadio()
        {
            #region MainLayout

            // ColumnSpacing 10 holds only until the ControlColumnSpacing binding below is applied.
            MainLayout = new Grid
            {
                ColumnSpacing = 10,
                Padding = 0,
                RowSpacing = 0
            };

            MainLayout.SetBinding(Grid.ColumnSpacingProperty, new Binding("ControlColumnSpacing", source: this));

            // The command negates the current value. SetValue on the bindable property raises
            // change notification, which drives the visibility bindings of both icons.
            MainLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    SetValue(IsSelectedProperty, !IsSelected);
                })
            });

            MainLayout.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Auto
            });

            MainLayout.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Auto
            });

            #endregion MainLayout

            #region CheckedPath

            // The checked icon is 20 by 20 and is visible while IsSelected is true.
            SvgView pathCheck = new SvgView()
            {
                IsDefaultColor = true,
                SvgWidth = 20,
                SvgHeight = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
            };

            pathCheck.SetBinding(SvgView.ImageProperty, new Binding("CheckedSvgPath",source: this));
            pathCheck.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected",source: this));

            #endregion CheckedPath

            #region UnCheckedPath

            SvgView path = new SvgView()
            {
                IsDefaultColor = true,
                SvgWidth = 20,
                SvgHeight = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
            };

            path.SetBinding(SvgView.ImageProperty, new Binding("UnCheckedSvgPath", source: this));
            // Uses the same IsSelected flag passed through BoolToReverseConverter. Both icons are
            // added to cell 0,0, so they overlay each other and this binding is what tells them
            // apart.
            path.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected", converter: new BoolToReverseConverter(), source: this));

            #endregion UnCheckedPath

            MainLayout.Children.Add(pathCheck, 0, 0);
            MainLayout.Children.Add(path, 0, 0);

            Content = MainLayout;
        }

        /// <summary>
        /// Public and settable. DataTemplateChanged adds label views to whatever grid this holds,
        /// while Content keeps the grid assigned in the constructor.
        /// </summary>
        public Grid MainLayout { get; set; }

        public double ControlColumnSpacing
        {
            get => (double)GetValue(ControlColumnSpacingProperty);
            set => SetValue(ControlColumnSpacingProperty, value);
        }

        public string UnCheckedSvgPath
        {
            get => (string)GetValue(UnCheckedSvgPathProperty);
            set => SetValue(UnCheckedSvgPathProperty, value);
        }

        public string CheckedSvgPath
        {
            get => (string)GetValue(CheckedSvgPathProperty);
            set => SetValue(CheckedSvgPathProperty, value);
        }

        public DataTemplate LabelTemplate
        {
            get => (DataTemplate)GetValue(LabelTemplateProperty);
            set => SetValue(LabelTemplateProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public RadioType ControlType
        {
            get => (RadioType)GetValue(ControlTypeProperty);
            set => SetValue(ControlTypeProperty, value);
        }
        #endregion Methods
    }
}
