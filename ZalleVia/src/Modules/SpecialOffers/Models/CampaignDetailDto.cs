/*
 * Full campaign record for a single campaign, adding a category id, content body and referable
 * flag to the list fields. The JsonIgnore properties are computed from other fields and are left
 * out of JSON.
 */
using System;
using ZalleVia.Entities;
using Newtonsoft.Json;

namespace ZalleVia.Modules.SpecialOffers.Models
{
    public class CampaignDetailDto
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
        public string CategoryExternalId { get; set; }
        public string CampaignContent { get; set; }
        public bool IsReferable { get; set; }
        [JsonIgnore] public bool IsUsedBefore => Status == CampaignStatus.Used;
        /// <summary>
        /// True only when PromoCode is neither null nor empty; HasPromoUrl applies the same test to
        /// PromoUrl.
        /// </summary>
        [JsonIgnore] public bool HasPromoCode => !string.IsNullOrEmpty(PromoCode);
        [JsonIgnore] public bool HasPromoUrl => !string.IsNullOrEmpty(PromoUrl);
    }
}
