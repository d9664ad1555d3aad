/*
 * Defines campaign usage filters, with All at 0 as the unset value.
 */
namespace ZalleVia.Modules.SpecialOffers.Models
{
    public enum CampaignStatus
    {
        All = 0,
        Used = 1,
        NotUsed = 2
    }
}
