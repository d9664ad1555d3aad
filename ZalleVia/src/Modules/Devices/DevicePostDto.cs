/*
 * Post payload types for device creation, with the tag type sent as an int.
 * MultipartDeviceCreateDto copies a DeviceCreateDto into a multipart-capable subclass.
 */
using ZalleVia.Modules.Fault.Models;

namespace ZalleVia.Modules.Devices
{
    public class NfcTagPostDto
    {
        public string DeviceGuid { get; set; }
        public int Type { get; set; }
        public string TagSignature { get; set; }
    }

    public class MultipartDeviceCreateDto : DeviceCreateDto, Helper.IMultiPartFormDataContent
    {
        public MultipartDeviceCreateDto(DeviceCreateDto device)
        {
            // Reads each public property of the source's runtime type, then sets the same-named
            // property on this object. A name with no match here is skipped.
            var properties = device.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo propertyInfo in properties)
            {
                try
                {
                    var info = GetType().GetProperty(propertyInfo.Name);
                    info?.SetValue(this, propertyInfo.GetValue(device, null), null);
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e);
                }
            }
        }
    }
}
