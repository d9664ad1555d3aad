/*
 * A two-button selector highlights one side, or neither, and forwards each tap to the command
 * bound for that side. Taps arrive through LeftCommand and RightCommand, which call ChangeState
 * and then the bound LeftButtonCommand or RightButtonCommand. ChangeState updates the private
 * LeftIsActive and RightIsActive flags and repaints both buttons from them. Setting IsLeft from
 * outside goes through OnIsLeftChanged, which calls the same ChangeState, so a binding and a tap
 * share one highlight state.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomSelectionControl : ContentView
    {
        /// <summary>
        /// At most one of LeftIsActive and RightIsActive is true at a time, because ChangeState
        /// clears the other side on every call. When both are false, neither button is highlighted.
        /// </summary>
        private bool LeftIsActive { get; set; }

        private bool RightIsActive { get; set; }

        public static readonly BindableProperty RightButtonTextProperty = BindableProperty.Create(nameof(RightButtonText), typeof(string), typeof(CustomSelectionControl), string.Empty, BindingMode.OneWay);
        public string RightButtonText
        {
            get => (string)GetValue(RightButtonTextProperty);
            set => SetValue(RightButtonTextProperty, value);
        }

        public static readonly BindableProperty LeftButtonTextProperty = BindableProperty.Create(nameof(LeftButtonText), typeof(string), typeof(CustomSelectionControl), string.Empty, BindingMode.OneWay);
        public string LeftButtonText
        {
            get => (string)GetValue(LeftButtonTextProperty);
            set => SetValue(LeftButtonTextProperty, value);
        }

        /// <summary>
        /// LeftButtonCommand and RightButtonCommand are optional. A null command just means a tap
        /// changes the highlight without forwarding anything.
        /// </summary>
        public static readonly BindableProperty RightButtonCommandProperty = BindableProperty.Create(nameof(RightButtonCommand), typeof(ICommand), typeof(CustomSelectionControl), null, BindingMode.TwoWay);
        public ICommand RightButtonCommand
        {
            get => (ICommand)GetValue(RightButtonCommandProperty);
            set => SetValue(RightButtonCommandProperty, value);
        }

        public static readonly BindableProperty LeftButtonCommandProperty = BindableProperty.Create(nameof(LeftButtonCommand), typeof(ICommand), typeof(CustomSelectionControl), null, BindingMode.TwoWay);
        public ICommand LeftButtonCommand
        {
            get => (ICommand)GetValue(LeftButtonCommandProperty);
            set => SetValue(LeftButtonCommandProperty, value);
        }

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CustomSelectionControl), null, BindingMode.TwoWay);

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// These colours are plain properties, not bindable ones. The defaults are read from the
        /// application resources when the control is constructed, so those keys must already exist
        /// at that point. Changing a colour later has no visible effect until the next ChangeState
        /// repaint.
        /// </summary>
        public Color ActiveColor { get; set; } = (Color)Application.Current.Resources["VelledorColor"];

        public Color ActiveTextColor { get; set; } = Color.White;

        public Color PassiveColor { get; set; } = Color.White;

        public Color PassiveTextColor { get; set; } = (Color)Application.Current.Resources["LabelDefaultTextColor"];

        public Color BorderColor { get; set; } = (Color)Application.Current.Resources["BorderColor"];

        public static readonly BindableProperty IsLeftProperty = BindableProperty.Create(nameof(IsLeft), typeof(bool?), typeof(CustomSelectionControl), null, BindingMode.TwoWay, propertyChanged: OnIsLeftChanged);
        private static void OnIsLeftChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is CustomSelectionControl customSelectionControl)
            {
                // A null IsLeft leaves the highlight unchanged. Because ChangeState toggles, an
                // incoming value repaints only when its side is not already highlighted.
                if (newValue is bool value && (value ? !customSelectionControl.LeftIsActive : !customSelectionControl.RightIsActive))
                {
                    customSelectionControl.ChangeState(value);
                }
            }
        }

        public bool? IsLeft
        {
            get => (bool?)GetValue(IsLeftProperty);
            set => SetValue(IsLeftProperty, value);
        }

        public ICommand LeftCommand { get; set; }

        public ICommand RightCommand { get; set; }

        public CustomSelectionControl()
        {
            // The highlight changes before the bound command runs, and it changes even when
            // CanExecute returns false. The tap argument is passed to both CanExecute and Execute.
            LeftCommand = new Command((e) =>
            {
                ChangeState(true);
                if (LeftButtonCommand != null && LeftButtonCommand.CanExecute(e))
                {
                    LeftButtonCommand.Execute(e);
                }
            });

            RightCommand = new Command((e) =>
            {
                ChangeState(false);
                if (RightButtonCommand != null && RightButtonCommand.CanExecute(e))
                {
                    RightButtonCommand.Execute(e);
                }
            });
            // Both commands are assigned before InitializeComponent, so they already exist when
            // the XAML content is created. ChangeState uses LeftButton and RightButton, so it can
            // only work once this call has run.
            InitializeComponent();
        }

        /// <summary>
        /// ChangeState toggles the chosen side and clears the other side. For example, start with
        /// Left false and Right true, then call ChangeState(true): Left becomes true and Right
        /// becomes false. Calling ChangeState(true) again sets Left to false, which leaves both
        /// buttons passive.
        /// </summary>
        private void ChangeState(bool isLeft)
        {

            if (isLeft)
            {
                LeftIsActive = !LeftIsActive;
                RightIsActive = false;
            }
            else
            {
                LeftIsActive = false;
                RightIsActive = !RightIsActive;
            }

            // Each button is repainted from its own flag, so the two buttons always match the two
            // flags after this call.
            LeftButton.FillColor = LeftIsActive ? ActiveColor : PassiveColor;
            // Unlike the fill and text colours, the border colour is read straight from the
            // resource dictionary on each repaint. It does not use ActiveColor or the BorderColor
            // property.
            LeftButton.BorderColor = LeftIsActive ? (Color)Application.Current.Resources["VelledorColor"] : (Color)Application.Current.Resources["BorderColor"];
            LeftButton.TextColor = LeftIsActive ? ActiveTextColor : PassiveTextColor;

            RightButton.FillColor = RightIsActive ? ActiveColor : PassiveColor;
            RightButton.BorderColor = RightIsActive ? (Color)Application.Current.Resources["VelledorColor"] : (Color)Application.Current.Resources["BorderColor"];
            RightButton.TextColor = RightIsActive ? ActiveTextColor : PassiveTextColor;
        }
    }
}
