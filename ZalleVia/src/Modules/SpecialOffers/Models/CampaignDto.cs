/*
 * Campaign summary that the service returns in lists and that the page binds to templates.
 * IsUsedBefore is true only when Status is Used, and JsonIgnore keeps it out of JSON.
 */
using System;
using ZalleVia.Entities;
using Newtonsoft.Json;

namespace ZalleVia.Modules.SpecialOffers.Models
{
    public class CampaignDto
    {
        public string ExternalId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public ImageDto Image { get; set; }
        public string PromoCode { get; set; }
        public CampaignMarketingType Type { get; set; }
        public CampaignStatus Status { get; set; }
        public bool IsApplicable { get; set; }
        public string PromoUrl { get; set; }
        public string VideoUrl { get; set; }

        [JsonIgnore] public bool IsUsedBefore => Status == CampaignStatus.Used;
    }
}
