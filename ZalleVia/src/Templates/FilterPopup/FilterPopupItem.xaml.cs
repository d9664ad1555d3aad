/*
 * Defines one tappable filter entry and the plain DTO it is built from. FilterPopupItem exposes
 * Key, Value, DisplayText and ItemTappedCommand as bindable properties, which FilterPopup binds to
 * a FilterPopupItemDto and to its own LocalItemTapped. A tap plays a short scale animation and
 * sends Value to the command. ShowAnimation and HideAnimation fade the view in and out when the
 * popup opens and closes.
 */
using CarouselView.FormsPlugin.Abstractions;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates.FilterPopup {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPopupItem : ContentView {
        public int Key {
            get { return (int)this.GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }

        public string DisplayText {
            get { return (string)this.GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        public int Value {
            get { return (int)this.GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }



        public FilterPopupItem() {
            InitializeComponent();
        }

        public static readonly BindableProperty KeyProperty =
        BindableProperty.Create(
            propertyName: nameof(Key),
            returnType: typeof(int),
            declaringType: typeof(FilterPopupItem),
            defaultValue: 0,
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DisplayTextProperty =
                   BindableProperty.Create(
                       propertyName: nameof(DisplayText),
                       returnType: typeof(string),
                       declaringType: typeof(FilterPopupItem),
                       defaultValue: string.Empty,
                       defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty ValueProperty =
                 BindableProperty.Create(
                     propertyName: nameof(Value),
                     returnType: typeof(int),
                     declaringType: typeof(FilterPopupItem),
                     defaultValue: 0,
                     defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty ItemTappedCommandProperty =
          BindableProperty.Create(
              propertyName: nameof(ItemTappedCommand),
              returnType: typeof(ICommand),
              declaringType: typeof(FilterPopupItem),
              defaultValue: null,
              defaultBindingMode: BindingMode.TwoWay);

        public ICommand ItemTappedCommand {
            get { return (ICommand)GetValue(ItemTappedCommandProperty); }
            set { SetValue(ItemTappedCommandProperty, value); }
        }

        /// <summary>
        /// Passes Value, not Key, as the command argument. The command is skipped when it is null
        /// or when CanExecute rejects the value.
        /// </summary>
        private void ItemTapped(object sender, EventArgs e) {
            ClickAnimation();
            if (ItemTappedCommand != null && ItemTappedCommand.CanExecute(Value)) {
                ItemTappedCommand.Execute(Value);
            }
        }

        /// <summary>
        /// Neither ScaleTo is awaited, so both start at once and the method returns immediately.
        /// </summary>
        private void ClickAnimation() {
            FilterItemView.ScaleTo(0.95, 50, Easing.CubicIn);
            FilterItemView.ScaleTo(1, 50, Easing.CubicOut);
        }

        public void ShowAnimation() {
            FilterItemView.FadeTo(1, 50, Easing.CubicIn);
            FilterItemView.ScaleTo(1.05, 50, Easing.CubicIn);
            FilterItemView.ScaleTo(1, 50, Easing.CubicOut);
        }

        /// <summary>
        /// Ends at opacity 0, and ShowAnimation brings it back to 1. Neither method waits for its
        /// animations to finish.
        /// </summary>
        public void HideAnimation() {
            FilterItemView.ScaleTo(1.05, 50, Easing.CubicIn);
            FilterItemView.ScaleTo(1, 50, Easing.CubicOut);
            FilterItemView.FadeTo(0, 50, Easing.CubicIn);
        }
    }

    /// <summary>
    /// Has no change notification, so edits made to a DTO after its item is built are not pushed to
    /// the view. Because the item's properties default to TwoWay, the item's values can be written
    /// back into the DTO.
    /// </summary>
    public class FilterPopupItemDto {
        public int Key { get; set; }
        public int Value { get; set; }
        public string DisplayText { get; set; }
    }


}
