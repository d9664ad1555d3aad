/*
 * Android renderer for EditorView that shows the suggestion area while the editor's StackLayout
 * has focus and hides it on blur. This applies only when the editor has suggestions and its
 * content is a StackLayout. On focus it also slides the editor's parent view up by the editor's
 * height over 250 ms, and on blur it slides the view back. Both handlers re-check the element's
 * shape at call time, so an element that no longer matches is left alone.
 */
using System;
using System.Linq;
using ZalleVia.CustomControls;
using Android.Content;
using Android.Graphics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(EditorView), typeof(ZalleVia.Droid.Renderers.CustomEditorViewRenderer))]
namespace ZalleVia.Droid.Renderers
{
    public class CustomEditorViewRenderer : ViewRenderer
    {
        public CustomEditorViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                // Editors without suggestions, or whose content is not a StackLayout, get no focus
                // handling at all.
                if (e.NewElement is EditorView editorView && editorView.IsSuggestionAvailable
                    && editorView.Content is StackLayout layout)
                {
                    layout.Focused += OnFocusedElement;
                    layout.Unfocused += UnfocusedElement;
                }
            }
        }

        private void OnFocusedElement(object sender, FocusEventArgs e)
        {
            var r = new Android.Graphics.Rect();
            var activity = (Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity;
            var rootView = activity.Window.DecorView;
            rootView.GetWindowVisibleDisplayFrame(r);

            if (Element != null)
            {
                // The suggestion area is taken to be the layout's last child, and the view that
                // moves is the editor's direct parent.
                if (Element is EditorView editorView && editorView.Content is StackLayout layout
                    && layout.Children.Last() is View suggestionLayout
                    && Element.Parent is View view)
                {
                    var keypadHeight = r.Bottom - view.Height;
                    suggestionLayout.IsVisible = true;
                    var height = Convert.ToInt16(suggestionLayout.Height) == -1 ? 40 : suggestionLayout.Height;
                    // The parent is shifted up by the editor's own height relative to its layout
                    // position; for example, a 60-unit editor moves it to y = -60.
                    view.TranslateTo(0, -Element.Height, 250);
                }
            }
        }

        private void UnfocusedElement(object sender, FocusEventArgs e)
        {
            if (Element != null)
            {
                if (Element is EditorView editorView && editorView.Content is StackLayout layout
                    && layout.Children.Last() is View suggestionLayout
                    && Element.Parent is View view)
                {
                    suggestionLayout.IsVisible = false;
                    // TranslateTo(0, 0) returns the parent to its layout position, undoing the
                    // shift applied on focus.
                    view.TranslateTo(0, 0, 250);
                }
            }
        }
    }
}
