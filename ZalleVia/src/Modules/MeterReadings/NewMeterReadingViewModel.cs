/*
 * Drives the page that creates a new meter reading or edits an existing one. The constructor
 * taking an id marks the page as an update, and Init then loads that reading and its apartment's
 * meters; otherwise Init starts a fresh reading with a new id and the current time. Choosing an
 * apartment raises an ApartmentSelected event whose handler reloads the meter list and picks the
 * first meter. SaveCommand copies the edited wrappers onto the reading, validates, then creates or
 * updates through the service, while ShowDeleteCommand asks for confirmation before
 * DeleteMeterReading runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace ZalleVia.Modules.MeterReadings
{
  public class NewMeterReadingViewModel : Core.ViewModel.BaseViewModel
  {
    #region Fields

    bool _isUpdate;
    string _title;
    Models.MeterReadingDetailDto _meterReading;
    List<Entities.KeyValueDto> _meters;
    Entities.KeyValueDto _selectedMeter;
    bool _isSelectedApartment;
    Color _fillColor;

    readonly IMeterReadingService Service;

    #endregion

    #region Ctor

    public NewMeterReadingViewModel(Xamarin.Forms.Page currentPage, IMeterReadingService service) : base(currentPage)
    {
      Service = service;

      Init();
    }

    /// <summary>
    /// IsUpdate and the id are set before Init because Init chooses between loading and creating
    /// from them.
    /// </summary>
    public NewMeterReadingViewModel(Xamarin.Forms.Page currentPage, IMeterReadingService service, string meterReadingExternalId) : base(currentPage)
    {
      Service = service;

      IsUpdate = true;
      IsSelectedApartment = true;

      MeterReading = new Models.MeterReadingDetailDto()
      {
        ExternalId = meterReadingExternalId
      };

      Init();
    }

    #endregion

    #region Properties

    public bool IsUpdate
    {
      get { return _isUpdate; }
      set { _isUpdate = value; OnPropertyChanged(nameof(IsUpdate)); }
    }

    public string Title
    {
      get { return _title; }
      set { _title = value; OnPropertyChanged(nameof(Title)); }
    }

    public Models.MeterReadingDetailDto MeterReading
    {
      get { return _meterReading; }
      set { _meterReading = value; OnPropertyChanged(nameof(MeterReading)); }
    }

    public List<Entities.KeyValueDto> Meters
    {
      get { return _meters; }
      set { _meters = value; OnPropertyChanged(nameof(Meters)); }
    }

    public Entities.KeyValueDto SelectedMeter
    {
      get { return _selectedMeter; }
      set
      {
        _selectedMeter = value;

        if (value != null)
        {
          MeterReading.InternalMeterExternalId.Value = value.ExternalId;
        }

        OnPropertyChanged(nameof(SelectedMeter));
      }
    }

    public bool IsSelectedApartment
    {
      get { return _isSelectedApartment; }
      set { _isSelectedApartment = value; OnPropertyChanged(nameof(IsSelectedApartment)); }
    }

    public Color FillColor
    {
      get { return _fillColor; }
      set { _fillColor = value; OnPropertyChanged(nameof(FillColor)); }
    }

    #endregion

    #region Commands

    public ICommand SaveCommand { get; set; }

    public ICommand DeleteCommand { get; set; }

    public ICommand ShowDeleteCommand { get; set; }

    public ICommand CancelCommand { get; set; }

    public ICommand SelectApartmentCommand { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Being async void, Init runs synchronously up to its first await and the constructor then
    /// returns. The create path awaits nothing, so MeterReading exists as soon as the constructor
    /// returns; on the update path it is replaced later by the loaded reading.
    /// </summary>
    async void Init()
    {
      InitCommands();

      // The handler fills both the posted apartment id and its validatable copy, then loads that
      // apartment's meters.
      Utility.Event.Subscribe<Persons.Models.SearchApartmentDto>("ApartmentSelected", async (apartment) =>
      {
        MeterReading.ApartmentExternalId = apartment.ExternalId;
        MeterReading.ApartmentName = apartment.ApartmentName;
        MeterReading.InternalApartmentExternalId.Value = apartment.ExternalId;

        IsSelectedApartment = true;

        await LoadData(false, false, GetMeters);

        SelectedMeter = Meters?.FirstOrDefault();
        // This is repeated here because the SelectedMeter setter ignores null: when the apartment
        // has no meters, this clears a meter id left over from a previous apartment.
        MeterReading.InternalMeterExternalId.Value = SelectedMeter?.ExternalId;
      });

      if (IsUpdate && !string.IsNullOrEmpty(MeterReading.ExternalId))
      {
        // The reading is loaded first because GetMeters looks up meters by the apartment id that
        // the loaded reading supplies.
        await LoadData(false, true, GetMeterReading);

        await LoadData(false, true, GetMeters);

        Title = Globalization.AppResources.NewMeterReadingViewModel_SayacDegeriDuzenleme;

        // Locked readings get a grey fill and the others white.
        FillColor = MeterReading.IsLocked ? Color.FromHex("#E0E0E1") : Color.White;

        // The meter is matched by id after both loads; if none matches, SelectedMeter becomes null
        // and the meter wrapper keeps the value FillInternalValues gave it.
        SelectedMeter = Meters?.FirstOrDefault(x => x.ExternalId == MeterReading?.MeterExternalId);
      }
      else
      {
        Title = Globalization.AppResources.NewMeterReadingViewModel_YeniSayacDegeri;

        MeterReading = new Models.MeterReadingDetailDto()
        {
          ExternalId = Guid.NewGuid().ToString(),
          ReadingDate = DateTime.Now
        };
      }
    }

    public override void InitCommands()
    {
      SelectApartmentCommand = new Core.Base.CustomCommand(async () =>
      {
        await Utility.NavigationManager.PushModalAsync(new SearchModals.SearchApartment());
      });

      SaveCommand = new Core.Base.CustomCommand(async () =>
      {
        // The edited wrapper values must be copied onto the posted properties before validation
        // and sending; an invalid reading returns here without calling the service.
        MeterReading.FillPostValues();

        if (MeterReading.IsValid() == false)
        {
          return;
        }

        if (IsUpdate)
        {
          await LoadData(true, true, UpdateMeterReading);
        }
        else
        {
          await LoadData(true, true, SaveMeterReading);
        }
      });

      DeleteCommand = new Core.Base.CustomCommand(async () =>
      {
        await LoadData(true, true, DeleteMeterReading);
      });

      CancelCommand = new Core.Base.CustomCommand(async () =>
      {
        await CurrentPage.Navigation.PopAllPopupCustom(true);
      });

      ShowDeleteCommand = new Core.Base.CustomCommand(async () =>
      {
        await ShowActionPopup(Globalization.AppResources.TaskPageViewModel_SilmekIstediginizeEminMisiniz, Globalization.AppResources.NewTourRouteViewModel_Sil, Globalization.AppResources.ImageGallery_Vazgec, "RemoveControlPointPopupIcon.svg", DeleteCommand, CancelCommand);
      });

      base.InitCommands();
    }

    public async Task GetMeterReading()
    {
      var result = await Service.GetMeterReading(MeterReading.ExternalId);

      await ControlServiceResult(result);

      if (result.Success && result.Data != null)
      {
        // The loaded instance replaces the current one, so FillInternalValues must copy its
        // apartment, meter and value into the new instance's wrappers before the form shows them.
        MeterReading = result.Data;

        MeterReading.FillInternalValues();
      }
    }

    public async Task GetMeters()
    {
      var result = await Service.GetMeters(MeterReading.ApartmentExternalId);

      await ControlServiceResult(result);

      // On failure or missing data the previous meter list stays in place.
      if (result.Success && result.Data != null)
      {
        Meters = result.Data;
      }
    }

    public async Task SaveMeterReading()
    {
      // The posted meter name and id come from the current selection rather than from the
      // wrappers.
      MeterReading.MeterName = SelectedMeter.Value;
      MeterReading.MeterExternalId = SelectedMeter.ExternalId;

      MeterReading.ImageUrls = null;

      var result = await Service.CreateMeterReading(MeterReading);

      if (result.Success)
      {
        await Utility.NavigationManager.PopToRootAndPushAsync(new MeterReadings.MeterReadingsPage());

        await ShowInformationPopup("SuccessControlPointPopupIcon.svg", Globalization.AppResources.NewMeterReadingViewModel_SayacDegeriBasariylaOlusturuldu);
      }
      else if (result.Success == false && string.IsNullOrEmpty(result.Message) == false)
      {
        await ShowInformationPopup("InformationIcon.svg", result.Message);
      }
    }

    public async Task UpdateMeterReading()
    {
      // Without a selection, the meter name and id loaded with the reading are sent unchanged.
      if (SelectedMeter != null)
      {
        MeterReading.MeterName = SelectedMeter.Value;
        MeterReading.MeterExternalId = SelectedMeter.ExternalId;
      }

      var result = await Service.UpdateMeterReading(MeterReading);

      if (result.Success)
      {
        await Utility.NavigationManager.PopToRootAndPushAsync(new MeterReadings.MeterReadingsPage());

        await ShowInformationPopup("ApprovedIcon.svg", Globalization.AppResources.NewMeterReadingViewModel_SayacDegeriBasariylaGuncellendi);
      }
      else
      {
        await ShowInformationPopup("InformationIcon.svg", result.Message);
      }
    }

    public async Task DeleteMeterReading()
    {
      // Open popups, such as the delete confirmation, are closed before the delete request is
      // sent.
      await CurrentPage.Navigation.PopAllPopupCustom(true);

      var result = await Service.DeleteMeterReading(MeterReading.ExternalId);

      await ControlServiceResult(result);

      if (result.Success)
      {
        await Utility.NavigationManager.PopToRootAndPushAsync(new MeterReadings.MeterReadingsPage());

        await ShowInformationPopup("ApprovedIcon.svg", Globalization.AppResources.NewMeterReadingViewModel_SayacDegeriBasariylaSilindi);
      }
    }

    #endregion
  }
}
