/*
 * Declares asynchronous campaign operations. They list campaigns page by page by marketing type
 * and optional category, list applied campaigns and categories, look up detail and form by
 * external id, and join with a filled form.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Modules.SpecialOffers.Models;

namespace ZalleVia.Modules.SpecialOffers
{
    public interface ISpecialOfferService
    {
        Task<ServiceResult<List<CampaignDto>>> GetCampaignsByType(CampaignMarketingType campaignType, int page = 0, string categoryExternalId = "");
        Task<ServiceResult<List<CampaignDto>>> GetAppliedCampaigns();
        Task<ServiceResult<List<CampaignCategoryDto>>> GetCampaignCategories();
        Task<ServiceResult<CampaignDetailDto>> GetCampaignDetail(string externalId);
        Task<ServiceResult<CampaignFormDto>> GetCampaignForm(string externalId);
        /// <summary>
        /// JoinCampaign takes the CampaignFormDto type that GetCampaignForm returns.
        /// </summary>
        Task<ServiceResult<CampaignResultDto>> JoinCampaign(CampaignFormDto form);
    }
}
