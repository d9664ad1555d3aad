/*
 * Copies a MaintenanceCreateDto by reflection. Each public property of the source is assigned to
 * the same-named property here, so lists are shared rather than cloned. A property that fails to
 * copy is logged to the console and skipped.
 */
using ZalleVia.Modules.Devices;
using System;

namespace ZalleVia.Modules.Maintenance.Models
{
    public class MultipartMaintenanceCreateDto : MaintenanceCreateDto
    {
        public MultipartMaintenanceCreateDto(MaintenanceCreateDto maintenance)
        {
            foreach (var property in maintenance.GetType().GetProperties())
            {
                try
                {
                    GetType().GetProperty(property.Name)?.SetValue(this, property.GetValue(maintenance, null), null);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }
    }
}
