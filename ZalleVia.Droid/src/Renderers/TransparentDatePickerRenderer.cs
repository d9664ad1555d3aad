/*
 * Renders a TransparentDatePicker as a borderless, unpadded text field in a bundled font,
 * localized to the app's current language. It also replaces the date dialog with one whose buttons
 * use the element's texts. OnElementChanged stores the element and a Java locale, which
 * CreateDatePickerDialog later hands to SetHeaderMonthDay. That method finds the dialog's header
 * view and, together with HeaderTextChanged and SetHeaderText, keeps it showing the picked date as
 * weekday, month and day in that locale. Choosing a date writes it back to the element and clears
 * its focus.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Format;
using Android.Views;
using Android.Widget;
using ZalleVia.CustomControls;
using ZalleVia.Droid.Renderers;
using ZalleVia.Helper;
using System;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AppDatePickerDialog = Android.App.DatePickerDialog;

[assembly: ExportRenderer(typeof(TransparentDatePicker), typeof(TransparentDatePickerRenderer))]
namespace ZalleVia.Droid.Renderers
{
	public class TransparentDatePickerRenderer : DatePickerRenderer
	{
		protected TransparentDatePicker _element;

		Java.Util.Locale currentLocale;
		AppDatePickerDialog dialog;
		TextView headerTextView;
		bool headerChangeFlag = true;
		Android.Icu.Text.SimpleDateFormat monthDayFormatLocale;


		public TransparentDatePickerRenderer(Context context) : base(context)
		{

		}

		public TransparentDatePickerRenderer(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(Xamarin.Essentials.Platform.AppContext)
		{

		}

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.DatePicker> e)
		{
			base.OnElementChanged(e);
			if (e.OldElement != null)
			{
				_element = null;
			}

			if (e.NewElement is TransparentDatePicker element)
			{
				_element = element;
				// The locale is built from the two-letter language code only, e.g. "de" with no
				// country, so formats follow the language's defaults.
				currentLocale = new Java.Util.Locale(LanguageProvider.GetCurrentCultureInfo().TwoLetterISOLanguageName);
			}

			if (Control != null)
			{
				try
				{
					Control.FocusableInTouchMode = false;
					Control.Background = null;

					var layoutParameters = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
					layoutParameters.SetMargins(0, 0, 0, 0);

					LayoutParameters = layoutParameters;
					Control.LayoutParameters = layoutParameters;

					Control.SetPadding(0, 0, 0, 0);

					Control.SetTypeface(Typeface.CreateFromAsset(Context.Assets, "Poppins-Regular.ttf"), TypefaceStyle.Normal);

					Control.TextLocale = currentLocale;

					var conf = new Android.Content.Res.Configuration();
					conf.Locale = currentLocale;
					
					// This sets the default for all Java-side date and number formatting in the
					// process, not just for this control.
					Java.Util.Locale.SetDefault(Java.Util.Locale.Category.Format, currentLocale);

					Resources.Configuration.SetLocale(currentLocale);
					Resources.Configuration.Locale = currentLocale;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
			}

			try
			{
				if (Control == null)
					return;

				var element2 = e.NewElement as TransparentDatePicker;
				// The placeholder is shown only when the element has one and no date has been
				// chosen yet, i.e. NullableDate is null.
				if (element2 != null && !string.IsNullOrWhiteSpace(element2.PlaceHolder) && element2.NullableDate == null)
				{
					Control.Text = element2.PlaceHolder;
				}

				// The handler is subscribed after the placeholder is written, so that write is not
				// caught. Any later text equal to the placeholder is replaced with today's date in
				// dd.MM.yyyy form.
				Control.TextChanged += (object sender, Android.Text.TextChangedEventArgs arg) =>
				{
					var text = arg?.Text?.ToString();
					if (text == element2?.PlaceHolder) Control.Text = DateTime.Now.ToString("dd.MM.yyyy");
				};
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// This runs before the base handling. When the element becomes disabled, the native
			// text is recolored with the element's own TextColor.
			if (base.Element != null && e.PropertyName.Equals("IsEnabled"))
			{
				if (!Element.IsEnabled)
				{
					Control?.SetTextColor(Element.TextColor.ToAndroid());
				}
			}
			base.OnElementPropertyChanged(sender, e);
		}

		protected override AppDatePickerDialog CreateDatePickerDialog(int year, int month, int day)
		{
			// The date-set callback writes the chosen date to the element and sets IsFocused to
			// false through the renderer path.
			dialog = new AppDatePickerDialog(Context, (o, e) =>
			{
				_element.Date = e.Date;
				((IElementController)_element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
			}, year, month, day);

			// Both buttons use the element's texts and this renderer's handlers. OnOk reads the
			// date straight from the dialog's picker.
			dialog.SetButton((int)DialogButtonType.Positive, _element?.OkButtonText, OnOk);
			dialog.SetButton((int)DialogButtonType.Negative, _element?.CancelButtonText, OnCancel);

			// This must come after dialog is assigned, because SetHeaderMonthDay reads
			// dialog.DatePicker.
			SetHeaderMonthDay(currentLocale);
			return dialog;
		}

		void SetHeaderMonthDay(Java.Util.Locale locale)
		{
			try
			{
				// Although this is ugly, i couldnt find the actual .GetHeaderView in ref to DateTimePickerDialog
				if (headerTextView != null) headerTextView.TextChanged -= HeaderTextChanged;
				// Looks up a framework view id by name. If the lookup fails, headerTextView ends
				// up null, the SetTextColor call below throws into the catch, and the header keeps
				// its default text.
				int headerTextId = Resources.GetIdentifier("date_picker_header_date", "id", "android");
				headerTextView = dialog.DatePicker.FindViewById<TextView>(headerTextId);
				// Asks for the locale's best layout of these fields, so field order and separators
				// follow the locale instead of a fixed pattern.
				string headerMonthDayPatern = DateFormat.GetBestDateTimePattern(locale, "EMMMd"); // Start friday, month as string, day of month
				monthDayFormatLocale = new Android.Icu.Text.SimpleDateFormat(headerMonthDayPatern, locale);
				headerTextView.SetTextColor(Android.Graphics.Color.White);
				// Paired with the removal at the top, so only the current dialog's header view is
				// listened to.
				headerTextView.TextChanged += HeaderTextChanged;
				SetHeaderText();
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
			}
		}

		private void HeaderTextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			// Every write in SetHeaderText raises this event again, so toggling lets one event
			// through and drops the next. Starting from true, SetHeaderText's first write flips
			// the flag to false and stops. A new picker date flips it to true and triggers a
			// rewrite, whose own event flips it back to false, so there is no endless recursion.
			headerChangeFlag = !headerChangeFlag;
			if (!headerChangeFlag) return;
			SetHeaderText();
		}

		private void SetHeaderText()
		{
			if (dialog == null || headerTextView == null || monthDayFormatLocale == null)
				return;
			// Java.Util.Date takes milliseconds since the Unix epoch in UTC. The picked date is
			// therefore converted to UTC and offset from the epoch, so one day after the epoch
			// gives 86,400,000.
			string headerText = monthDayFormatLocale.Format(new Java.Util.Date((long)dialog.DatePicker.DateTime.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds));
			headerTextView.Text = headerText;
		}

		private void OnOk(object sender, DialogClickEventArgs e)
		{
			// Takes the date from the dialog's own picker, then unfocuses so the element leaves
			// its focused state.
			_element.Date = (sender as AppDatePickerDialog).DatePicker.DateTime;
			_element.Unfocus();
		}

		private void OnCancel(object sender, DialogClickEventArgs e)
		{
			// Only unfocuses; the element's Date stays unchanged.
			_element.Unfocus();
		}
	}
}
