/*
 * Implements a two-option toggle whose left and right buttons switch which side is highlighted and
 * then forward the tap to a command supplied from outside. LeftCommand and RightCommand are the
 * internal handlers built in the constructor. Each one changes the two active flags, recolors both
 * buttons with the color properties, and then calls the matching bindable LeftButtonCommand or
 * RightButtonCommand. The left side starts as the active one.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Core.Base;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SegmentedControl : ContentView
    {
        /// <summary>
        /// Kept as the opposite of LeftIsActive by both handlers, so exactly one side counts as
        /// selected after any switch.
        /// </summary>
        private bool RightIsActive { get; set; }

        public string RightButtonText
        {
            get { return (string)GetValue(RightButtonTextProperty); }
            set { SetValue(RightButtonTextProperty, value); }
        }

        public string LeftButtonText
        {
            get { return (string)GetValue(LeftButtonTextProperty); }
            set { SetValue(LeftButtonTextProperty, value); }
        }

        public ICommand RightButtonCommand
        {
            get { return (ICommand)GetValue(RightButtonCommandProperty); }
            set { SetValue(RightButtonCommandProperty, value); }
        }

        public ICommand LeftButtonCommand
        {
            get { return (ICommand)GetValue(LeftButtonCommandProperty); }
            set { SetValue(LeftButtonCommandProperty, value); }
        }

        /// <summary>
        /// A tap on the side that is already active returns at once, so LeftButtonCommand fires
        /// only when the selection actually moves to the left.
        /// </summary>
        public ICommand LeftCommand { get; set; }

        public ICommand RightCommand { get; set; }

        /// <summary>
        /// Colors are read only at the moment of a switch, so changing ActiveColor or the other
        /// color properties later shows only after the next switch.
        /// </summary>
        private void ActivateButton(IconableRoundedButton button)
        {
            button.FillColor = ActiveColor;
            button.TextColor = ActiveTextColor;
        }

        private void PassiveButton(IconableRoundedButton button)
        {
            button.FillColor = PassiveColor;
            button.TextColor = PassiveTextColor;
        }

        /// <summary>
        /// Needs Application.Current with a "VelledorColor" resource before the control is
        /// constructed, or this initializer throws.
        /// </summary>
        public Color ActiveColor { get; set; } = (Color)Application.Current.Resources["VelledorColor"];

        public Color ActiveTextColor { get; set; } = Color.White;

        public Color PassiveColor { get; set; } = Color.White;

        public Color PassiveTextColor { get; set; } = (Color)Application.Current.Resources["VelledorColor"];
        public Color BorderColor { get; set; } = (Color)Application.Current.Resources["VelledorColor"];

        /// <summary>
        /// Starting true makes a first left tap a no-op, while a first right tap switches sides.
        /// </summary>
        private bool LeftIsActive { get; set; } = true;

        public SegmentedControl()
        {
            LeftCommand = new CustomCommand((e) =>
            {
                if (LeftIsActive)
                {
                    return;
                }
                LeftIsActive = true;
                RightIsActive = false;
                ActivateButton(LeftButton);
                PassiveButton(RightButton);
                if (LeftButtonCommand != null && LeftButtonCommand.CanExecute(e))
                {
                    LeftButtonCommand.Execute(e);
                }
            });
            // Example: with left active, a right tap finds RightIsActive false, flips both flags
            // and gives RightButton ActiveColor and white text. LeftButton gets a white fill and
            // PassiveTextColor. RightButtonCommand then runs with the same parameter, if it is set
            // and CanExecute allows it.
            RightCommand = new CustomCommand((e) =>
            {
                if (RightIsActive)
                {
                    return;
                }
                RightIsActive = true;
                LeftIsActive = false;
                ActivateButton(RightButton);
                PassiveButton(LeftButton);
                if (RightButtonCommand != null && RightButtonCommand.CanExecute(e))
                {
                    RightButtonCommand.Execute(e);
                }
            });
            // The handlers exist before InitializeComponent runs, and they touch LeftButton and
            // RightButton only when a handler executes.
            InitializeComponent();
        }

        /// <summary>
        /// Button texts default to the empty string.
        /// </summary>
        public static readonly BindableProperty RightButtonTextProperty = BindableProperty.Create("RightButtonText", typeof(string), typeof(SegmentedControl), defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty LeftButtonTextProperty = BindableProperty.Create("LeftButtonText", typeof(string), typeof(SegmentedControl), defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// A null command is allowed, and the handlers then only switch colors and forward nothing.
        /// </summary>
        public static readonly BindableProperty RightButtonCommandProperty = BindableProperty.Create("RightButtonCommand", typeof(ICommand), typeof(SegmentedControl), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty LeftButtonCommandProperty = BindableProperty.Create("LeftButtonCommand", typeof(ICommand), typeof(SegmentedControl), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);
    }
}
