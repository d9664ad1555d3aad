/*
 * Adds to TimePicker a nullable time, a placeholder text and dialog button labels taken from
 * AppResources. OnPropertyChanged keeps Time and NullableTime in step in both directions, except
 * that clearing NullableTime leaves Time unchanged.
 */
using System;
using Xamarin.Forms;
using ZalleVia.Globalization;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// TimePicker with an empty state. NullableTime is the value to bind; it follows Time once a
    /// time is picked, and Time follows it when it is set.
    /// </summary>
    public class TransparentTimePicker : TimePicker
    {
        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(TransparentTimePicker), AppResources.TransparentTimePicker_SaatSeciniz);

        /// <summary>
        /// NullableTime binds two-way by default, so a picked time flows back to the bound value.
        /// </summary>
        public static readonly BindableProperty NullableTimeProperty = BindableProperty.Create(nameof(NullableTime), typeof(TimeSpan?), typeof(TransparentTimePicker), null, BindingMode.TwoWay);

        public string OkButtonText { set; get; }
        public string CancelButtonText { set; get; }

        public TransparentTimePicker()
        {
            // Shows a 24-hour time with two-digit hours, for example 09:05.
            Format = "HH:mm";
            TextColor = Color.FromHex("#232323");
            FontSize = 13;
            OkButtonText = AppResources.ImageGallery_Tamam;
            // On iOS the cancel button is labeled with the Done text instead.
            CancelButtonText = Device.RuntimePlatform == "iOS" ? AppResources.Done : AppResources.NfcManager_Iptal;
        }

        public string PlaceHolder
        {
            get { return (string)GetValue(PlaceHolderProperty); }
            set { SetValue(PlaceHolderProperty, value); }
        }

        public TimeSpan? NullableTime
        {
            get { return (TimeSpan?)GetValue(NullableTimeProperty); }
            set { SetValue(NullableTimeProperty, value); }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The inequality checks stop the two copies from feeding each other. For example,
            // picking 09:30 changes Time, which copies 09:30 into NullableTime. That change
            // re-enters this method, finds NullableTime equal to Time and stops. Setting
            // NullableTime to null skips the second branch, so Time keeps its old value.
            if (propertyName == TimeProperty.PropertyName && NullableTime != Time)
                NullableTime = Time;
            else if (propertyName == NullableTimeProperty.PropertyName && NullableTime.HasValue && NullableTime.Value != Time)
                Time = NullableTime.Value;
        }
    }
}
