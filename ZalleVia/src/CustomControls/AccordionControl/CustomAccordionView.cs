/*
 * Renders an expandable list. Each element of ItemsSource gets a header built from HeaderTemplate.
 * When InnerContentBindingPath names a list property, each header also gets a zero-height, clipped
 * Grid of ItemTemplate views placed directly under it. Tapping a header animates that Grid's
 * HeightRequest between 0 and a height computed from the items that pass HidePredicate; the footer
 * pair then grows it to the ShowPredicate count and shrinks it back, swapping which footer is
 * shown. Each group's open flag lives only in its tap closure, so every rebuild starts all groups
 * closed, and collection events reach the control through the static Accordion property.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ZalleVia.Utility;
using MvvmHelpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.CustomControls.AccordionControl
{
    public class CustomAccordionView : ContentView
    {
        public static readonly BindableProperty HeaderTemplateProperty =
           BindableProperty.Create("HeaderTemplate", typeof(DataTemplate), typeof(CustomAccordionView), null, BindingMode.OneWay);
        public static readonly BindableProperty HeaderOpenedTemplateProperty =
           BindableProperty.Create("HeaderOpenedTemplate", typeof(DataTemplate), typeof(CustomAccordionView), null, BindingMode.OneWay);
        public static readonly BindableProperty FooterTemplateProperty =
            BindableProperty.Create("FooterTemplate", typeof(DataTemplate), typeof(CustomAccordionView), null, BindingMode.OneWay);
        public static readonly BindableProperty FooterOpenedTemplateProperty =
            BindableProperty.Create("FooterOpenedTemplate", typeof(DataTemplate), typeof(CustomAccordionView), null, BindingMode.OneWay);
        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(CustomAccordionView), null, BindingMode.OneWay);
        /// <summary>
        /// Setting this runs the static PopulateList callback, which builds the whole view; the
        /// plain properties below are read only at build time, so they must be assigned before
        /// ItemsSource.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IList), typeof(CustomAccordionView), null, BindingMode.OneWay, null, PopulateList);
        /// <summary>
        /// Selects the inner items counted when a group is fully opened from its footer; it is
        /// passed straight to Where, so it must be set whenever footers are used.
        /// </summary>
        public static readonly BindableProperty ShowPredicateProperty =
            BindableProperty.Create("ShowPredicate", typeof(Func<object, bool>), typeof(CustomAccordionView), null, BindingMode.OneWay);
        /// <summary>
        /// Selects the inner items counted when a group opens from its header, and the items moved
        /// to the front on collapse; it is required whenever InnerContentBindingPath is set,
        /// because Where rejects a null predicate.
        /// </summary>
        public static readonly BindableProperty HidePredicateProperty =
            BindableProperty.Create("HidePredicate", typeof(Func<object, bool>), typeof(CustomAccordionView), null, BindingMode.OneWay);
        /// <summary>
        /// Key for sorting each group's inner items in descending order before their views are
        /// built; it applies only when the inner value is an IList.
        /// </summary>
        public static readonly BindableProperty InitOrderPredicateProperty =
            BindableProperty.Create("InitOrderPredicate", typeof(Func<object, object>), typeof(CustomAccordionView), null, BindingMode.OneWay);

        /// <summary>
        /// Measured height of the most recently built closed footer, added to every group's
        /// computed height whenever FooterTemplate is set.
        /// </summary>
        private double FooterHeight { get; set; }
        private double FooterOpenedHeight { get; set; }
        /// <summary>
        /// Height assumed for each inner item; a group's open height is this value times the number
        /// of counted items.
        /// </summary>
        public double InnerContentHeightRequest { get; set; }
        /// <summary>
        /// Name of the property read by reflection from each ItemsSource element to get its inner
        /// items; when null or empty, only headers are built and they have no tap handling.
        /// </summary>
        public string InnerContentBindingPath { get; set; }

        public DataTemplate HeaderTemplate
        {
            get => (DataTemplate)GetValue(HeaderTemplateProperty);
            set => SetValue(HeaderTemplateProperty, value);
        }
        public DataTemplate HeaderOpenedTemplate
        {
            get => (DataTemplate)GetValue(HeaderOpenedTemplateProperty);
            set => SetValue(HeaderOpenedTemplateProperty, value);
        }
        public DataTemplate FooterTemplate
        {
            get => (DataTemplate)GetValue(FooterTemplateProperty);
            set => SetValue(FooterTemplateProperty, value);
        }
        public DataTemplate FooterOpenedTemplate
        {
            get => (DataTemplate)GetValue(FooterOpenedTemplateProperty);
            set => SetValue(FooterOpenedTemplateProperty, value);
        }
        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }
        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
        public Func<object, bool> ShowPredicate
        {
            get => (Func<object, bool>)GetValue(ShowPredicateProperty);
            set => SetValue(ShowPredicateProperty, value);
        }
        public Func<object, bool> HidePredicate
        {
            get => (Func<object, bool>)GetValue(HidePredicateProperty);
            set => SetValue(HidePredicateProperty, value);
        }
        public Func<object, object> InitOrderPredicate
        {
            get => (Func<object, object>)GetValue(InitOrderPredicateProperty);
            set => SetValue(InitOrderPredicateProperty, value);
        }
        /// <summary>
        /// Holds headers and content grids alternately, with each content grid directly after its
        /// own header.
        /// </summary>
        private readonly StackLayout _layout = new StackLayout { Spacing = 1 };
        public CustomAccordionView()
        {
            Content = _layout;
        }
        /// <summary>
        /// Name of the inner item property whose value, as a string, becomes each item view's
        /// StyleId and is matched again when reordering.
        /// </summary>
        public string InnerContentOrderPropertyPath { get; set; }
        /// <summary>
        /// Last control that received an ItemsSource or a collection event; the static
        /// CollectionChanged handler acts on whichever control this holds.
        /// </summary>
        public static CustomAccordionView Accordion { get; set; }

        private void PopulateList()
        {
            var sw = new Stopwatch();
            sw.Start();

            PopulateHeaderList();

            sw.Stop();
            var elapsed = sw.Elapsed;
        }

        private void RemoveList()
        {
            _layout.Children.Clear();
        }

        private void PopulateHeaderList()
        {
            _layout.Children.Clear();
            // HeaderTemplate must be set, since CreateContent is called on it for every element.
            foreach (var c in ItemsSource)
            {
                var headerLayout = new Grid();
                var headerView = (View)HeaderTemplate.CreateContent();
                headerView.BindingContext = c;
                headerView.StyleId = "HeaderView";
                headerLayout.Children.Add(headerView);
                try
                {
                    _layout.Children.Add(headerLayout);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }

                if (!string.IsNullOrEmpty(InnerContentBindingPath))
                {
                    // Called after the header is added, so the content grid lands right below it
                    // in _layout.
                    var contentLayout = PopulateInnerList(c);
                    // Per-group open state, captured by the tap command below.
                    var isExpended = false;
                    headerLayout.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = new Command(async () =>
                        {
                            // Computed before branching; passing isExpended as reOrderContent
                            // means reordering happens only on the collapse path, where the height
                            // itself is unused. Example: 3 items pass HidePredicate,
                            // InnerContentHeightRequest is 40 and FooterHeight is 30, giving 3 *
                            // 40 + 30 = 150.
                            var contentHeight = GetInnerContentHeight(contentLayout.Item2, false, isExpended, contentLayout.Item1);
                            if (isExpended)
                            {
                                AnimateView(contentLayout.Item1, 0, false);
                                // Collapsing also restores the closed footer and the header's
                                // closed look, even when the group was fully opened from its
                                // footer.
                                await Task.WhenAll(ToggleFooterAnimation((Grid)contentLayout.Item1, true), ToggleHeaderAnimation(headerLayout, true));
                                isExpended = false;
                            }
                            else
                            {
                                await Task.WhenAll(ToggleHeaderAnimation(headerLayout, false), Task.Run(() => AnimateView(contentLayout.Item1, contentHeight, true)));
                                isExpended = true;
                            }
                        })
                    });
                }
            }
        }

        /// <summary>
        /// Animates HeightRequest from its current value over 250 ms. Every call commits under the
        /// same handle name on this control, so starting one animation aborts any running one,
        /// including another group's.
        /// </summary>
        private void AnimateView(VisualElement contentLayout, double toHeight, bool show)
        {
            var currentHeight = contentLayout.HeightRequest;
            new Animation(f => contentLayout.HeightRequest = f, currentHeight, toHeight, show ? Easing.SpringOut : Easing.SpringIn)
                .Commit(this, "testAnim", 16, 250);
        }

        /// <summary>
        /// Gives Order -1 to item views whose StyleId matches the order key of an item in
        /// innerList, which puts them ahead of views still at the default order 0.
        /// </summary>
        private void ReOrderInnerList(View contentLayout, IEnumerable innerList)
        {
            if (contentLayout is Grid grid)
            {
                var column = grid
                    .Children
                    .Where(c => c.StyleId == "InnerFlexLayout")
                    .Cast<FlexLayout>()
                    .FirstOrDefault();

                // Items that lack the order property yield null and match no view.
                var visibleList = innerList.Cast<object>().Select(c => c.GetType().GetProperty(InnerContentOrderPropertyPath)?.GetValue(c).ToString());

                var moveInnerViewList = column?.Children.Where(c => visibleList.Contains(c.StyleId));

                if (moveInnerViewList != null)
                {
                    foreach (var innerView in moveInnerViewList)
                    {
                        FlexLayout.SetOrder(innerView, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Counts innerList with ShowPredicate for full opening or HidePredicate otherwise;
        /// reordering happens only when reOrderContent is true and contentLayout is given.
        /// </summary>
        private double GetInnerContentHeight(IList innerList, bool isFullContentOpened, bool reOrderContent = false, View contentLayout = null)
        {
            int allItemCount;
            IEnumerable innerListDel;
            if (isFullContentOpened)
            {
                allItemCount = innerList.Cast<object>().Where(ShowPredicate).Count();
                innerListDel = innerList.Cast<object>().Where(ShowPredicate).ToList();
            }
            else
            {
                allItemCount = innerList.Cast<object>().Where(HidePredicate).Count();
                innerListDel = innerList.Cast<object>().Where(HidePredicate).ToList();
            }

            double contentHeight;
            // Only the closed footer's height is added, in both open states.
            if (FooterTemplate != null)
                contentHeight = allItemCount * InnerContentHeightRequest + FooterHeight;
            else
                contentHeight = allItemCount * InnerContentHeightRequest;

            if (reOrderContent && contentLayout != null)
                ReOrderInnerList(contentLayout, innerListDel);

            return contentHeight;
        }

        /// <summary>
        /// Builds one group's content grid, adds it to _layout, and returns it together with the
        /// inner items as a list for later height computations.
        /// </summary>
        private Tuple<View, IList> PopulateInnerList(object rootProperty)
        {
            // Zero height plus clipping keeps the group hidden until AnimateView grows it.
            var contentView = new Grid
            {
                HeightRequest = 0,
                IsClippedToBounds = true,
                BackgroundColor = Color.FromHex("#f5f5f5")
            };
            var column = new FlexLayout { StyleId = "InnerFlexLayout", Direction = FlexDirection.Column };

            // If the property is missing, both values below are null and the grid stays empty.
            var innterPropertyType = rootProperty.GetType().GetProperty(InnerContentBindingPath);
            var innerList = innterPropertyType?.GetValue(rootProperty) as IList;
            var innerPropertyValue = innterPropertyType?.GetValue(rootProperty) as IEnumerable;

            if (InitOrderPredicate != null && innerList != null)
            {
                innerPropertyValue = innerList.Cast<object>().OrderByDescending(InitOrderPredicate);
            }

            if (innerPropertyValue != null)
            {
                foreach (var item in innerPropertyValue)
                {
                    // ItemTemplate must be set whenever a group has at least one inner item.
                    var innerItemView = (View)ItemTemplate.CreateContent();

                    // With shrink 0, items keep full size while the grid is shorter than the
                    // column, so they are clipped rather than squeezed.
                    FlexLayout.SetShrink(innerItemView, 0);

                    // A failure here, such as a null key value or an unset
                    // InnerContentOrderPropertyPath, leaves the view's StyleId unset, so
                    // reordering never matches it.
                    try
                    {
                        innerItemView.StyleId = item.GetType().GetProperty(InnerContentOrderPropertyPath)?.GetValue(item).ToString();
                    }
                    catch { }

                    innerItemView.BindingContext = item;

                    column.Children.Add(innerItemView);
                }
            }

            contentView.Children.Add(column);

            // Footers need a non-empty IList because their tap handlers recount innerList.
            if (innerList != null && innerList.Count > 0)
            {
                CreateFooterTemplate(contentView, innerList);
                CreateFooterOpenTemplate(contentView, innerList);
            }

            _layout.Children.Add(contentView);

            // Falls back to an array of the enumerated items, or an empty array, so callers always
            // get a list.
            return new Tuple<View, IList>(contentView, innerList ?? innerPropertyValue?.Cast<object>().ToArray() ?? new object[0]);
        }

        private void CreateFooterTemplate(Grid contentLayout, IList innerList)
        {
            if (FooterTemplate != null)
            {
                var footerView = (View)FooterTemplate.CreateContent();
                footerView.StyleId = "FooterView";
                // Sits at the bottom of the grid cell it shares with the column.
                footerView.VerticalOptions = LayoutOptions.EndAndExpand;
                // Measured without constraints before layout, so GetInnerContentHeight has the
                // height before the footer is ever shown.
                FooterHeight = footerView.Measure(-1, -1, MeasureFlags.IncludeMargins).Request.Height;

                contentLayout.Children.Add(footerView);

                footerView.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(async () =>
                    {
                        GetInnerContentHeight(innerList, false);
                        // Example: 5 items pass ShowPredicate with InnerContentHeightRequest 40
                        // and FooterHeight 30, giving 5 * 40 + 30 = 230.
                        double openContent = GetInnerContentHeight(innerList, true);
                        AnimateView(contentLayout, openContent, true);

                        await ToggleFooterAnimation(contentLayout, false);
                    })
                });
            }
        }

        /// <summary>
        /// With showfooter true, the closed footer returns and the opened one hides; false does the
        /// reverse. Each fade completes before the other view changes, and a view becomes visible
        /// before fading in but is hidden only after fading out.
        /// </summary>
        private async Task ToggleFooterAnimation(Grid contentLayout, bool showfooter)
        {
            var footerView = contentLayout.Children.FirstOrDefault(c => c.StyleId == "FooterView");
            var footerOpenedView = contentLayout.Children.FirstOrDefault(c => c.StyleId == "FooterOpenedView");
            if (!showfooter)
            {
                if (footerView != null)
                {
                    await footerView.FadeTo(0, 250);
                    footerView.IsVisible = false;
                }
                if (footerOpenedView != null)
                {
                    footerOpenedView.IsVisible = true;
                    await footerOpenedView.FadeTo(1, 250);
                }
            }
            else
            {
                if (footerView != null)
                {
                    footerView.IsVisible = true;
                    await footerView.FadeTo(1, 300);
                }
                if (footerOpenedView != null)
                {
                    await footerOpenedView.FadeTo(0, 300);
                    footerOpenedView.IsVisible = false;
                }
            }
        }

        private async Task ToggleHeaderAnimation(Grid headerLayout, bool showHeader)
        {
            var arrowLayout = headerLayout.FindByStyleId("svgArrow");
            // The header Grid's only child is the template root, so this finds something only when
            // that root is itself a RoundedRectangle.
            var gridLayout = headerLayout.Children.FirstOrDefault(c => c.GetType() == typeof(RoundedRectangle));

            if (arrowLayout != null)
            {
                if (showHeader)
                    await arrowLayout.RotateTo(0);
                else
                    await arrowLayout.RotateTo(180);
            }

            if (gridLayout != null)
            {
                // The opened state sets two of the four radii to 0, while the closed state rounds
                // all four equally.
                if (showHeader)
                    ((RoundedRectangle)gridLayout).BorderRadius = new Thickness(5, 5, 5, 5);
                else
                    ((RoundedRectangle)gridLayout).BorderRadius = new Thickness(5, 5, 0, 0);
            }
        }
        /// <summary>
        /// The opened footer is built hidden and fully transparent; ToggleFooterAnimation reveals
        /// it after the closed footer is tapped.
        /// </summary>
        private void CreateFooterOpenTemplate(Grid contentLayout, IList innerList)
        {
            if (FooterOpenedTemplate != null)
            {
                var footerView = (View)FooterOpenedTemplate.CreateContent();
                footerView.VerticalOptions = LayoutOptions.EndAndExpand;

                footerView.IsVisible = false;
                footerView.Opacity = 0;
                footerView.StyleId = "FooterOpenedView";
                FooterOpenedHeight = footerView.Measure(-1, -1, MeasureFlags.IncludeMargins).Request.Height;

                contentLayout.Children.Add(footerView);

                footerView.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(async () =>
                    {
                        GetInnerContentHeight(innerList, true);
                        // Shrinks back to the HidePredicate height and moves those items to the
                        // front of the column.
                        var closeContentHeight = GetInnerContentHeight(innerList, false, true, contentLayout);
                        AnimateView(contentLayout, closeContentHeight, false);
                        await ToggleFooterAnimation(contentLayout, true);
                    })
                });
            }
        }

        private static void PopulateList(BindableObject bindable, object oldValue, object newValue)
        {

            // Null is ignored, so clearing ItemsSource leaves the current views in place.
            if (oldValue == newValue || newValue == null)
                return;

            // Shared across all instances; collection events rebuild the control bound to that
            // collection.
            var accordion = (CustomAccordionView)bindable;
            Accordion = accordion;
            // Only ObservableCollection and ObservableRangeCollection get change notifications.
            var type = newValue.GetType().IsGenericType ? newValue.GetType().GetGenericTypeDefinition() : null;
            // The exact generic definition is compared, so collection types derived from these two
            // never subscribe.
            if (type == typeof(ObservableCollection<>) || type == typeof(ObservableRangeCollection<>))
            {
                ((INotifyCollectionChanged)accordion.ItemsSource).CollectionChanged += (s, e) =>
                {
                    // Reassigned on every event so the static handler rebuilds this control, even
                    // if another accordion has set the static property since.
                    Accordion = accordion;
                    CollectionChanged(s, e);
                };
            }
            accordion.PopulateList();


        }

        private static void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add, Remove and Replace rebuild every group, and all groups close again; Reset clears
            // the layout; other actions change nothing.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Add:
                    var sw = new Stopwatch();
                    sw.Start();

                    Accordion.PopulateList();

                    sw.Stop();
                    var elapsed = sw.Elapsed;
                    break;
                case NotifyCollectionChangedAction.Reset:
                    Accordion.RemoveList();
                    break;
            }
        }
    }
}
