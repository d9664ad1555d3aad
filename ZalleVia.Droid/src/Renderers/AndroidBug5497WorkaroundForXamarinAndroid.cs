using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;

namespace ZalleVia.Droid.Renderers
{
    /// <summary>
    /// Android issue 5497: under a full-screen window the content is not resized for the keyboard.
    /// While the listener is on, the activity's content is cut to the part of the window that the
    /// keyboard leaves visible.
    /// </summary>
    public class AndroidBug5497WorkaroundForXamarinAndroid
    {
        public static AndroidBug5497WorkaroundForXamarinAndroid Instance { get; } = new AndroidBug5497WorkaroundForXamarinAndroid();

        View childOfContent;
        int usableHeightPrevious;

        public void AddListener()
        {
            RemoveListener();
            var content = Platform.CurrentActivity?.FindViewById<FrameLayout>(Android.Resource.Id.Content);
            childOfContent = content?.GetChildAt(0);
            if (childOfContent != null)
                childOfContent.ViewTreeObserver.GlobalLayout += OnGlobalLayout;
        }

        public void RemoveListener()
        {
            if (childOfContent == null)
                return;

            childOfContent.ViewTreeObserver.GlobalLayout -= OnGlobalLayout;
            childOfContent.LayoutParameters.Height = ViewGroup.LayoutParams.MatchParent;
            childOfContent.RequestLayout();
            childOfContent = null;
            usableHeightPrevious = 0;
        }

        void OnGlobalLayout(object sender, EventArgs e)
        {
            var visible = new Rect();
            childOfContent.GetWindowVisibleDisplayFrame(visible);
            int usableHeight = visible.Bottom - visible.Top;
            if (usableHeight == usableHeightPrevious)
                return;

            // More than a quarter of the window hidden is taken to be the keyboard.
            int windowHeight = childOfContent.RootView.Height;
            childOfContent.LayoutParameters.Height = windowHeight - usableHeight > windowHeight / 4 ? usableHeight : windowHeight;
            childOfContent.RequestLayout();
            usableHeightPrevious = usableHeight;
        }
    }
}
