/*
 * Backs a device list page: construction wires the search, tab and new-device commands, then loads
 * devices from the device service into Devices. The unfiltered fetch is kept in RawDeviceList, and
 * the search command rebuilds Devices from that copy, so narrowing a search never loses items. The
 * tab and new-device commands open a NewDevicePage, passing the tab string when one is given.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Utility;
using MvvmHelpers;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Modules.Devices
{
    public class DeviceListViewModel : BaseViewModel 
    {         

        bool shouldClearList = false;

        /// <summary>
        /// Holds the last fetched list unfiltered, so each search starts from all devices rather
        /// than from the previous result.
        /// </summary>
        System.Collections.Generic.List<DeviceDto> RawDeviceList { get; set; }

        ObservableRangeCollection<DeviceDto> _devices;
        public ObservableRangeCollection<DeviceDto> Devices { 
            get => _devices;
            set 
            {
                _devices = value;
                OnPropertyChanged(nameof(Devices));
            }
        }
         
        private readonly IDeviceService Service;


        #region Commands
        public System.Windows.Input.ICommand SearchCommand { get; set; }
        public System.Windows.Input.ICommand TabbedCommand { get; set; }
        public System.Windows.Input.ICommand NewDeviceCommand { get; set; }


        #endregion

        public DeviceListViewModel(Page currentPage, IDeviceService service) : base(currentPage)
        {
            Service = service;
            Devices = new ObservableRangeCollection<DeviceDto>();
            // Init is async void, so the constructor can return before the devices arrive.
            Init();
        }

        async void Init()
        {             
            // Commands are assigned before the first await, so they already exist when the
            // constructor returns.
            InitCommands();
            await LoadData(false,true,LoadListItems);
        }

        public override void InitCommands()
        {
            base.InitCommands();
            SearchCommand = new CustomCommand((e) =>
            {
                // Matching is a case-insensitive substring test on Name: "cam" keeps "Camera", and
                // an empty string keeps every device. Before a successful load, searching does
                // nothing.
                if (e is string searchExp && this.Devices != null && RawDeviceList != null) 
                {
                    this.Devices.Clear();
                    this.Devices.AddRange(RawDeviceList.Where(x=> x.Name.ToLower().Contains(searchExp.ToLower())));
                }
            });

            TabbedCommand = new CustomCommand(async (e) =>
            {
                if (e is string tabType)
                    await NavigationManager.NavigateTo(new NewDevicePage(tabType), true);
            });

            NewDeviceCommand = new CustomCommand(async (e) => 
                await NavigationManager.NavigateTo(new NewDevicePage(), true));
        }


        public async Task LoadListItems()
        {                            
            var result = await Service.GetDevices();
            await ControlServiceResult(result);
            if (result.Success && result.Data != null)
            {
                // When set, fetched items replace the current ones; otherwise they are appended.
                if (shouldClearList)
                    this.Devices.Clear();
                this.Devices.AddRange(result.Data);

                RawDeviceList = result.Data;
            }
        }

               
    }
}
