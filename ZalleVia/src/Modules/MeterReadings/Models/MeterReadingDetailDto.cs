/*
 * Holds one meter reading as exchanged with the service, plus validatable copies of the fields a
 * form edits. FillInternalValues copies the posted values into the Internal* wrappers after a
 * load, and FillPostValues copies the edited wrappers back before IsValid runs each wrapper's
 * rules. The wrappers carry JsonIgnore, so only the plain properties are serialized. Setting
 * ReadingDate also pushes its date and time into the two date and time wrappers.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ZalleVia.Modules.MeterReadings.Models
{
  public class MeterReadingDetailDto : BindableBase, IMultiPartFormDataContent
  {
    #region Fields

    public string _meterName;
    public string _meterExternalId;
    public string _apartmentExternalId;
    public string _apartmentName;
    /// <summary>
    /// Unlike the string fields this one is private, and the shown code sets it only through
    /// ReadingDate, whose setter keeps the wrappers in step.
    /// </summary>
    DateTime? _readingDate;
    #endregion

    #region Properties

    public string ExternalId { get; set; }

    public decimal Value { get; set; }

    public bool IsLocked { get; set; }

    public string MeterName
    {
      get { return _meterName; }
      set { _meterName = value; OnPropertyChanged(nameof(MeterName)); }
    }

    public string MeterExternalId
    {
      get { return _meterExternalId; }
      set { _meterExternalId = value; OnPropertyChanged(nameof(MeterExternalId)); }
    }

    public string ApartmentExternalId
    {
      get { return _apartmentExternalId; }
      set { _apartmentExternalId = value; OnPropertyChanged(nameof(ApartmentExternalId)); }
    }

    public string ApartmentName
    {
      get { return _apartmentName; }
      set { _apartmentName = value; OnPropertyChanged(nameof(ApartmentName)); }
    }

    public DateTime? ReadingDate
    {
      get { return _readingDate; }
      set
      {
        _readingDate = value;

        // A null date leaves the wrappers holding their previous date and time.
        if (_readingDate.HasValue)
        {
          InternalReadingDate.Value = _readingDate.Value;
          InternalReadingTime.Value = _readingDate.Value.TimeOfDay;
        }

        OnPropertyChanged(nameof(ReadingDate));
      }
    }

    public IList<ImageUrlItem> ImageUrls { get; set; }

    public IList<ImageItem> Images { get; set; }

    #endregion

    #region Internals

    /// <summary>
    /// Date and time are kept in two wrappers, each with its own rule and message, and
    /// FillPostValues joins them back into ReadingDate.
    /// </summary>
    [JsonIgnore]
    public ValidatableProperty<DateTime> InternalReadingDate { get; set; }

    [JsonIgnore]
    public ValidatableProperty<TimeSpan> InternalReadingTime { get; set; }

    [JsonIgnore]
    public ValidatableProperty<string> InternalApartmentExternalId { get; set; }

    [JsonIgnore]
    public ValidatableProperty<string> InternalMeterExternalId { get; set; }

    [JsonIgnore]
    public ValidatableProperty<decimal> InternalValue { get; set; }

    #endregion

    #region Ctor

    public MeterReadingDetailDto()
    {
      InternalReadingDate = new ValidatableProperty<DateTime>();
      InternalReadingTime = new ValidatableProperty<TimeSpan>();
      InternalApartmentExternalId = new ValidatableProperty<string>();
      InternalMeterExternalId = new ValidatableProperty<string>();
      InternalValue = new ValidatableProperty<decimal>();

      Images = new List<ImageItem>();
      ImageUrls = new List<ImageUrlItem>();

      AddValidations();
    }

    #endregion

    #region Validations

    private void AddValidations()
    {
      InternalReadingDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime> { ValidationMessage = Globalization.AppResources.TransparentDatePicker_TarihSeciniz });

      InternalReadingTime.Validations.Add(new IsNotNullOrEmptyRule<TimeSpan> { ValidationMessage = Globalization.AppResources.TransparentTimePicker_SaatSeciniz });

      InternalApartmentExternalId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = Globalization.AppResources.MeterReadingDetailDto_DaireSeciniz });

      InternalMeterExternalId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = Globalization.AppResources.MeterReadingDetailDto_SayacSeciniz });

      // Value is checked against zero rather than for presence, since a decimal always holds a
      // number.
      InternalValue.Validations.Add(new IsNotZeroRule<decimal> { ValidationMessage = Globalization.AppResources.NewPoolValuePage_DegerGiriniz });
    }

    /// <summary>
    /// Each wrapper's Validate is called before the results are combined, so every field gets its
    /// message even when an earlier field already fails; validating inside the &amp;&amp; chain
    /// would stop at the first failure.
    /// </summary>
    public bool IsValid()
    {
      InternalReadingDate.Validate();
      InternalReadingTime.Validate();
      InternalApartmentExternalId.Validate();
      InternalMeterExternalId.Validate();
      InternalValue.Validate();

      return InternalReadingDate.IsValid && InternalReadingTime.IsValid && InternalApartmentExternalId.IsValid && InternalMeterExternalId.IsValid && InternalValue.IsValid;
    }

    #endregion

    #region Functions

    public void FillInternalValues()
    {
      // The date part alone goes to the date wrapper and the time of day to the time wrapper, so a
      // reading taken at 14:30 gives that day at midnight and 14:30.
      if (ReadingDate.HasValue)
      {
        InternalReadingDate.Value = ReadingDate.Value.Date;
        InternalReadingTime.Value = ReadingDate.Value.TimeOfDay;
      }

      InternalApartmentExternalId.Value = ApartmentExternalId;
      InternalMeterExternalId.Value = MeterExternalId;
      InternalValue.Value = Value;
    }

    public void FillPostValues()
    {
      // Midnight of the picked day plus the picked time rebuilds the timestamp: the day at 00:00
      // plus 09:15 gives that day at 09:15. Assigning through the ReadingDate setter writes the
      // result back into both wrappers.
      ReadingDate = InternalReadingDate.Value.Date + InternalReadingTime.Value;

      ApartmentExternalId = InternalApartmentExternalId.Value;
      MeterExternalId = InternalMeterExternalId.Value;

      Value = InternalValue.Value;
    }

    #endregion
  }
}
