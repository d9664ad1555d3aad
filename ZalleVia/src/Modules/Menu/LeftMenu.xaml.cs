/*
 * Expands or collapses a tapped menu header Grid by animating its height, the fading of its
 * submenu content and the turning of an arrow icon. The submenu list comes from the tap's
 * parameter and is bound into the header's content layout.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections;
using ZalleVia.Utility;
using ZalleVia.DS;

namespace ZalleVia.Modules.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeftMenu : LeftMenuBase
    {
        public LeftMenu()
        {
            InitializeComponent();
        }

        public void MenuHeaderTapped(object sender, EventArgs e)
        {
            if (sender is Grid headerLayout)
            {
                double itemHeight = 53;
                // A header whose height is the 53 collapsed height counts as closed. Any other
                // height counts as open.
                bool isMenuOpen = headerLayout.Height != itemHeight;

                View contentLayout = null;

                if (e is TappedEventArgs tappedEventArgs)
                {
                    if (tappedEventArgs.Parameter is IList subMenus)
                    {
                        // Each submenu adds 45 to the height. For example, 3 submenus give 53 +
                        // 135 = 188.
                        itemHeight += subMenus.Count * 45; // Her alt menü 45dp olarak hesaplanıyor

                        contentLayout = headerLayout.FindByStyleId("sl_content");
                        if (contentLayout == null)
                        {
                            // Without a content layout, nothing is bound or animated.
                            return;
                        }

                        BindableLayout.SetItemsSource(contentLayout, subMenus);
                    }
                }

                // The animation starts from the current requested height, so a tap during a
                // running animation continues from where it is.
                double oldHeight = headerLayout.HeightRequest;

                var arrowIcon = headerLayout.FindByStyleId("svgArrow");
                Animation arrowAnim = null;

                if (arrowIcon != null)
                {
                    arrowAnim = new Animation(v => arrowIcon.Rotation = v, isMenuOpen ? 180 : 0, isMenuOpen ? 0 : 180);
                }

                Animation animation = new Animation();

                var heightAnimation = new Animation(v => headerLayout.HeightRequest = v, oldHeight, isMenuOpen ? 53 : itemHeight, isMenuOpen ? Easing.SpringIn : Easing.SpringOut);
                // If the parameter is not a list, contentLayout stays null, only the height
                // animates back toward 53, and this fade does nothing.
                var contentOpacityAnimation = new Animation(c => { if (contentLayout != null) contentLayout.Opacity = c; }, isMenuOpen ? 1 : 0, isMenuOpen ? 0 : 1);
                animation.Add(0, 1, heightAnimation);
                animation.Add(0, 1, contentOpacityAnimation);
                if (arrowAnim != null)
                {
                    animation.Add(0, 1, arrowAnim);
                }

                var animationService = DependencyService.Get<IAnimationsChecker>();
                // When no checker service is registered, animations are treated as enabled.
                var isAnimationsEnabled = animationService?.AreAnimationsEnabled ?? true;

                if (isAnimationsEnabled)
                {
                    animation.Commit(this, "subMenuExpandAnimation", 16, 250);
                }
                else
                {
                    // Calling the callback with 1 jumps the height, opacity and arrow straight to
                    // their final values without any animation.
                    animation.GetCallback().Invoke(1);
                }
            }
        }
    }
}
