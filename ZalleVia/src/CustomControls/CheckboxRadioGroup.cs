/*
 * Provides a list of selectable rows backed by a RepeaterView, plus RadioGroupDto, an item type
 * whose selection flag carries a must-be-true validation. CheckboxRadioGroup exposes bindable
 * properties and forwards ItemOrientation, ItemsSource, ItemTemplate, ItemSelectedCommand and
 * SelectionMode to the inner repeater through bindings sourced on itself. Unless replaced, each
 * row is built from a default template that overlays checked and unchecked icons, shows the item's
 * Text and draws a separator line. Values tied to an item, such as Text and IsSelected, come from
 * each row's binding context. Icon paths, icon margin and separator visibility are read from the
 * group control.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Converters;
using ZalleVia.Globalization;
using
 System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// Item model for the group. IsSelected is mirrored into a validatable wrapper so that a
    /// required selection can be checked and its message shown.
    /// </summary>
    public class RadioGroupDto : BindableBase, ISelectable
    {
        public RadioGroupDto()
        {
            // Attaches the rule at construction, so Validate works on a fresh instance without
            // further setup.
            AddValidations();
        }

        public string Text { get; set; }
        private bool isSelected;

        public bool IsRequired { get; set; } = true;

        /// <summary>
        /// The setter writes the backing field, copies the value into InternalIsSelected and raises
        /// change notification, so the wrapper stays equal to the public flag after every set.
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;

                InternalIsSelected.Value = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Excluded from JSON serialization. It starts as false, so an item whose IsSelected was
        /// never set fails validation.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ValidatableProperty<bool> InternalIsSelected { get; set; } = new ValidatableProperty<bool>(false);

        /// <summary>
        /// Runs the wrapper's rules, then raises its value-changed notification so bound error
        /// displays refresh, then returns the result. With the IsTrue rule, an item whose
        /// IsSelected is false returns false.
        /// </summary>
        public bool Validate()
        {
            InternalIsSelected.Validate();
            InternalIsSelected.RaiseValuePropertyChanged();
            return InternalIsSelected.IsValid;
        }

        /// <summary>
        /// Each call appends another rule instance. The constructor already calls it once, so
        /// calling it again adds a second rule with the same message.
        /// </summary>
        public void AddValidations()
        {
            InternalIsSelected.Validations.Add(new IsTrueValidationRule<bool>
            {
                ValidationMessage = AppResources.CheckboxRadioGroup_Secmelisiniz
            });
        }
    }

    /// <summary>
    /// Hosts a RepeaterView as its content and serves as the binding source both for that repeater
    /// and for every row the default template builds.
    /// </summary>
    public class CheckboxRadioGroup : ContentView
    {
        public static readonly BindableProperty ItemOrientationProperty = BindableProperty.Create(nameof(ItemOrientation), typeof(StackOrientation), typeof(CheckboxRadioGroup), StackOrientation.Vertical, BindingMode.OneWay);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(propertyName: nameof(ItemTemplate), returnType: typeof(DataTemplate), declaringType: typeof(CheckboxRadioGroup), defaultValue: null, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(propertyName: nameof(ItemsSource), returnType: typeof(IEnumerable), declaringType: typeof(CheckboxRadioGroup), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Sets the icon file pair for each mode: Single gets radio icons and Multiple gets
        /// checkbox icons, while any other value leaves the current paths as they are. The targets
        /// are plain properties that raise no change notification. Rows whose bindings were already
        /// applied therefore keep the paths they read, so SelectionMode has to be set before rows
        /// are created.
        /// </summary>
        private static void SelectionModeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CheckboxRadioGroup;

            if (control != null)
            {
                if (newValue is RepeaterSelectionMode radioType)
                {
                    switch (radioType)
                    {
                        case RepeaterSelectionMode.Single:
                            {
                                control.CheckedSvgPath = "RadioChecked.svg";
                                control.UnCheckedSvgPath = "RadioUnchecked.svg";
                            }
                            break;
                        case RepeaterSelectionMode.Multiple:
                            {
                                control.CheckedSvgPath = "CheckboxChecked.svg";
                                control.UnCheckedSvgPath = "CheckboxUnchecked.svg";
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The default is Single, which already matches the initial icon paths, so the callback
        /// changes the icons only when another mode is set.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(propertyName: nameof(SelectionMode), typeof(RepeaterSelectionMode), typeof(CheckboxRadioGroup), RepeaterSelectionMode.Single, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(SelectionModeChanged), null, null, null);
        /// <summary>
        /// The default gives each icon 20 units on the left, 15 on top and bottom, and no right
        /// margin.
        /// </summary>
        public static readonly BindableProperty SvgMarginProperty = BindableProperty.Create(nameof(SvgMargin), typeof(Thickness), typeof(CheckboxRadioGroup), new Thickness(20, 15, 0, 15), BindingMode.OneWay);
        /// <summary>
        /// Read by each default row's separator visibility binding.
        /// </summary>
        public static readonly BindableProperty ShowSeperatorProperty = BindableProperty.Create(nameof(ShowSeperator), typeof(bool), typeof(CheckboxRadioGroup), true, BindingMode.OneWay);
        /// <summary>
        /// Forwarded to the repeater's Command property in the constructor.
        /// </summary>
        public static readonly BindableProperty ItemSelectedCommandProperty = BindableProperty.Create(nameof(ItemSelectedCommand), typeof(ICommand), typeof(CheckboxRadioGroup), null, BindingMode.OneWay);

        public StackOrientation ItemOrientation
        {
            get => (StackOrientation)GetValue(ItemOrientationProperty);
            set => SetValue(ItemOrientationProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public RepeaterSelectionMode SelectionMode
        {
            get => (RepeaterSelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public Thickness SvgMargin
        {
            get => (Thickness)GetValue(SvgMarginProperty);
            set => SetValue(SvgMarginProperty, value);
        }

        public bool ShowSeperator
        {
            get => (bool)GetValue(ShowSeperatorProperty);
            set => SetValue(ShowSeperatorProperty, value);
        }

        public ICommand ItemSelectedCommand
        {
            get => (ICommand)GetValue(ItemSelectedCommandProperty);
            set => SetValue(ItemSelectedCommandProperty, value);
        }

        /// <summary>
        /// Plain CLR properties read by the icon bindings of the default template. Their defaults
        /// match Single mode.
        /// </summary>
        public string CheckedSvgPath { get; set; } = "RadioChecked.svg";
        public string UnCheckedSvgPath { get; set; } = "RadioUnchecked.svg";

        /// <summary>
        /// Created in the constructor and set as Content. All of its configuration reaches it
        /// through bindings to this control.
        /// </summary>
        private RepeaterView Repeater { get; set; }

        /// <summary>
        /// Each access builds a new DataTemplate. A row is a two-column grid: column 0 is sized to
        /// the icons and column 1 takes the remaining width for the label. Row 0 is sized to its
        /// content and row 1 is fixed at 1 unit for the separator. The lambda captures this, so
        /// bindings with source this tie each row to the group, while bindings without a source
        /// resolve against the row's binding context.
        /// </summary>
        private DataTemplate DefaultItemTemplate => new DataTemplate(() =>
                                                         {
                                                             Grid MainLayout = new Grid
                                                             {
                                                                 ColumnSpacing = 10,
                                                                 Padding = 0,
                                                                 RowSpacing = 0
                                                             };

                                                             MainLayout.ColumnDefinitions.Add(new ColumnDefinition
                                                             {
                                                                 Width = GridLength.Auto
                                                             });

                                                             MainLayout.ColumnDefinitions.Add(new ColumnDefinition
                                                             {
                                                                 Width = GridLength.Star
                                                             });

                                                             #region Rows
                                                             MainLayout.RowDefinitions.Add(new RowDefinition()
                                                             {
                                                                 Height = GridLength.Auto
                                                             });

                                                             // The absolute height of 1 matches the separator's
                                                             // HeightRequest.
                                                             MainLayout.RowDefinitions.Add(new RowDefinition()
                                                             {
                                                                 Height = new GridLength(1)
                                                             });
                                                             #endregion

                                                             #region Label
                                                             // The margin gives the text 20 units on top, right
                                                             // and bottom and none on the left, because the
                                                             // grid's column spacing already separates it from
                                                             // the icon.
                                                             Label labelItem = new Label
                                                             {
                                                                 VerticalOptions = LayoutOptions.Center,
                                                                 Margin = new Thickness(0, 20, 20, 20)
                                                             };

                                                             #endregion Label

                                                             #region Seperator
                                                             BoxView Seperator = new BoxView
                                                             {
                                                                 Color = Color.FromHex("#E6E6E6"),
                                                                 HeightRequest = 1,
                                                                 Margin = new Thickness(10, 0)
                                                             };

                                                             // Separator visibility follows the group's
                                                             // ShowSeperator rather than anything on the item.
                                                             Seperator.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowSeperator", source: this));
                                                             #endregion Seperator

                                                             #region CheckedPath

                                                             SvgView pathCheck = new SvgView()
                                                             {
                                                                 IsDefaultColor = true,
                                                                 SvgWidth = 20,
                                                                 SvgHeight = 20,
                                                                 VerticalOptions = LayoutOptions.Center,
                                                             };

                                                             // The image and margin come from the group. Opacity
                                                             // comes from the item's IsSelected through
                                                             // BoolToOpacityConverter.
                                                             pathCheck.SetBinding(SvgView.ImageProperty, new Binding("CheckedSvgPath", source: this));
                                                             pathCheck.SetBinding(SvgView.MarginProperty, new Binding("SvgMargin", source: this));
                                                             pathCheck.SetBinding(SvgView.OpacityProperty, new Binding("IsSelected"
                                                             , converter: new BoolToOpacityConverter()));


                                                             #endregion CheckedPath

                                                             #region UnCheckedPath

                                                             SvgView path = new SvgView()
                                                             {
                                                                 IsDefaultColor = true,
                                                                 SvgWidth = 20,
                                                                 SvgHeight = 20,
                                                                 VerticalOptions = LayoutOptions.Center
                                                             };

                                                             path.SetBinding(SvgView.MarginProperty, new Binding("SvgMargin", source: this));
                                                             path.SetBinding(SvgView.ImageProperty, new Binding("UnCheckedSvgPath", source: this));
                                                             // Same as the checked icon's opacity binding except
                                                             // that true is passed as the converter parameter.
                                                             // Both icons sit in cell 0,0, so the pair is told
                                                             // apart only by their opacity.
                                                             path.SetBinding(SvgView.OpacityProperty, new Binding("IsSelected"
                                                               , BindingMode.Default
                                                               , new BoolToOpacityConverter()
                                                               , true));
                                                             #endregion UnCheckedPath

                                                             // Text is read from the item, for example
                                                             // RadioGroupDto.Text.
                                                             labelItem.SetBinding(Label.TextProperty, new Binding("Text"));

                                                             MainLayout.Children.Add(pathCheck, 0, 0);
                                                             MainLayout.Children.Add(path, 0, 0);
                                                             MainLayout.Children.Add(labelItem, 1, 0);
                                                             // The separator goes in row 1 and spans both
                                                             // columns, so the line runs under both icon and
                                                             // label.
                                                             MainLayout.Children.Add(Seperator, 0, 1);
                                                             Grid.SetColumnSpan(Seperator, 2);
                                                             return MainLayout;

                                                         });

        public CheckboxRadioGroup()
        {
            // Assigned before the repeater's ItemTemplate binding below, so the repeater starts
            // with the default. Assigning ItemTemplate later replaces it through that binding.
            ItemTemplate = DefaultItemTemplate;

            Repeater = new RepeaterView();

            #region BindingProperties

            // Each group property is forwarded by a binding sourced on this control, so later
            // changes on the group propagate to the repeater.
            Repeater.SetBinding(RepeaterView.ItemOrientationProperty, new Binding("ItemOrientation", source: this));

            Repeater.SetBinding(RepeaterView.ItemsSourceProperty, new Binding("ItemsSource", source: this));

            Repeater.SetBinding(RepeaterView.ItemTemplateProperty, new Binding("ItemTemplate", source: this));

            // ItemSelectedCommand becomes the repeater's Command.
            Repeater.SetBinding(RepeaterView.CommandProperty, new Binding("ItemSelectedCommand", source: this));

            Repeater.SetBinding(RepeaterView.SelectionModeProperty, new Binding("SelectionMode", source: this));

            #endregion BindingProperties

            Content = Repeater;
        }
    }
}
