/*
 * Incoming shipment kinds, with Other as the zero default.
 */
namespace ZalleVia.Modules.IncomingShipment.Models
{
    //gelen kargo tipi
    public enum ShipmentType
    {
        Other = 0,
        Post = 1,
        Cargo = 2,
        Courier = 3
    }
}
