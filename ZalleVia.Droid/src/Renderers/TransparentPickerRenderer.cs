/*
 * Renders a TransparentPicker as a borderless field in a bundled font and shows its items in a
 * plain AppCompat list dialog. A tap or a focus request opens the dialog through
 * IPickerRenderer.OnClick, and choosing an item sets the element's SelectedIndex. The element's
 * IsFocused follows the dialog: it is set true when the dialog is built and false when it is
 * dismissed or hidden on focus loss. The _dialog field is the shared state; it is non-null while a
 * dialog is up, which keeps OnClick from opening a second one.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using ZalleVia.CustomControls;
using ZalleVia.Droid.Renderers;
using AndroidX.AppCompat.App;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

[assembly: ExportRenderer(typeof(TransparentPicker), typeof(TransparentPickerRenderer))]
namespace ZalleVia.Droid.Renderers
{
    public class TransparentPickerRenderer : Xamarin.Forms.Platform.Android.AppCompat.PickerRenderer, IPickerRenderer
    {
        Typeface fontFace;
        private AlertDialog _dialog;

        public TransparentPickerRenderer(Context context) : base(context)
        {
            AutoPackage = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            // Styling runs only on first attachment to a non-null element.
            if (e.NewElement == null || e.OldElement != null) return;

            if (Control != null)
            {
                Control.FocusableInTouchMode = false;
                if (Context != null)
                    fontFace = Typeface.CreateFromAsset(Context.Assets, "Poppins-Regular.ttf");

                Control.Background = null;

                var layoutParameters = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
                layoutParameters.SetMargins(0, 0, 0, 0);

                LayoutParameters = layoutParameters;
                Control.LayoutParameters = layoutParameters;

                Control.SetTypeface(fontFace, TypefaceStyle.Normal);

                SetPadding(0, 0, 0, 0);
            }
        }

        void IPickerRenderer.OnClick()
        {
            if (_dialog == null && Element is TransparentPicker model)
            {
                using (var builder = new AlertDialog.Builder(Context))
                {
                    // Without an explicitly set TitleColor the title is plain text. Otherwise a
                    // span from 0 to the title's length colours the whole title.
                    if (!Element.IsSet(Picker.TitleColorProperty))
                    {
                        builder.SetTitle(model.Title ?? "");
                    }
                    else
                    {
                        var title = new SpannableString(model.Title ?? "");
                        title.SetSpan(new ForegroundColorSpan(model.TitleColor.ToAndroid()), 0, title.Length(), SpanTypes.ExclusiveExclusive);
                        builder.SetTitle(title);
                    }

                    var items = model.Items.ToArray();

                    // The tapped row's index goes straight to SelectedIndex, e.g. tapping the
                    // second of three items sets 1, and the list dialog then closes itself.
                    builder.SetItems(items, (s, e) => ((IElementController)model).SetValueFromRenderer(Xamarin.Forms.Picker.SelectedIndexProperty, e.Which));

                    // The empty handler still closes the dialog, which raises the DismissEvent
                    // handler below.
                    builder.SetNegativeButton(model.CancelButtonText, (o, args) => { });

                    ((IElementController)Element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    _dialog = builder.Create();
                }

                _dialog.SetCanceledOnTouchOutside(true);
                // Any dismissal, whether by item, Cancel or an outside touch, clears IsFocused and
                // drops the dialog so the next click builds a fresh one.
                _dialog.DismissEvent += (sender, args) => {
                    ((IElementController)Element)?.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    _dialog?.Dispose();
                    _dialog = null;
                };
                _dialog.Show();
            }
        }

        protected override void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            base.OnFocusChangeRequested(sender, e);
            if (e.Focus)
            {
                // A clickable view goes through its click listener; otherwise the dialog is opened
                // directly.
                if (Clickable)
                    CallOnClick();
                else
                    ((IPickerRenderer)this).OnClick();
            }
            else if (_dialog != null)
            {
                // Hide does not dismiss, so the DismissEvent handler does not run. Focus is
                // therefore cleared and the reference dropped here instead.
                _dialog.Hide();
                ((IElementController)Element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                Control.ClearFocus();
                _dialog = null;
            }
        }
    }
}
