/*
 * Plain payload that pairs a control list's external id with its name.
 */
namespace ZalleVia.Modules.ControlList.Models
{
    public class ControlListUpdateDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
    }
}
