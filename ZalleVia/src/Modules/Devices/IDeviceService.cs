/*
 * Declares the asynchronous contract for device listing, reference lookups, QR and NFC checks, and
 * creating, updating and deleting devices. Each member wraps its payload in a ServiceResult, and
 * single devices are addressed by a string external id.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Fault.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Devices
{
    public interface IDeviceService
    {
        /// <summary>
        /// Cihaz Listesi Getirir
        /// </summary>
        Task<ServiceResult<List<DeviceDto>>> GetDevices();
        Task<ServiceResult<List<KeyValueDto>>> GetDeviceGroups();
        /// <summary>
        /// Brand and type lookups take a search text and a page number, which is 0 when the caller
        /// omits it.
        /// </summary>
        Task<ServiceResult<List<KeyValueDto>>> GetDeviceBrands(string searchText, int page = 0);
        Task<ServiceResult<List<KeyValueDto>>> GetDeviceStatuses();
        Task<ServiceResult<List<KeyValueDto>>> GetDeviceTypes(string searchText, int page = 0);
        Task<ServiceResult<DeviceDetailDto>> GetDeviceDetail(string externalId);
        Task<ServiceResult<string>> CheckDeviceForQr(string qrData);
        Task<ServiceResult<string>> CheckDeviceForNfc(NfcTagDto nfcTag);
        Task<ServiceResult<string>> CreateDevice(DeviceCreateDto device);
        Task<ServiceResult<string>> UpdateDevice(DeviceCreateDto device);
        Task<ServiceResult<string>> DeleteDevice(string externalId);
    }
}
