/*
 * Describes one campaign form input: its type and whether it is enabled and required.
 */
namespace ZalleVia.Modules.SpecialOffers.Models
{
    public class FormControlDto
    {
        public CampaignFormInputType InputType { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsRequired { get; set; }
    }
}
