/*
 * A DatePicker that can show no date. NullableDate mirrors Date, and while NullableDate is null
 * the Format is replaced by the PlaceHolder text, so the control displays that text instead of a
 * date. The real format comes from the culture in the constructor, is remembered in
 * _originalFormat when the binding context arrives, and is restored by UpdateDate once a date
 * exists. OnPropertyChanged keeps Date and NullableDate in step in both directions.
 */
using System;
using Xamarin.Forms;
using ZalleVia.Globalization;
using ZalleVia.Helper;

namespace ZalleVia.CustomControls
{
    public class TransparentDatePicker : DatePicker
    {
        #region Bindable Properties
        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(TransparentDatePicker), AppResources.TransparentDatePicker_TarihSeciniz);

        /// <summary>
        /// The default value is null. TwoWay binding lets picked dates flow back to the bound
        /// source.
        /// </summary>
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(TransparentDatePicker), defaultBindingMode: BindingMode.TwoWay, defaultValueCreator: default);
        #endregion

        /// <summary>
        /// Stays null until OnBindingContextChanged runs while Format differs from PlaceHolder.
        /// Until then, UpdateDate has no format to restore.
        /// </summary>
        public string _originalFormat;
        /// <summary>
        /// OkButtonText and CancelButtonText are plain properties that this class sets but never
        /// reads. On iOS the cancel text uses the Done resource.
        /// </summary>
        public string OkButtonText { set; get; }
        public string CancelButtonText { set; get; }

        public TransparentDatePicker()
        {
            Format = LanguageProvider.GetCurrentCultureCode() == "en-US" ? "MM/dd/yyyy" : "dd/MM/yyyy";
            TextColor = Color.FromHex("#232323");
            FontSize = 13;
            OkButtonText = AppResources.ImageGallery_Tamam;
            CancelButtonText = Device.RuntimePlatform == "iOS" ? AppResources.Done : AppResources.NfcManager_Iptal;
        }

        public string PlaceHolder
        {
            get { return (string)GetValue(PlaceHolderProperty); }
            set { SetValue(PlaceHolderProperty, value); }
        }

        /// <summary>
        /// Bindings set the value through SetValue and skip this setter, so OnPropertyChanged also
        /// handles NullableDate changes.
        /// </summary>
        public DateTime? NullableDate
        {
            get { return (DateTime?)GetValue(NullableDateProperty); }
            set
            {
                SetValue(NullableDateProperty, value);
                UpdateDate();
            }
        }

        public void UpdateDate()
        {
            if (NullableDate != null)
            {
                if (!(_originalFormat is null))
                {
                    Format = _originalFormat;
                }
            }
            else
            {
                Format = PlaceHolder;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                if (Format != PlaceHolder)
                {
                    _originalFormat = Format;
                }
                UpdateDate();
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // If Date already equals today, picking today raises no Date change. Losing focus
            // while Date is today therefore assigns the value here. Both dates are compared as
            // short date strings.
            if (propertyName == DateProperty.PropertyName || (propertyName == IsFocusedProperty.PropertyName && !IsFocused && Date.ToString("d") == DateTime.Now.ToString("d")))
            {
                AssignValue();
            }

            if (propertyName == NullableDateProperty.PropertyName)
            {
                if (NullableDate != null)
                {
                    Date = NullableDate.Value;

                    // Setting Date to a value it already has raises no Date change, and so no
                    // AssignValue runs. For today's date, the format is restored directly here
                    // instead.
                    if (Date.ToString(_originalFormat) == DateTime.Now.ToString(_originalFormat))
                    {
                        UpdateDate();
                    }
                }
                else
                {
                    UpdateDate();
                }
            }
        }

        public void AssignValue()
        {
            // The resulting NullableDate change sets Date to the same value. That raises no
            // further Date change, so the round trip stops.
            NullableDate = Date;
            UpdateDate();
        }
    }
}
