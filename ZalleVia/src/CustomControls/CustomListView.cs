/*
 * Wraps a Xamarin.Forms ListView in a Grid and adds an overlay that appears when the bound source
 * has no items, along with command-based tap handling and load-more paging. Each bindable
 * property's change callback forwards its value to the private inner list. The ItemsSource
 * callback also subscribes to ObservableCollection or ObservableRangeCollection changes, so every
 * later add or remove re-checks for emptiness. That check, ControlAndSetNotFoundTemplate, shows
 * exactly one of the two overlapping children. Tap and appearing events from the inner list are
 * turned into TappedCommand and LoadMoreCommand calls.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// Both children are added without row or column settings, so they share the Grid's single cell
    /// and overlap; emptiness decides which of the two is visible.
    /// </summary>
    public class CustomListView : Grid
    {
        #region Bindable Properties

        /// <summary>
        /// The callback runs only when the value actually changes, and it ignores a null source, so
        /// assigning null leaves the inner list's previous source and the overlay state as they
        /// were.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource),
                                                                                              typeof(IEnumerable),
                                                                                              typeof(CustomListView),
                                                                                              default(IEnumerable),
                                                                                              propertyChanged: (bindable, value, newValue) =>
                                                                                              {
                                                                                                  var listView = bindable as CustomListView;
                                                                                                  if (!(listView is null))
                                                                                                  {
                                                                                                      var teste = newValue as IEnumerable;
                                                                                                      if (!(teste is null))
                                                                                                      {
                                                                                                          // A source that raises no change notifications is
                                                                                                          // still forwarded below; the overlay is then
                                                                                                          // evaluated once at assignment and not again when
                                                                                                          // its contents change.
                                                                                                          if (teste is INotifyCollectionChanged items)
                                                                                                          {
                                                                                                              // By the time this callback runs the property
                                                                                                              // already holds newValue, so reading ItemsSource
                                                                                                              // here sees the same object as teste.
                                                                                                              var itemsType = listView.ItemsSource.GetType();
                                                                                                              // Only the open generic definition is compared. A
                                                                                                              // List<T> gives List<> and is not subscribed. A
                                                                                                              // non-generic class derived from
                                                                                                              // ObservableCollection<Foo> reports IsGenericType
                                                                                                              // false, gives null here, and is not subscribed
                                                                                                              // either.
                                                                                                              var type = itemsType.IsGenericType ? itemsType.GetGenericTypeDefinition() : null;
                                                                                                              if (type != null && (type == typeof(MvvmHelpers.ObservableRangeCollection<>) || type == typeof(System.Collections.ObjectModel.ObservableCollection<>)))
                                                                                                              {
                                                                                                                  // Removing before adding keeps a single subscription
                                                                                                                  // when the same collection instance is assigned more
                                                                                                                  // than once, so one change never triggers two
                                                                                                                  // overlay checks.
                                                                                                                  items.CollectionChanged -= listView.Collection_CollectionChanged;
                                                                                                                  items.CollectionChanged += listView.Collection_CollectionChanged;
                                                                                                              }
                                                                                                          }

                                                                                                          // The inner list's source must be set before the
                                                                                                          // overlay check, because
                                                                                                          // ControlAndSetNotFoundTemplate reads
                                                                                                          // internalListView.ItemsSource rather than this
                                                                                                          // property.
                                                                                                          listView.internalListView.ItemsSource = teste;
                                                                                                          listView.ControlAndSetNotFoundTemplate();
                                                                                                      }
                                                                                                  }
                                                                                              });

        /// <summary>
        /// A null template is ignored, so clearing this property keeps the inner list's last
        /// template.
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate),
                                                                                               typeof(DataTemplate),
                                                                                               typeof(CustomListView),
                                                                                               default(DataTemplate),
                                                                                               propertyChanged: (bindable, value, newValue) =>
                                                                                               {
                                                                                                   var listView = bindable as CustomListView;
                                                                                                   if (!(listView is null))
                                                                                                   {
                                                                                                       var teste = newValue as DataTemplate;
                                                                                                       if (!(teste is null))
                                                                                                       {
                                                                                                           listView.internalListView.ItemTemplate = teste;
                                                                                                       }
                                                                                                   }
                                                                                               });

        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate),
                                                                                               typeof(DataTemplate),
                                                                                               typeof(CustomListView),
                                                                                               default(DataTemplate),
                                                                                               propertyChanged: (bindable, value, newValue) =>
                                                                                               {
                                                                                                   var listView = bindable as CustomListView;
                                                                                                   if (!(listView is null))
                                                                                                   {
                                                                                                       if (newValue is DataTemplate teste)
                                                                                                       {
                                                                                                           listView.internalListView.GroupHeaderTemplate = teste;
                                                                                                       }
                                                                                                   }
                                                                                               });

        /// <summary>
        /// Sets the footer template and also builds its content immediately. That content becomes
        /// the inner list's Footer view, so it exists even though no footer data object is
        /// supplied.
        /// </summary>
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate),
                                                                                               typeof(DataTemplate),
                                                                                               typeof(CustomListView),
                                                                                               default(DataTemplate),
                                                                                               propertyChanged: (bindable, value, newValue) =>
                                                                                               {
                                                                                                   var listView = bindable as CustomListView;
                                                                                                   if (!(listView is null))
                                                                                                   {
                                                                                                       if (newValue is DataTemplate teste)
                                                                                                       {
                                                                                                           listView.internalListView.FooterTemplate = teste;
                                                                                                           listView.internalListView.Footer = teste.CreateContent();
                                                                                                       }
                                                                                                   }
                                                                                               });

        /// <summary>
        /// Forwarded on change only. The inner list's grouping flag stays false until this is set
        /// to true, and GroupHeaderTemplate and an IList-of-IList source are then expected to go
        /// with it.
        /// </summary>
        public static readonly BindableProperty IsGroupingEnabledProperty = BindableProperty.Create(nameof(IsGroupingEnabled),
                                                                                               typeof(bool),
                                                                                               typeof(CustomListView),
                                                                                               false,
                                                                                               propertyChanged: (bindable, value, newValue) =>
                                                                                               {
                                                                                                   var listView = bindable as CustomListView;
                                                                                                   if (!(listView is null))
                                                                                                   {
                                                                                                       if (newValue is bool teste)
                                                                                                       {
                                                                                                           listView.internalListView.IsGroupingEnabled = teste;
                                                                                                       }
                                                                                                   }
                                                                                               });

        /// <summary>
        /// The default of -1 never raises the change callback, so until a caller sets a value the
        /// inner list keeps its own row height. With HasUnevenRows on, rows are sized by their
        /// content.
        /// </summary>
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create(nameof(RowHeight),
                                                                                               typeof(int),
                                                                                               typeof(CustomListView),
                                                                                               -1,
                                                                                               propertyChanged: (bindable, value, newValue) =>
                                                                                                {
                                                                                                    var listView = bindable as CustomListView;
                                                                                                    if (!(listView is null))
                                                                                                    {
                                                                                                        if (newValue is int teste)
                                                                                                        {
                                                                                                            listView.internalListView.RowHeight = teste;
                                                                                                        }
                                                                                                    }
                                                                                                });

        /// <summary>
        /// Pushed one way into the inner list only. No handler in this class copies the inner
        /// list's selection back into this property.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem),
                                                                                               typeof(object),
                                                                                               typeof(CustomListView),
                                                                                               default(object),
                                                                                               propertyChanged: (bindable, value, newValue) =>
                                                                                               {
                                                                                                   var listView = bindable as CustomListView;
                                                                                                   if (!(listView is null))
                                                                                                   {
                                                                                                       listView.internalListView.SelectedItem = newValue;
                                                                                                   }
                                                                                               });

        /// <summary>
        /// The next three properties have no change callback; their current values are read each
        /// time the inner list raises ItemAppearing or ItemTapped.
        /// </summary>
        public static readonly BindableProperty UsePagingProperty = BindableProperty.Create(nameof(UsePaging),
                                                                                               typeof(bool),
                                                                                               typeof(CustomListView),
                                                                                               false);

        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand),
                                                                                               typeof(ICommand),
                                                                                               typeof(CustomListView),
                                                                                               default(ICommand));

        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand),
                                                                                               typeof(ICommand),
                                                                                               typeof(CustomListView),
                                                                                               default(ICommand));

        /// <summary>
        /// Changing this only re-lays out the default overlay's content. It does not affect the
        /// inner list or whether the overlay is shown.
        /// </summary>
        public static readonly BindableProperty IsSearchedListViewProperty = BindableProperty.Create(nameof(IsSearchedListView),
                                                                                               typeof(bool),
                                                                                               typeof(CustomListView),
                                                                                               false,
                                                                                               propertyChanged: ListViewSearchedChanged);
        #endregion Bindable Properties



        #region Private Fields

        /// <summary>
        /// Created once in the constructor and never replaced; every bindable property writes
        /// through to it.
        /// </summary>
        private ListView internalListView { get; }
        /// <summary>
        /// Holds the Grid built by CreateNotFoundView. ListViewSearchedChanged depends on that
        /// shape: a Grid whose first child is a StackLayout.
        /// </summary>
        private View NotFoundView { get; set; }
        /// <summary>
        /// Set to true in the constructor. It gates only the search-layout adjustment; overlay
        /// visibility is toggled whether it is true or false.
        /// </summary>
        public bool ShowDefaultNotFoundTemplate { get; set; }

        #endregion Private Fields



        #region Public Properties

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public DataTemplate GroupHeaderTemplate
        {
            get { return (DataTemplate)GetValue(GroupHeaderTemplateProperty); }
            set { SetValue(GroupHeaderTemplateProperty, value); }
        }

        public DataTemplate FooterTemplate
        {
            get { return (DataTemplate)GetValue(FooterTemplateProperty); }
            set { SetValue(FooterTemplateProperty, value); }
        }

        public bool IsGroupingEnabled
        {
            get { return (bool)GetValue(IsGroupingEnabledProperty); }
            set { SetValue(IsGroupingEnabledProperty, value); }
        }

        public int RowHeight
        {
            get { return (int)GetValue(RowHeightProperty); }
            set { SetValue(RowHeightProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool UsePaging
        {
            get { return (bool)GetValue(UsePagingProperty); }
            set { SetValue(UsePagingProperty, value); }
        }

        public ICommand TappedCommand
        {
            get { return (ICommand)GetValue(TappedCommandProperty); }
            set { SetValue(TappedCommandProperty, value); }
        }

        public ICommand LoadMoreCommand
        {
            get { return (ICommand)GetValue(LoadMoreCommandProperty); }
            set { SetValue(LoadMoreCommandProperty, value); }
        }

        public bool IsSearchedListView
        {
            get { return (bool)GetValue(IsSearchedListViewProperty); }
            set { SetValue(IsSearchedListViewProperty, value); }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Gives the control a true parameterless constructor, which reflection-based creation such
        /// as XAML can find. The optional-parameter overload alone does not provide one.
        /// </summary>
        public CustomListView() : this(ListViewCachingStrategy.RecycleElement)
        {

        }

        /// <summary>
        /// What the XAML sets as CachingStrategy or ListViewCachingStrategy; the inner list takes its
        /// strategy at construction, so only RecycleElement, the one every page names, is used.
        /// </summary>
        public ListViewCachingStrategy CachingStrategy { get; set; } = ListViewCachingStrategy.RecycleElement;

        /// <summary>
        /// Both property names read and write the same stored value.
        /// </summary>
        public ListViewCachingStrategy ListViewCachingStrategy { get => CachingStrategy; set => CachingStrategy = value; }

        public CustomListView(ListViewCachingStrategy strategy = ListViewCachingStrategy.RecycleElement)
        {
            // The caching strategy can only be passed to ListView's constructor, which is why the
            // strategy is a constructor argument here. SelectionMode None and the hidden
            // separators and scrollbars are fixed defaults that no bindable property of this class
            // changes.
            internalListView = new ListView(strategy)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never
            };

            // Tap and appearing events are the only channels from the inner list back to callers;
            // they become TappedCommand and LoadMoreCommand calls.
            internalListView.ItemTapped += CustomListView_ItemTapped;
            internalListView.ItemAppearing += CustomListView_ItemAppearing;
            ShowDefaultNotFoundTemplate = true;
            // The overlay is created hidden and added before the list. Until a source is assigned,
            // the list is visible and the overlay is not.
            NotFoundView = CreateNotFoundView();
            Children.Add(NotFoundView);
            Children.Add(internalListView);
        }

        ~CustomListView()
        {
            internalListView.ItemTapped -= CustomListView_ItemTapped;
            internalListView.ItemAppearing -= CustomListView_ItemAppearing;
            NotFoundView = null;
        }

        #endregion Constructors

        #region Private Method

        private View CreateNotFoundView()
        {
            // The white background lets the overlay fill the cell with a solid surface while it is
            // shown in place of the list.
            Grid contentView = new Grid
            {
                BackgroundColor = Color.White,
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // This StackLayout must stay the Grid's first child, because ListViewSearchedChanged
            // finds it through Children[0].
            StackLayout content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Spacing = 20
            };
            SvgView imageView = new SvgView
            {
                Image = "VelledorLogo.svg",
                SvgHeight = 50,
                SvgWidth = 50,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                ImageColor = Color.FromHex("#00A5DF"),
                VerticalOptions = LayoutOptions.Center
            };
            MediumLabel label = new MediumLabel
            {
                Text = Globalization.AppResources.CustomListView_ListelenecekKayitBulunamadi,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            content.Children.Add(imageView);
            content.Children.Add(label);
            contentView.Children.Add(content);

            return contentView;
        }

        /// <summary>
        /// Moves the overlay message for searched lists. True pins the content to the top with
        /// padding (60, 20), meaning 60 on the left and right and 20 on the top and bottom. False
        /// centres it again with padding (0, 20). Any node that does not match the expected shape
        /// is silently skipped.
        /// </summary>
        private static void ListViewSearchedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is CustomListView listView && listView.ShowDefaultNotFoundTemplate)
            {
                if (listView.NotFoundView is Grid grid)
                {
                    if (grid.Children[0] is StackLayout stackLayout)
                    {
                        if (newValue is bool newVal)
                        {
                            if (newVal)
                            {
                                stackLayout.VerticalOptions = LayoutOptions.Start;
                                stackLayout.Padding = new Thickness(60, 20);
                            }
                            else
                            {
                                stackLayout.VerticalOptions = LayoutOptions.Center;
                                stackLayout.Padding = new Thickness(0, 20);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A tap runs TappedCommand with the tapped item as its parameter. A null item, a missing
        /// command, or CanExecute returning false does nothing.
        /// </summary>
        private void CustomListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (!(e.Item is null) && !(TappedCommand is null) && TappedCommand.CanExecute(e))
            {
                TappedCommand.Execute(e.Item);

                // On Android the inner list's selection is cleared after the command runs. Setting
                // it to null leaves the row unselected, so tapping the same row again raises
                // ItemTapped again.
                if (Device.RuntimePlatform == Device.Android)
                {
                    internalListView.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Requests another page when the last item scrolls into view. This works only when
        /// UsePaging is true, a LoadMoreCommand is bound, and the source implements IList.
        /// </summary>
        private void CustomListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (UsePaging && !(LoadMoreCommand is null))
            {
                if (sender is ListView listView)
                {
                    if (listView.ItemsSource is IList items)
                    {
                        try
                        {
                            // For a grouped source, each element is itself an IList, and the last
                            // item is the last child of the last group. For groups [[a,b],[c,d,e]]
                            // that is e. For a flat [x,y,z] it is z. An empty source or an empty
                            // last group gives index -1, which throws and is caught below.
                            object lastItem = items[items.Count - 1] is IList lastEl ? lastEl[lastEl.Count - 1] : items[items.Count - 1];

                            // Compared by reference, so the appearing item must be the same object
                            // instance held at the end of the source.
                            if (e.Item == lastItem)
                            {
                                // The command receives no parameter. Its CanExecute decides
                                // whether a request is already running or no more pages remain,
                                // since this handler can fire again as the end row reappears.
                                if (LoadMoreCommand.CanExecute(null))
                                {
                                    LoadMoreCommand.Execute(null);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors in the paging check are written to the console rather than
                            // thrown, so scrolling goes on even when the end-of-list lookup fails.
                            Console.WriteLine("Listview sayfalama hatası" + Environment.NewLine + ex?.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised by the subscribed collection for every add, remove, replace, move or reset. This
        /// may happen off the UI thread, and the check below handles that by marshalling.
        /// </summary>
        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ControlAndSetNotFoundTemplate();
        }

        private void ControlAndSetNotFoundTemplate()
        {
            // MoveNext on a fresh enumerator tells whether at least one element exists without
            // counting or copying. For a grouped source this tests for any group, so a source
            // holding only empty groups still counts as having items.
            var hasItem = (internalListView.ItemsSource != null) && internalListView.ItemsSource.GetEnumerator().MoveNext();
            // The emptiness result is computed on the calling thread, but the visibility changes
            // are posted to the main thread because view properties must be changed there. The
            // caller does not wait for them.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // The two flags are always set as opposites, so exactly one of the list and the
                // overlay is visible after each check.
                internalListView.IsVisible = hasItem;
                NotFoundView.IsVisible = !hasItem;
            });
        }
        #endregion Private Method

    }
}
