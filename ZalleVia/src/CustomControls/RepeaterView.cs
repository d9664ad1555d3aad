/*
 * Shows one view per ItemsSource item, built from ItemTemplate and stacked in a StackLayout that
 * becomes the scroll view's content. Changing either ItemsSource or ItemTemplate rebuilds the
 * whole stack. If the source raises collection-change events, later adds and removes are applied
 * to the existing stack. Every item view shares one tap recognizer. A tap updates the ISelectable
 * items' IsSelected flags according to SelectionMode, then raises Tapped and runs Command.
 * IsInternalSelectedChange stops OnSelectedItemChanged from changing selection a second time while
 * the tap handler assigns SelectedItem.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using ZalleVia.Core.Base;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class RepeaterView : ScrollView
    {
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create("SelectionMode", typeof(RepeaterSelectionMode), typeof(RepeaterView), RepeaterSelectionMode.Single);
        /// <summary>
        /// ItemsSource and ItemTemplate share the same change callback, so setting either one
        /// rebuilds every item view.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(RepeaterView), null, BindingMode.TwoWay, null, OnItemsSourceChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(RepeaterView), null, BindingMode.OneWay, null, OnItemsSourceChanged);
        public static readonly BindableProperty ItemOrientationProperty = BindableProperty.Create("ItemOrientation", typeof(StackOrientation), typeof(RepeaterView), StackOrientation.Vertical);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(RepeaterView));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create("CommandParameter", typeof(object), typeof(RepeaterView));
        public static readonly BindableProperty ItemSelectCommandProperty = BindableProperty.Create("ItemSelectCommand", typeof(ICommand), typeof(RepeaterView), null);
        /// <summary>
        /// Both outside assignments and the tap handler go through OnSelectedItemChanged. That
        /// callback ignores the tap handler's own assignment.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(ISelectable), typeof(RepeaterView), null, BindingMode.TwoWay, propertyChanged: OnSelectedItemChanged);
        /// <summary>
        /// When false, each item view is given an equal share of the main page width.
        /// </summary>
        public static readonly BindableProperty IsScrollEnableProperty = BindableProperty.Create("IsScrollEnable", typeof(bool), typeof(RepeaterView), true);

        /// <summary>
        /// One recognizer instance is attached to every item view. ItemTapped finds the tapped item
        /// from the sender's BindingContext.
        /// </summary>
        readonly TapGestureRecognizer TapGesture;
        public event EventHandler<EventArgs> Tapped;

        public RepeaterView()
        {
            TapGesture = new TapGestureRecognizer();
            TapGesture.Tapped += ItemTapped;
        }

        bool IsInternalSelectedChange { get; set; }
        public RepeaterSelectionMode SelectionMode { get { return (RepeaterSelectionMode)GetValue(SelectionModeProperty); } set { SetValue(SelectionModeProperty, value); } }
        public bool IsScrollEnable { get { return (bool)GetValue(IsScrollEnableProperty); } set { SetValue(IsScrollEnableProperty, value); } }
        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public DataTemplate ItemTemplate { get { return (DataTemplate)GetValue(ItemTemplateProperty); } set { SetValue(ItemTemplateProperty, value); } }

        public StackOrientation ItemOrientation { get { return (StackOrientation)GetValue(ItemOrientationProperty); } set { SetValue(ItemOrientationProperty, value); } }
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public ICommand ItemSelectCommand { get { return (ICommand)GetValue(ItemSelectCommandProperty); } set { SetValue(ItemSelectCommandProperty, value); } }
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }
        public object SelectedItem { get { return (ISelectable)GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }

        private void ItemTapped(object sender, EventArgs e)
        {
            // Set before SelectedItem is assigned so that OnSelectedItemChanged skips its own
            // toggling. It is cleared on both exit paths.
            IsInternalSelectedChange = true;
            object tapGestureCommandParameter = null;
            var element = sender as Element;
            if (element != null)
            {
                // An explicit CommandParameter takes precedence. Otherwise the tapped view's item
                // is passed.
                tapGestureCommandParameter = CommandParameter ?? element.BindingContext;
                var bindedElementBindingContext = element.BindingContext as ISelectable;

                if (bindedElementBindingContext != null)
                {
                    SelectedItem = bindedElementBindingContext;
                    // In Single mode, tapping the item that is already selected updates
                    // SelectedItem and returns at once. Tapped and Command do not run in that
                    // case.
                    if (bindedElementBindingContext.IsSelected && SelectionMode == RepeaterSelectionMode.Single)
                    {
                        IsInternalSelectedChange = false;
                        return;
                    }

                    switch (SelectionMode)
                    {
                        case RepeaterSelectionMode.Single:
                            // Every other item is cast to ISelectable and dereferenced, so in
                            // Single mode all items must implement ISelectable. The comparison is
                            // by reference.
                            foreach (var item in ItemsSource)
                            {
                                if (item != bindedElementBindingContext)
                                    (item as ISelectable).IsSelected = false;
                            }
                            break;
                    }
                    // In Single mode the tapped item was unselected and becomes selected. In any
                    // other mode each tap flips it on or off.
                    bindedElementBindingContext.IsSelected = !bindedElementBindingContext.IsSelected;
                }

            }
            // Runs when no Command is set or when Command allows it. Tapped is raised only in that
            // case, and it is raised even when the sender is not an Element.
            if (Command?.CanExecute(tapGestureCommandParameter) ?? true)
            {
                this.Tapped?.Invoke(this, e);
                Command?.Execute(tapGestureCommandParameter);
            }

            IsInternalSelectedChange = false;
        }

        void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset, raised for example by ObservableCollection.Clear, removes every item view
            // without rebuilding any.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                (this.Content as StackLayout)?.Children.Clear();
                return;
            }

            // Without a template no views can be made, so the change is ignored.
            if (ItemTemplate == null)
                return;

            var invalidate = false;

            // Removes one view at OldStartingIndex for each old item.
            if (e.OldItems != null)
            {
                // Removing at the same index each time works because later children shift down
                // after each removal: two items at index 3 remove children 3 and 4. Move and
                // Replace carry both OldItems and NewItems, so their views are removed and then
                // recreated.
                for (var i = 0; i < e.OldItems.Count; i++)
                    (Content as StackLayout)?.Children.RemoveAt(e.OldStartingIndex);
                invalidate = true;
            }

            if (e.NewItems != null)
            {
                // New views are inserted at NewStartingIndex, or appended when no index is given.
                var index = e.NewStartingIndex;
                foreach (var item in e.NewItems)
                {
                    var view = ItemTemplate.CreateContent();

                    // The template must yield a View or a ViewCell. A ViewCell contributes its
                    // View.
                    if (!(view is View) && !(view is ViewCell))
                        throw new Exception("Invalid visual object content");
                    var content = (view is View) ? (view as View) : ((ViewCell)view).View;
                    content.BindingContext = item;
                    content.GestureRecognizers.Add(TapGesture);
                    // Incrementing the index keeps several new items in their collection order.
                    // Index -1 means no position was given, so the view is appended.
                    if (index >= 0)
                        (Content as StackLayout)?.Children.Insert(index++, content);
                    else
                        (Content as StackLayout)?.Children.Add(content);
                }

                invalidate = true;
            }

            if (invalidate)
            {
                // Forces the scroll view to lay out the changed stack again.
                this.UpdateChildrenLayout();
                this.InvalidateLayout();
            }
        }

        static void OnItemsSourceChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var repeaterView = ((RepeaterView)bindableObject);
            // Cleared first, so the view stays empty when the source or the template is null.
            repeaterView.Content = null;

            var oldValueObservable = oldValue as INotifyCollectionChanged;
            // Unsubscribing stops the old collection from editing the new stack.
            if (oldValueObservable != null)
                oldValueObservable.CollectionChanged -= repeaterView.OnItemsSourceCollectionChanged;

            var newValueObservable = newValue as INotifyCollectionChanged;
            if (newValueObservable != null)
                newValueObservable.CollectionChanged += repeaterView.OnItemsSourceCollectionChanged;

            // Reads the properties instead of newValue because this callback also runs for
            // ItemTemplate changes, where newValue is the template.
            if (repeaterView.ItemsSource == null || repeaterView.ItemTemplate == null)
                return;

            StackLayout stackLayout = new StackLayout { Orientation = repeaterView.ItemOrientation, Spacing = 0, Margin = 0, Padding = 0 };
            double width = 0;

            if (!repeaterView.IsScrollEnable)
            {
                // Example: a page width of 360 and 4 items give 90 each. This path needs
                // ItemsSource to be an IList.
                width = Application.Current.MainPage.Width / (repeaterView.ItemsSource as IList).Count;
            }
            foreach (var item in repeaterView.ItemsSource)
            {
                var view = repeaterView.ItemTemplate.CreateContent();

                if (!(view is View) && !(view is ViewCell))
                    throw new Exception("Invalid visual object content");
                var content = (view is View) ? (view as View) : ((ViewCell)view).View;

                // Only views built during a full rebuild get this width request.
                if (!repeaterView.IsScrollEnable)
                {
                    content.WidthRequest = width;
                }
                content.BindingContext = item;
                content.GestureRecognizers.Add(repeaterView.TapGesture);
                stackLayout.Children.Add(content);
            }

            // Assigned once the stack is fully built.
            repeaterView.Content = stackLayout;
        }

        static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var repeaterView = bindable as RepeaterView;

            if (repeaterView != null && !repeaterView.IsInternalSelectedChange)
            {
                // In Single mode the previous item's IsSelected is flipped, which deselects it if
                // it was selected. In other modes the previous item is left alone.
                if (repeaterView.SelectionMode == RepeaterSelectionMode.Single && oldValue != null)
                {
                    var oldItem = oldValue as ISelectable;
                    if (oldItem != null)
                        oldItem.IsSelected = !oldItem.IsSelected;
                }

                if (newValue != null)
                {
                    var newItem = newValue as ISelectable;
                    // A newly assigned item is always marked selected and is never toggled.
                    if (newItem != null)
                        newItem.IsSelected = true;
                }
            }
        }
    }
}
