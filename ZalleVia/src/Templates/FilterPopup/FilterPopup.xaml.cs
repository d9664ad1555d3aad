/*
 * Shows a popup that turns a list of FilterPopupItemDto objects into tappable FilterPopupItem
 * views inside FilterLayout, and closes itself with a hide animation. Setting ItemSource rebuilds
 * the children. Each child's command is bound to LocalItemTapped, which starts the close and then
 * forwards the tap to the bindable ItemTappedCommand. Taps, background clicks, the back button and
 * disappearing all close through HideAllItem. The isClosing flag, reset when the appearing
 * animation ends, keeps OnDisappearing from starting another close once one has begun.
 */
using ZalleVia.Core.Base;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates.FilterPopup {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPopup : PopupPage {
        public FilterPopup() {
            CloseWhenBackgroundIsClicked = true;
            InitializeComponent();
            // Wraps the outer command. When that command exists and accepts the argument, the
            // close animation starts on a worker task that is not awaited, and the outer command
            // runs at once with the same argument.
            LocalItemTapped = new CustomCommand((e) => {
                if (ItemTappedCommand != null && ItemTappedCommand.CanExecute(e)) {
                    Task.Run(async () => {
                        await HideAllItem();
                    });
                    ItemTappedCommand?.Execute(e);

                };
            });
        }

        /// <summary>
        /// A null or empty list, or one that is not an IList&lt;FilterPopupItemDto&gt;, leaves the
        /// existing children in place. Otherwise every child is replaced. Each new item binds
        /// Value, DisplayText and Key to its DTO, and its command to this popup's LocalItemTapped.
        /// </summary>
        private static void SourceChanged(BindableObject bindable, object oldValue, object newValue) {
            if (newValue != null && ((IList)newValue).Count > 0) {
                if (newValue is IList<FilterPopupItemDto> filterPopupItemDtos) {
                    var filterPopup = (FilterPopup)bindable;

                    filterPopup.FilterLayout.Children.Clear();

                    foreach (var item in filterPopupItemDtos.Cast<FilterPopupItemDto>()) {
                        FilterPopupItem filterPopupItems = new FilterPopupItem();
                        filterPopupItems.SetBinding(FilterPopupItem.ValueProperty, new Binding(nameof(FilterPopupItemDto.Value), source: item));
                        filterPopupItems.SetBinding(FilterPopupItem.DisplayTextProperty, new Binding(nameof(FilterPopupItemDto.DisplayText), source: item));
                        filterPopupItems.SetBinding(FilterPopupItem.KeyProperty, new Binding(nameof(FilterPopupItemDto.Key), source: item));
                        filterPopupItems.SetBinding(FilterPopupItem.ItemTappedCommandProperty, new Binding(nameof(LocalItemTapped), source: filterPopup));
                        filterPopup.FilterLayout.Children.Add(filterPopupItems);
                    }
                }
            }
        }

        public ICommand ItemTappedCommand {
            get { return (ICommand)GetValue(ItemTappedCommandProperty); }
            set { SetValue(ItemTappedCommandProperty, value); }
        }

        public ICommand LocalItemTapped { get; set; }

        /// <summary>
        /// Set when a close starts and cleared after the appearing animation. It is volatile
        /// because Task.Run workers write it and OnDisappearing reads it.
        /// </summary>
        private volatile bool isClosing;


        /// <summary>
        /// Every child must be a FilterPopupItem, or the cast throws.
        /// </summary>
        public void ShowAllItem() {
            foreach (var item in this.FilterLayout.Children.Cast<FilterPopupItem>()) {
                item.ShowAnimation();
            }
        }

        /// <summary>
        /// Starts each item's hide animation from the last child to the first without waiting for
        /// them, then pops the popups.
        /// </summary>
        public async Task HideAllItem() {
            isClosing = true;
            foreach (var item in this.FilterLayout.Children.Reverse().Cast<FilterPopupItem>()) {
                item.HideAnimation();
            }
            await CloseAllPopup();
        }

        private async Task CloseAllPopup() {
            await Navigation.PopAllPopupCustom();
        }

        protected override void OnDisappearing() {
            if (!isClosing) {
                _ = Task.Run(async () => {
                    await HideAllItem();
                });
            }

            base.OnDisappearing();
        }

        /// <summary>
        /// Returning false stops Rg.Plugins.Popup from removing the page itself, so the close runs
        /// through HideAllItem.
        /// </summary>
        protected override bool OnBackgroundClicked() {
            _ = Task.Run(async () => {
                await HideAllItem();
            });
            return false;
        }

        /// <summary>
        /// Input is disabled for 500 ms while the items play their show animation.
        /// </summary>
        protected override async void OnAppearingAnimationEnd() {
            isClosing = false;
            Device.BeginInvokeOnMainThread(() => {
                FilterLayout.IsEnabled = false;
                IsEnabled = false;
            });
            ShowAllItem();
            await Task.Delay(500);
            Device.BeginInvokeOnMainThread(() => {
                FilterLayout.IsEnabled = true;
                IsEnabled = true;
            });
        }

        /// <summary>
        /// Returning true marks the back press as handled, so default navigation is skipped.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            _ = Task.Run(async () => {
                await HideAllItem();
            });

            return true;
        }

        public IList ItemSource {
            get { return (IList)this.GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }

        public static readonly BindableProperty ItemSourceProperty =
           BindableProperty.Create(
               propertyName: nameof(ItemSource),
               returnType: typeof(IList),
               declaringType: typeof(FilterPopup),
               defaultValue: null,
               defaultBindingMode: BindingMode.TwoWay,
               propertyChanged: SourceChanged);

        public static readonly BindableProperty ItemTappedCommandProperty =
           BindableProperty.Create(
               propertyName: nameof(ItemTappedCommand),
               returnType: typeof(ICommand),
               declaringType: typeof(FilterPopup),
               defaultValue: null,
               defaultBindingMode: BindingMode.TwoWay);
               
        }
}
