/*
 * Shows an Android time-picker dialog whose picker blocks focus on its child views and, on Android
 * O or later, hides one nested child view found by its position. Each minute change is stored in
 * Time. A minute that is not a multiple of TimePickerInterval is rounded to the nearest multiple
 * and written back to the picker, with _ignoreEvent skipping the change call that this write
 * produces. The caller's time-set handler gets the chosen hour and minute through the base dialog.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

namespace ZalleVia.Droid.Renderers
{
	public class TimePickerDialogIntervals : TimePickerDialog
	{
        public const int TimePickerInterval = 1;
        /// <summary>
        /// True only while OnTimeChanged writes a rounded minute back to the picker, so the nested
        /// change call stores Time but skips rounding.
        /// </summary>
        bool _ignoreEvent;

        public TimeSpan Time { get; set; }

        public TimePickerDialogIntervals(Context context, EventHandler<TimePickerDialog.TimeSetEventArgs> callBack,
            int hourOfDay, int minute, bool is24HourView) : base(context, (sender, e) =>
            {
                // Repackages the hour and minute into a new TimeSetEventArgs before passing them
                // to the caller's handler.
                callBack(sender, new TimeSetEventArgs(e.HourOfDay, e.Minute));
            }, hourOfDay, minute, is24HourView)
        {

        }

        public override void SetView(View view)
        {
            if (view is TimePicker picker)
            {
                picker.DescendantFocusability = DescendantFocusability.BlockDescendants;

                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    try
                    {
                        // Walks the picker's layout by fixed child indices: its first child, then
                        // that child's fifth child, then the first child of that. If any level is
                        // missing or has another type, nothing is hidden.
                        View pickerGroup = picker.GetChildAt(0);
                        if(pickerGroup is LinearLayout gr)
                        {
                            var layoutOfInputMode = gr.GetChildAt(4);
                            if (layoutOfInputMode is LinearLayout gr1)
                            {
                                var inputModeView = gr1.GetChildAt(0);
                                if (inputModeView != null)
                                    inputModeView.Visibility = ViewStates.Gone;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }

                base.SetView(picker);
            }
            else
            {
                base.SetView(view);
            }
        }

        public override void OnTimeChanged(TimePicker view, int hourOfDay, int minute)
        {
            base.OnTimeChanged(view, hourOfDay, minute);

            Time = new TimeSpan(hourOfDay, minute, 0);

            if (_ignoreEvent)
                return;

            if (minute % TimePickerInterval != 0)
            {
                var minuteRounded = Math.Round(((minute + TimePickerInterval / 2) / (float)TimePickerInterval));
                minute = (((int)minuteRounded) * TimePickerInterval);

                // A rounded minute of 60 wraps to 0, and the hour is not advanced.
                if (minute == 60)
                {
                    minute = 0;
                }

                _ignoreEvent = true;
                view.Minute = minute;
                _ignoreEvent = false;
            }
        }
    }
}
