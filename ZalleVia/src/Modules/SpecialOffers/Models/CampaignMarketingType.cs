
/*
 * Defines campaign marketing types numbered 1 to 4; none is 0, so an unset value matches no
 * member.
 */
namespace ZalleVia.Modules.SpecialOffers.Models
{
    public enum CampaignMarketingType
    {
        Insurance = 1,          
        All = 2,                
        SliderCampaign = 3,     
        CampaignOfTheMonth = 4  
    }
    
}
