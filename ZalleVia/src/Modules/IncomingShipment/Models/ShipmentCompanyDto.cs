/*
 * Pairs a shipment company's external identifier with its display value.
 */
namespace ZalleVia.Modules.IncomingShipment.Models
{
    public class ShipmentCompanyDto
    {
        public string ExternalId { get; set; }
        public string Value { get; set; }
    }
}
