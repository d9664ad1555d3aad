/*
 * Wraps a TransparentEntry named transparentEntry in a ContentView and exposes its look and
 * validation as bindable properties, with the view acting as its own binding context. Setting
 * ValidatableObject binds Text, IsValid and ErrorMessage to that object's Value, IsValid and
 * ErrorMessage members. From then on, every change of IsValid animates errorLabel in or out and
 * recolors the border. The focus handlers keep isFocused current, and errorChanged and
 * DisableChanged read it to choose between the focused and default border colors.
 * CanRemoveZeroStart, IsOnlyInteger and MaxChracterLimit add or remove behaviors on the inner
 * entry, and NextElement chains instances so text input or the length validator's callback can
 * move focus on. When a SearchCommand is bound, leaving the field or clicking the button runs it
 * with the current Text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalleVia.Core.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ZalleVia.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class IconableEntryView : ContentView
	{
		/// <summary>
		/// Set true in TransparentEntry_Focused and false in TransparentEntry_Unfocused.
		/// errorChanged and DisableChanged read it to choose FocusedBorderColor over
		/// DefaultBorderColor.
		/// </summary>
		private bool isFocused;

		/// <summary>
		/// Plain property, not bindable. ValidatablePropertyChanged reads it only when
		/// ValidatableObject changes, so it has to be set before that object is assigned for
		/// CustomDecimalConverter to be put on the Text binding.
		/// </summary>
		public bool UseCultureDecimal { get; set; }

		/// <summary>
		/// The callback runs only when the value actually changes. A change to true adds one
		/// ZeroRemoverBehavior to the inner entry, and a change to false removes one.
		/// </summary>
		public static readonly BindableProperty CanRemoveZeroStartProperty = BindableProperty.Create("CanRemoveZeroStart", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, delegate(BindableObject bindable, object oldValue, object newValue)
		{
			IconableEntryView iconableEntryView = (IconableEntryView)bindable;
			if (newValue is bool && (bool)newValue)
			{
				iconableEntryView.transparentEntry.Behaviors.Add(new ZeroRemoverBehavior());
				return;
			}
			// Only the first matching instance is removed. FirstOrDefault returns null when
			// MaxChracterLimit has already cleared the behaviors, and the null check then skips
			// the removal.
			Behavior behavior = iconableEntryView.transparentEntry.Behaviors.FirstOrDefault((Behavior c) => c.GetType() == typeof(ZeroRemoverBehavior));
			if (behavior != null)
			{
				iconableEntryView.transparentEntry.Behaviors.Remove(behavior);
			}
		}, null, null, null);

		/// <summary>
		/// Assigned once in the constructor. Its command focuses the inner entry only while that
		/// entry is enabled, so a tap on a disabled field does nothing.
		/// </summary>
		public ICommand TappedCommand { get; set; }

		public IconableEntryView()
		{
			// InitializeComponent has to run first because it creates transparentEntry and the
			// other named elements used by the following lines.
			this.InitializeComponent();
			// Because the context is set explicitly, bindings without a named source resolve
			// against this control's own properties rather than an inherited page context.
			base.BindingContext = this;
			this.transparentEntry.Focused += this.TransparentEntry_Focused;
			this.transparentEntry.Unfocused += this.TransparentEntry_Unfocused;
			// CurrentEntry starts as transparentEntry, and the TextChanged handler below is
			// attached to that instance.
			this.CurrentEntry = this.transparentEntry;
			this.CurrentEntry.TextChanged += this.CurrentEntry_TextChanged;
			this.TappedCommand = new CustomCommand(delegate()
			{
				if (this.transparentEntry.IsEnabled)
				{
					this.transparentEntry.Focus();
				}
			});
		}

		/// <summary>
		/// Moves focus to NextElement on any non-empty new text, then passes the new text to
		/// ValueChangedCommand when it can execute.
		/// </summary>
		private void CurrentEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
            // Events from a sender that is not a TransparentEntry are ignored entirely, including
            // the ValueChangedCommand call.
            TransparentEntry transparentEntry = sender as TransparentEntry;
			if (transparentEntry != null)
			{
			    // For a row of chained single-character fields, typing "4" into the first gives
			    // NewTextValue "4", so FocusCustom is called on the second; deleting back to ""
			    // leaves focus where it is.
			    if (NextElement != null && e.NewTextValue != null & e.NewTextValue != string.Empty)
			    {
			        NextElement.FocusCustom();
			    }

                // CanExecute and Execute both get the raw new text, which is the empty string
                // after everything is deleted.
                if (this.ValueChangedCommand != null && this.ValueChangedCommand.CanExecute(e.NewTextValue))
				{
					this.ValueChangedCommand.Execute(e.NewTextValue);
				}
			}
		}

        /// <summary>
        /// Backing field for MaxChracterLimit; it records the last value set, whatever its sign.
        /// </summary>
        private int maxLengthLimit;
        public int MaxChracterLimit
        {
            get
            {
                return maxLengthLimit;
            }

            set
            {
                this.maxLengthLimit = value;
                // A limit of zero or less stores the value but leaves the behaviors unchanged, so
                // a validator added by an earlier positive limit stays in force.
                if (value > 0)
                {
                    // Clear removes every behavior on the entry, including any added by
                    // CanRemoveZeroStart or IsOnlyInteger. Those behaviors are present alongside
                    // the length validator only if their properties change to true after this
                    // setter runs.
                    this.transparentEntry.Behaviors.Clear();
                    // The callback given to the validator unfocuses the entry unless
                    // IsVerification is true, then focuses NextElement when one is set. When it
                    // fires is decided by EntryLengthValidatorBehavior.
                    this.transparentEntry.Behaviors.Add(new EntryLengthValidatorBehavior(value, true, new Action(() =>
                    {
                        if (!IsVerification)
                            this.transparentEntry.Unfocus();
                        if (NextElement != null)
                            NextElement.Focus();
                    })));
                }
            }
        }

        public bool CanRemoveZeroStart
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.CanRemoveZeroStartProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.CanRemoveZeroStartProperty, value);
			}
		}

		/// <summary>
		/// Public and settable, but replacing it does not move the TextChanged subscription made in
		/// the constructor. FocusCustom and the unfocus visual state use whatever it holds at that
		/// moment.
		/// </summary>
		public TransparentEntry CurrentEntry { get; set; }

		public TextAlignment ErrorHorizontalTextAlignement
		{
			get
			{
				return (TextAlignment)base.GetValue(IconableEntryView.ErrorHorizontalTextAlignementProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ErrorHorizontalTextAlignementProperty, value);
			}
		}

		public TextAlignment EntryHorizontalTextAlignement
		{
			get
			{
				return (TextAlignment)base.GetValue(IconableEntryView.EntryHorizontalTextAlignementProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.EntryHorizontalTextAlignementProperty, value);
			}
		}

		public TextAlignment LabelHorizontalTextAlignement
		{
			get
			{
				return (TextAlignment)base.GetValue(IconableEntryView.LabelHorizontalTextAlignementProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.LabelHorizontalTextAlignementProperty, value);
			}
		}

		public FontAttributes LabelFontAttribute
		{
			get
			{
				return (FontAttributes)base.GetValue(IconableEntryView.LabelFontAttributeProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.LabelFontAttributeProperty, value);
			}
		}

		public Style LabelStyle
		{
			get
			{
				return (Style)base.GetValue(IconableEntryView.LabelStyleProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.LabelStyleProperty, value);
			}
		}

		public ICommand ValueChangedCommand
		{
			get
			{
				return (ICommand)base.GetValue(IconableEntryView.ValueChangedCommandProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ValueChangedCommandProperty, value);
			}
		}

		/// <summary>
		/// Written by the focus, IsValid and IsDisabled handlers, so a value set directly is
		/// replaced at the next such change.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return (Color)base.GetValue(IconableEntryView.BorderColorProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.BorderColorProperty, value);
			}
		}

		/// <summary>
		/// DefaultBorderColor, FocusedBorderColor and BorderErrorColor hold the colors those
		/// handlers copy into BorderColor, and all three default to Color.Default.
		/// </summary>
		public Color DefaultBorderColor
		{
			get
			{
				return (Color)base.GetValue(IconableEntryView.DefaultBorderColorProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.DefaultBorderColorProperty, value);
			}
		}

		public Color FocusedBorderColor
		{
			get
			{
				return (Color)base.GetValue(IconableEntryView.FocusedBorderColorProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.FocusedBorderColorProperty, value);
			}
		}

		public Color BorderErrorColor
		{
			get
			{
				return (Color)base.GetValue(IconableEntryView.BorderErrorColorProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.BorderErrorColorProperty, value);
			}
		}

		public bool ShowIcon
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.ShowIconProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ShowIconProperty, value);
			}
		}

		public bool RightShowIcon
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.RightShowIconProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.RightShowIconProperty, value);
			}
		}

		public string SvgName
		{
			get
			{
				return (string)base.GetValue(IconableEntryView.SvgNameProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.SvgNameProperty, value);
			}
		}

		public string RightSvgName
		{
			get
			{
				return (string)base.GetValue(IconableEntryView.RightSvgNameProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.RightSvgNameProperty, value);
			}
		}

		/// <summary>
		/// Marks the field focused. It switches the border to FocusedBorderColor only while IsValid
		/// is true, so an invalid field keeps its error border while being edited.
		/// </summary>
		private void TransparentEntry_Focused(object sender, FocusEventArgs e)
		{
			this.isFocused = true;
			if (this.IsValid)
			{
				this.BorderColor = this.FocusedBorderColor;
			}
			if (this.SearchCommand != null)
			{
				// With a SearchCommand bound, focusing shows the search button and swaps its frame
				// to the accent background.
				this.btn_search.IsVisible = true;
				// The accent color is looked up from application resources, so the "VelledorColor"
				// key must exist there as well as in the XAML.
				this.frame_search.BackgroundColor = (Color)Application.Current.Resources["VelledorColor"];
			}
		}

		/// <summary>
		/// Clears the focus flag, then either restores DefaultBorderColor when valid or moves
		/// CurrentEntry to the "Disabled" visual state when not. It then resets the search frame
		/// background and finally runs SearchCommand.
		/// </summary>
		private void TransparentEntry_Unfocused(object sender, FocusEventArgs e)
		{
			this.isFocused = false;
			if (this.IsValid)
			{
				this.BorderColor = this.DefaultBorderColor;
			}
			else
			{
				VisualStateManager.GoToState(this.CurrentEntry, "Disabled");
			}
			if (this.SearchCommand != null)
			{
				this.btn_search.IsVisible = true;
				this.frame_search.BackgroundColor = Color.FromHex("#E9E7EB");
			}
			// Runs the search with the current Text after the colors are reset, so leaving a
			// search field triggers the same call as Button_Clicked.
			if (this.SearchCommand != null && this.SearchCommand.CanExecute(this.Text))
			{
				this.SearchCommand.Execute(this.Text);
			}
		}

		/// <summary>
		/// Queues the focus call on the main thread instead of focusing inline, so a call made
		/// inside a TextChanged handler takes effect after that handler returns and targets
		/// whatever CurrentEntry holds then.
		/// </summary>
		public void FocusCustom()
		{
			Device.BeginInvokeOnMainThread(delegate()
			{
				this.CurrentEntry.Focus();
			});
		}

		/// <summary>
		/// Backed by a OneWayToSource property, so values flow from this control to the bound
		/// source and not the other way.
		/// </summary>
		public string OneTimeCode
		{
			get
			{
				return (string)base.GetValue(IconableEntryView.OneTimeCodeProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.OneTimeCodeProperty, value);
			}
		}

		public bool IsOneTimeCode
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.IsOneTimeCodeProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.IsOneTimeCodeProperty, value);
			}
		}

		public bool IsOnlyInteger
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.IsOnlyIntegerProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.IsOnlyIntegerProperty, value);
			}
		}

		public bool IsPassword
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.IsPasswordProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.IsPasswordProperty, value);
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.IsReadOnlyProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.IsReadOnlyProperty, value);
			}
		}

		public ICommand AutoCompleteCommand
		{
			get
			{
				return (ICommand)base.GetValue(IconableEntryView.AutoCompleteCommandProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.AutoCompleteCommandProperty, value);
			}
		}

		/// <summary>
		/// Acts only when the new value is an ICommand. It sets FillColor and shows btn_search with
		/// the idle search background; clearing the command to null leaves those settings as they
		/// were.
		/// </summary>
		private static void OnSearchCommandCahged(BindableObject bindable, object oldvalue, object newvalue)
		{
			if (newvalue is ICommand)
			{
				IconableEntryView iconableEntryView = (IconableEntryView)bindable;
				iconableEntryView.FillColor = Color.FromHex("#F6F5F7");
				iconableEntryView.btn_search.IsVisible = true;
				iconableEntryView.frame_search.BackgroundColor = Color.FromHex("#E9E7EB");
				iconableEntryView.btn_search.IsVisible = true;
			}
		}

		public ICommand SearchCommand
		{
			get
			{
				return (ICommand)base.GetValue(IconableEntryView.SearchCommandProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.SearchCommandProperty, value);
			}
		}

		/// <summary>
		/// Assigning this triggers ValidatablePropertyChanged, which rebinds Text, IsValid and
		/// ErrorMessage to the assigned object.
		/// </summary>
		public object ValidatableObject
		{
			get
			{
				return base.GetValue(IconableEntryView.ValidatableObjectProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ValidatableObjectProperty, value);
			}
		}

		/// <summary>
		/// Read by the TextChanged handler and the length validator callback to move focus forward;
		/// when null, focus stays put.
		/// </summary>
		public IconableEntryView NextElement
		{
			get
			{
				return (IconableEntryView)base.GetValue(IconableEntryView.NextElementProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.NextElementProperty, value);
			}
		}

		public IconableEntryView PrevElement
		{
			get
			{
				return (IconableEntryView)base.GetValue(IconableEntryView.PrevElementProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.PrevElementProperty, value);
			}
		}

		public Keyboard Keyboard
		{
			get
			{
				return (Keyboard)base.GetValue(IconableEntryView.KeyboardProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.KeyboardProperty, value);
			}
		}

		/// <summary>
		/// Defaults to white and is overwritten by OnSearchCommandCahged once a search command is
		/// bound.
		/// </summary>
		public Color FillColor
		{
			get
			{
				return (Color)base.GetValue(IconableEntryView.FillColorProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.FillColorProperty, value);
			}
		}

		public bool IsDisabled
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.IsDisabledProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.IsDisabledProperty, value);
			}
		}

		public bool ShowAddon
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.ShowAddonProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ShowAddonProperty, value);
			}
		}

		public string AddonText
		{
			get
			{
				return (string)base.GetValue(IconableEntryView.AddonTextProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.AddonTextProperty, value);
			}
		}

		public bool IsRequired
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.IsRequiredProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.IsRequiredProperty, value);
			}
		}

		public bool ShowErrorLabel
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.ShowErrorLabelProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ShowErrorLabelProperty, value);
			}
		}

		public string PlaceholderText
		{
			get
			{
				return (string)base.GetValue(IconableEntryView.PlaceholderTextProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.PlaceholderTextProperty, value);
			}
		}

		public string LabelText
		{
			get
			{
				return (string)base.GetValue(IconableEntryView.LabelTextProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.LabelTextProperty, value);
			}
		}

		public bool ShowLabel
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.ShowLabelProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ShowLabelProperty, value);
			}
		}

		public string ErrorMessage
		{
			get
			{
				return (string)base.GetValue(IconableEntryView.ErrorMessageProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ErrorMessageProperty, value);
			}
		}

		public string Text
		{
			get
			{
				return (string)base.GetValue(IconableEntryView.TextProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.TextProperty, value);
			}
		}

		/// <summary>
		/// Defaults to true, and its errorChanged callback runs only on a change, so the error
		/// label appears only after a transition from true to false.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.IsValidProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.IsValidProperty, value);
			}
		}

		public bool IsVerification
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.IsVerificationProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.IsVerificationProperty, value);
			}
		}

		public bool ValidateOnUnFocus
		{
			get
			{
				return (bool)base.GetValue(IconableEntryView.ValidateOnUnFocusProperty);
			}
			set
			{
				base.SetValue(IconableEntryView.ValidateOnUnFocusProperty, value);
			}
		}

		/// <summary>
		/// Fades the view to full opacity while sliding it back to its resting position over 200
		/// ms. Being async void, callers go on without waiting, and the two animations run
		/// together.
		/// </summary>
		private async void ShowErrorLabelAnimate(View control)
		{
			await Task.WhenAll(new Task<bool>[]
			{
				control.FadeTo(1.0, 200U, null),
				control.TranslateTo(0.0, 0.0, 200U, Easing.SinOut)
			});
		}

		/// <summary>
		/// Fades to transparent while moving 30 units up over 200 ms, which is the offset
		/// ShowErrorLabelAnimate slides back from.
		/// </summary>
		private async void HideErrorLabel(View control)
		{
			await Task.WhenAll(new Task<bool>[]
			{
				control.FadeTo(0.0, 200U, null),
				control.TranslateTo(0.0, -30.0, 200U, Easing.SinIn)
			});
		}

		/// <summary>
		/// Same pattern as CanRemoveZeroStart but with NumericValidationBehavior: a change to true
		/// adds one instance, and a change to false removes the first one found, if any.
		/// </summary>
		private static void IsOnlyIntegerChanged(BindableObject bindable, object oldValue, object newValue)
		{
			IconableEntryView iconableEntryView = (IconableEntryView)bindable;
			if (newValue is bool && (bool)newValue)
			{
				iconableEntryView.transparentEntry.Behaviors.Add(new NumericValidationBehavior());
				return;
			}
			Behavior behavior = iconableEntryView.transparentEntry.Behaviors.FirstOrDefault((Behavior c) => c.GetType() == typeof(NumericValidationBehavior));
			if (behavior != null)
			{
				iconableEntryView.transparentEntry.Behaviors.Remove(behavior);
			}
		}

		/// <summary>
		/// Switches the whole view, not the inner entry, between the "ReadOnly" and "Normal" visual
		/// states; any value other than a boolean true selects "Normal".
		/// </summary>
		private static void ReadOnlyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			IconableEntryView iconableEntryView = (IconableEntryView)bindable;
			if (newValue is bool && (bool)newValue)
			{
				VisualStateManager.GoToState(iconableEntryView, "ReadOnly");
				return;
			}
			VisualStateManager.GoToState(iconableEntryView, "Normal");
		}

		/// <summary>
		/// Created by ValidatablePropertyChanged the first time it is needed and reused for later
		/// validatable objects; one assigned beforehand is used as it is.
		/// </summary>
		public Converters.CustomDecimalConverter DecimalConverter { get; set; }

		/// <summary>
		/// Binds to the new object as an explicit source. BindingMode.Default takes each target
		/// property's own mode, so Text becomes two-way with Value while IsValid and ErrorMessage
		/// stay one-way.
		/// </summary>
		private static void ValidatablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			IconableEntryView iconableEntryView = (IconableEntryView)bindable;
			// A null new value leaves the previous bindings in place, so clearing
			// ValidatableObject does not detach the field from the old object.
			if (iconableEntryView != null && newValue != null)
			{
				Binding binding = new Binding("Value", BindingMode.Default, null, null, null, newValue);
				// UseCultureDecimal is read only here, so changing it later has no effect on a
				// binding already made.
				if (iconableEntryView.UseCultureDecimal)
				{
					if (iconableEntryView.DecimalConverter == null)
					{
						iconableEntryView.DecimalConverter = new Converters.CustomDecimalConverter();
					}
					binding.Converter = iconableEntryView.DecimalConverter;
				}
				iconableEntryView.SetBinding(IconableEntryView.TextProperty, binding);
				iconableEntryView.SetBinding(IconableEntryView.IsValidProperty, new Binding("IsValid", BindingMode.Default, null, null, null, newValue));
				iconableEntryView.SetBinding(IconableEntryView.ErrorMessageProperty, new Binding("ErrorMessage", BindingMode.Default, null, null, null, newValue));
			}
		}

		/// <summary>
		/// A true value disables the view, hides errorLabel, and paints both the border and the
		/// rectangle fill in DefaultBorderColor, whatever IsValid is.
		/// </summary>
		private static void DisableChanged(BindableObject bindable, object oldValue, object newValue)
		{
			IconableEntryView iconableEntryView = (IconableEntryView)bindable;
			// newValue is cast straight to bool, so a boolean value is expected here.
			if (newValue != null && (bool)newValue)
			{
				iconableEntryView.IsEnabled = false;
				iconableEntryView.HideErrorLabel(iconableEntryView.errorLabel);
				iconableEntryView.BorderColor = iconableEntryView.DefaultBorderColor;
				iconableEntryView.rectangle.FillColor = iconableEntryView.DefaultBorderColor;
				return;
			}
			// Re-enabling sets the fill to white and the border from IsValid and focus.
			iconableEntryView.rectangle.FillColor = Color.White;
			iconableEntryView.IsEnabled = true;
			// Example: valid and unfocused gives DefaultBorderColor, valid and focused gives
			// FocusedBorderColor, and invalid gives BorderErrorColor whatever the focus.
			iconableEntryView.BorderColor = iconableEntryView.IsValid
				? (iconableEntryView.isFocused ? iconableEntryView.FocusedBorderColor : iconableEntryView.DefaultBorderColor)
				: iconableEntryView.BorderErrorColor;
		}

		/// <summary>
		/// Runs on every change of IsValid. Becoming valid hides errorLabel and picks the focused
		/// or default border by isFocused. Becoming invalid animates errorLabel in and sets
		/// BorderErrorColor. The border is recolored even while IsDisabled is true.
		/// </summary>
		private static void errorChanged(BindableObject bindable, object oldValue, object newValue)
		{
			IconableEntryView iconableEntryView = (IconableEntryView)bindable;
			if (newValue != null && (bool)newValue)
			{
				iconableEntryView.HideErrorLabel(iconableEntryView.errorLabel);
				if (iconableEntryView.isFocused)
				{
					iconableEntryView.BorderColor = iconableEntryView.FocusedBorderColor;
					return;
				}
				iconableEntryView.BorderColor = iconableEntryView.DefaultBorderColor;
				return;
			}
			else
			{
				iconableEntryView.ShowErrorLabelAnimate(iconableEntryView.errorLabel);
				iconableEntryView.BorderColor = iconableEntryView.BorderErrorColor;
			}
		}

		/// <summary>
		/// Click handler for the search button; runs SearchCommand with the current Text when it
		/// can execute.
		/// </summary>
		private void Button_Clicked(object sender, EventArgs e)
		{
			if (this.SearchCommand != null && this.SearchCommand.CanExecute(this.Text))
			{
				this.SearchCommand.Execute(this.Text);
			}
		}

		public static readonly BindableProperty ErrorHorizontalTextAlignementProperty = BindableProperty.Create("ErrorHorizontalTextAlignement", typeof(TextAlignment), typeof(IconableEntryView), TextAlignment.Start, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty EntryHorizontalTextAlignementProperty = BindableProperty.Create("EntryHorizontalTextAlignement", typeof(TextAlignment), typeof(IconableEntryView), TextAlignment.Start, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty LabelHorizontalTextAlignementProperty = BindableProperty.Create("LabelHorizontalTextAlignement", typeof(TextAlignment), typeof(IconableEntryView), TextAlignment.Start, BindingMode.OneWay, null, null, null, null, null);

		/// <summary>
		/// The label is bold unless a LabelFontAttribute is given.
		/// </summary>
		public static readonly BindableProperty LabelFontAttributeProperty = BindableProperty.Create("LabelFontAttribute", typeof(FontAttributes), typeof(IconableEntryView), FontAttributes.Bold, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty LabelStyleProperty = BindableProperty.Create("LabelStyle", typeof(Style), typeof(IconableEntryView), null, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty ValueChangedCommandProperty = BindableProperty.Create("ValueChangedCommand", typeof(ICommand), typeof(IconableEntryView), null, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(IconableEntryView), Color.Default, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty DefaultBorderColorProperty = BindableProperty.Create("DefaultBorderColor", typeof(Color), typeof(IconableEntryView), Color.Default, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty FocusedBorderColorProperty = BindableProperty.Create("FocusedBorderColor", typeof(Color), typeof(IconableEntryView), Color.Default, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty BorderErrorColorProperty = BindableProperty.Create("BorderErrorColor", typeof(Color), typeof(IconableEntryView), Color.Default, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty ShowIconProperty = BindableProperty.Create("ShowIcon", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty RightShowIconProperty = BindableProperty.Create("RightShowIcon", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty SvgNameProperty = BindableProperty.Create("SvgName", typeof(string), typeof(IconableEntryView), string.Empty, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty RightSvgNameProperty = BindableProperty.Create("RightSvgName", typeof(string), typeof(IconableEntryView), string.Empty, BindingMode.OneWay, null, null, null, null, null);

		/// <summary>
		/// OneWayToSource mode, so a binding on this property writes the control's value into the
		/// source.
		/// </summary>
		public static readonly BindableProperty OneTimeCodeProperty = BindableProperty.Create("OneTimeCode", typeof(string), typeof(IconableEntryView), null, BindingMode.OneWayToSource, null, null, null, null, null);

		public static readonly BindableProperty IsOneTimeCodeProperty = BindableProperty.Create("IsOneTimeCode", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty IsOnlyIntegerProperty = BindableProperty.Create("IsOnlyInteger", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(IconableEntryView.IsOnlyIntegerChanged), null, null, null);

		public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create("IsPassword", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create("IsReadOnly", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(IconableEntryView.ReadOnlyChanged), null, null, null);

		public static readonly BindableProperty AutoCompleteCommandProperty = BindableProperty.Create("AutoCompleteCommand", typeof(ICommand), typeof(IconableEntryView), null, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty SearchCommandProperty = BindableProperty.Create("SearchCommand", typeof(ICommand), typeof(IconableEntryView), null, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(IconableEntryView.OnSearchCommandCahged), null, null, null);

		public static readonly BindableProperty ValidatableObjectProperty = BindableProperty.Create("ValidatableObject", typeof(object), typeof(IconableEntryView), null, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(IconableEntryView.ValidatablePropertyChanged), null, null, null);

		public static readonly BindableProperty NextElementProperty = BindableProperty.Create("NextElement", typeof(IconableEntryView), typeof(IconableEntryView), null, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty PrevElementProperty = BindableProperty.Create("PrevElement", typeof(IconableEntryView), typeof(IconableEntryView), null, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty KeyboardProperty = BindableProperty.Create("Keyboard", typeof(Keyboard), typeof(IconableEntryView), null, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty FillColorProperty = BindableProperty.Create("FillColor", typeof(Color), typeof(IconableEntryView), Color.White, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty IsDisabledProperty = BindableProperty.Create("IsDisabled", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(IconableEntryView.DisableChanged), null, null, null);

		public static readonly BindableProperty ShowAddonProperty = BindableProperty.Create("ShowAddon", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty AddonTextProperty = BindableProperty.Create("AddonText", typeof(string), typeof(IconableEntryView), string.Empty, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty IsRequiredProperty = BindableProperty.Create("IsRequired", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, null, null, null, null);

		/// <summary>
		/// ShowErrorLabel defaults to true.
		/// </summary>
		public static readonly BindableProperty ShowErrorLabelProperty = BindableProperty.Create("ShowErrorLabel", typeof(bool), typeof(IconableEntryView), true, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create("PlaceholderText", typeof(string), typeof(IconableEntryView), string.Empty, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty LabelTextProperty = BindableProperty.Create("LabelText", typeof(string), typeof(IconableEntryView), string.Empty, BindingMode.OneWay, null, null, null, null, null);

		public static readonly BindableProperty ShowLabelProperty = BindableProperty.Create("ShowLabel", typeof(bool), typeof(IconableEntryView), true, BindingMode.OneWay, null, null, null, null, null);

		/// <summary>
		/// ErrorMessage defaults to a single space, not the empty string.
		/// </summary>
		public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create("ErrorMessage", typeof(string), typeof(IconableEntryView), " ", BindingMode.OneWay, null, null, null, null, null);

		/// <summary>
		/// TwoWay is the default mode, so bindings in Default mode, like the one from
		/// ValidatablePropertyChanged, write edits back to their source.
		/// </summary>
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(IconableEntryView), "", BindingMode.TwoWay, null, null, null, null, null);

		/// <summary>
		/// errorChanged is attached here, making IsValid the property that drives the error label
		/// and error border.
		/// </summary>
		public static readonly BindableProperty IsValidProperty = BindableProperty.Create("IsValid", typeof(bool), typeof(IconableEntryView), true, BindingMode.OneWay, null, new BindableProperty.BindingPropertyChangedDelegate(IconableEntryView.errorChanged), null, null, null);

		public static readonly BindableProperty IsVerificationProperty = BindableProperty.Create("IsVerification", typeof(bool), typeof(IconableEntryView), false, BindingMode.OneWay, null, null, null, null, null);

		/// <summary>
		/// ValidateOnUnFocus defaults to true.
		/// </summary>
		public static readonly BindableProperty ValidateOnUnFocusProperty = BindableProperty.Create("ValidateOnUnFocus", typeof(bool), typeof(IconableEntryView), true, BindingMode.OneWay, null, null, null, null, null);
	}
}
