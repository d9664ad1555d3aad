using System;
using System.Threading;
using System.Threading.Tasks;
using ZalleVia.CustomControls;
using ZalleVia.Modules.Tours.Models;
using Autofac;
using MvvmHelpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourRunningPage : TourRunningPageBase
    {
        // Only the cycle whose number matches the latest one restarts itself.
        private int _animationRun;
        private bool? _animationFast;

        public TourRunningPage() : this(null)
        {
        }

        public TourRunningPage(string tourId) : base(new TypedParameter(typeof(string), tourId))
        {
            InitializeComponent();
            SetControlPointTemplates();
            // The message's bool payload selects the fast pulse speed; the view model decides when
            // the pulse should run.
            MessagingCenter.Subscribe<TourRunningViewModel, bool>(this, NotificationParams.RunAnimation, (viewModel, value) =>
            {
                StartTourRunningAnimation(value);
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_animationFast.HasValue)
            {
                StartTourRunningAnimation(_animationFast.Value);
            }
        }

        protected override void OnDisappearing()
        {
            Interlocked.Increment(ref _animationRun);
            base.OnDisappearing();
        }

        /// <summary>
        /// Gives the timeline one row template per checkpoint status (see ControlPointTemplateSelector).
        /// </summary>
        private void SetControlPointTemplates()
        {
            BindableLayout.SetItemTemplateSelector(ControlPointsLayout, new ControlPointTemplateSelector
            {
                TourStartItemTemplate = CreateControlPointTemplate(),
                TourPersonItemTemplate = CreateControlPointTemplate(),
                ReadItemTemplate = (DataTemplate)Resources["ReadPointTemplate"],
                UnreadItemTemplate = new DataTemplate(new ControlPointDataTemplate().LoadDataTemplate),
                NotSetItemTemplate = ControlPointItemTemplate
            });
        }

        /// <summary>
        /// Each item built from this template gets its own grid, so no view is shared between rows.
        /// </summary>
        internal static DataTemplate ControlPointItemTemplate => new DataTemplate(CreateControlPointItemView);

        private static View CreateControlPointItemView()
        {
            var itemGrid = new Grid
            {
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(43) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            // Children added to one grid cell stack in order, so the dash line is drawn first and
            // sits beneath the point.
            var dashLine = new CustomDashLine
            {
                Margin = new Thickness(20, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            itemGrid.Children.Add(dashLine);

            // A white 23x23 square behind the 21x21 icon covers the dash line where the icon sits.
            var pointBackground = new BoxView
            {
                Margin = new Thickness(22, 0, 0, 0),
                BackgroundColor = Color.White,
                HeightRequest = 23,
                WidthRequest = 23,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            itemGrid.Children.Add(pointBackground);

            var pointIcon = new SvgView
            {
                Margin = new Thickness(22, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            pointIcon.SetValue(SvgView.ImageProperty, "ControlPointIcon.svg");
            pointIcon.SetDynamicResource(SvgView.ImageColorProperty, "VelledorColor");
            pointIcon.SetValue(SvgView.SvgHeightProperty, 21);
            pointIcon.SetValue(SvgView.SvgWidthProperty, 21);
            itemGrid.Children.Add(pointIcon);

            var pointName = new LargeLabel
            {
                Margin = new Thickness(10, 15, 0, 15),
                FontAttributes = FontAttributes.Bold,
                FontSize = 14
            };
            Grid.SetColumn(pointName, 1);
            pointName.SetBinding(Label.TextProperty, nameof(ControlPointInfoDto.Name));
            itemGrid.Children.Add(pointName);

            return itemGrid;
        }

        /// <summary>
        /// Each cycle first fades the line to 0, then fades it back to 1, then restarts itself 100
        /// ms later, giving a repeating pulse.
        /// </summary>
        private void StartTourRunningAnimation(bool fast = false, bool startFromBegin = false)
        {
            try
            {
                _animationFast = fast;
                var run = Interlocked.Increment(ref _animationRun);
                StopTourRunningAnimation();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // A fast pulse fades in over 400 ms, a normal one over 800 ms.
                    uint animationDuration = Convert.ToUInt32(fast ? 400 : 800);
                    if (startFromBegin)
                    {
                        await verticalLine.FadeTo(0, 50);
                    }
                    await verticalLine.FadeTo(1, animationDuration);
                    // The continuation runs off the main thread; the restarted cycle goes back to
                    // it through BeginInvokeOnMainThread. The restart passes only the speed, so
                    // startFromBegin stays false after the first cycle.
                    _ = Task.Delay(TimeSpan.FromMilliseconds(100)).ContinueWith((p) =>
                    {
                        if (run == Volatile.Read(ref _animationRun))
                        {
                            StartTourRunningAnimation(fast);
                        }
                    });
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }

        private void StopTourRunningAnimation()
        {
            try
            {
                // FadeTo changes a view, so the call is queued onto the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await verticalLine.FadeTo(0, 50);
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }
    }
}
