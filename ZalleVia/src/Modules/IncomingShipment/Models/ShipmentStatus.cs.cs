/*
 * Incoming shipment statuses are numbered 1 to 4, with no zero member.
 */
namespace ZalleVia.Modules.IncomingShipment.Models
{
    //gelen kargo durumları 
    public enum ShipmentStatus
    {
        Pending = 1,
        Sent = 2,
        DeliveryWaiting = 3,
        Delivered = 4
    }
}
