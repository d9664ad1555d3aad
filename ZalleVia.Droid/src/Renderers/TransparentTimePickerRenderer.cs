/*
 * Renders TransparentTimePicker on Android as a borderless text field with no margins or padding
 * and a bundled Poppins font. Its locale comes from the app's current language, and that locale is
 * also made the process-wide Java default. When the element has a placeholder and no NullableTime,
 * the placeholder is shown, and a text listener puts the formatted time back once a time exists.
 * Tapping opens a TimePickerDialogIntervals in 24-hour mode with the element's OK and Cancel
 * texts. A chosen time is written to Element.Time and shown as HH:mm, and the element then loses
 * focus.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Java.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Boolean = System.Boolean;

[assembly: ExportRenderer(typeof(ZalleVia.CustomControls.TransparentTimePicker), typeof(ZalleVia.Droid.Renderers.TransparentTimePickerRenderer))]
namespace ZalleVia.Droid.Renderers
{
	public class TransparentTimePickerRenderer : TimePickerRenderer
    {
        /// <summary>
        /// Holds the attached element when it is a TransparentTimePicker, else null. The dialog
        /// buttons read their texts from it, and OnOk and OnCancel call Unfocus on it.
        /// </summary>
        protected CustomControls.TransparentTimePicker _element;
        public TransparentTimePickerRenderer(Android.Content.Context context) : base(context)
        {
        }

        /// <summary>
        /// Ignores the given handle and builds the renderer on the application context from
        /// Xamarin.Essentials.
        /// </summary>
        public TransparentTimePickerRenderer(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(Xamarin.Essentials.Platform.AppContext)
        {
        }

        Java.Util.Locale currentLocale;

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                _element = null;
            }

            if (e.NewElement is CustomControls.TransparentTimePicker element)
            {
                _element = element;
                // Built from the two-letter language name, for example en, so the locale has no
                // country part.
                currentLocale = new Java.Util.Locale(Helper.LanguageProvider.GetCurrentCultureInfo().TwoLetterISOLanguageName);
            }

            if (Control != null)
            {
                try
                {
                    Control.FocusableInTouchMode = false;
                    Control.Background = null;
                    var layout = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
                    layout.SetMargins(0, 0, 0, 0);
                    LayoutParameters = layout;
                    Control.LayoutParameters = layout;
                    Control.SetPadding(0, 0, 0, 0);
                    Control.SetTypeface(Typeface.CreateFromAsset(Context.Assets, "Poppins-Regular.ttf"), TypefaceStyle.Normal);

                    Control.TextLocale = currentLocale;
                    Android.Content.Res.Configuration configuration = new Android.Content.Res.Configuration();
                    configuration.Locale = currentLocale;

                    // These calls change the default locale for all later Java formatting and
                    // display in the process, not just for this control.
                    Java.Util.Locale.SetDefault(Java.Util.Locale.Category.Format, currentLocale);
                    Java.Util.Locale.SetDefault(Java.Util.Locale.Category.Display, currentLocale);

                    this.Resources.Configuration.SetLocale(currentLocale);
                    this.Resources.Configuration.Locale = currentLocale;

                    var ele = e.NewElement as CustomControls.TransparentTimePicker;
                    if (ele != null && !string.IsNullOrWhiteSpace(ele.PlaceHolder) && !ele.NullableTime.HasValue)
                    {
                        Control.Text = ele.PlaceHolder;
                    }

                    Control.TextChanged += (sender, arg) =>
                    {
                        var text = arg?.Text?.ToString();
                        // If the text turns into the placeholder while NullableTime has a value,
                        // the placeholder is overwritten with the formatted time.
                        if (ele != null && text == ele.PlaceHolder && ele.NullableTime.HasValue)
                            Control.Text = GetTimeString();
                    };
                }
                catch (Exception exx)
                {
                    Console.WriteLine(exx);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A Height change clears the field's input type and rewrites the text from
            // Element.Time, which replaces any placeholder shown.
            if (e.PropertyName == "Height")
            {
                if (Control != null && Element != null)
                {
                    Control.InputType = Android.Text.InputTypes.Null;
                    Control.Text = GetTimeString();
                }
            }

            try
            {
                if (Element != null && e.PropertyName == "IsEnabled")
                {
                    if (!Element.IsEnabled)
                    {
                        // When the element is disabled, its TextColor is set on the native control
                        // before the base handler runs.
                        Control?.SetTextColor(Element.TextColor.ToAndroid());
                    }
                }
            }
            catch (Exception exx)
            {
                Console.WriteLine(exx);
            }

            base.OnElementPropertyChanged(sender, e);
        }

		protected override TimePickerDialog CreateTimePickerDialog(int hours, int minutes)
		{
            // Always uses the 24-hour view, and UpdateDuration is the time-set handler that stores
            // the result.
            var dialog = new TimePickerDialogIntervals(Context, UpdateDuration, hours, minutes, true);

			// With no TransparentTimePicker attached, _element is null and both button texts are
			// null.
			dialog.SetButton((int)DialogButtonType.Positive, _element?.OkButtonText, OnOk);
			dialog.SetButton((int)DialogButtonType.Negative, _element?.CancelButtonText, OnCancel);
            return dialog;
		}

		void UpdateDuration(object sender, TimePickerDialog.TimeSetEventArgs e)
		{
            Element.Time = new TimeSpan(e.HourOfDay, e.Minute, 0);

            Control.Text = GetTimeString();

            Element.Unfocus();
        }

        private string GetTimeString()
        {
            // Zero-pads both parts, so 9 hours 5 minutes becomes 09:05.
            return ($"{Element.Time.Hours:00}:{Element.Time.Minutes:00}");
        }

		void OnOk(object sender, DialogClickEventArgs e)
		{
            _element.Unfocus();
        }

		void OnCancel(object sender, DialogClickEventArgs e)
		{
            _element.Unfocus();
        }
	}
}
