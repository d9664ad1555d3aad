/*
 * Wraps the special-offer HTTP API. Each method builds an ApiCallerBuilder for one endpoint with
 * fallback and retry policies, then either sends a GET with query parameters or POSTs a form.
 * Every call is wrapped in Task.Run, so the request starts on the thread pool. Every method pins
 * api-version 1.1. Reads return campaign lists, categories, details or form data, and JoinCampaign
 * returns the CampaignResultDto that the summary page view model displays.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Modules.SpecialOffers.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.SpecialOffers
{
    public class SpecialOfferService : BaseService, ISpecialOfferService
    {
        /// <summary>
        /// The enum is cast to int, so its numeric value is sent rather than its name. Callers that
        /// omit arguments send page 0 and an empty categoryExternalId.
        /// </summary>
        public Task<ServiceResult<List<CampaignDto>>> GetCampaignsByType(CampaignMarketingType campaignType, int page = 0, string categoryExternalId = "")
        {
            return Task.Run(() => new ApiCallerBuilder<List<CampaignDto>>("api/specialoffer/campaings").UseFallBackPolicy().UseRetryPolicy().GetAsync(
                new ApiParameter("type", ((int)campaignType).ToString()),
                new ApiParameter("page", page.ToString()),
                new ApiParameter("categoryExternalId", categoryExternalId),
                new ApiParameter("api-version", "1.1")));
        }

        /// <summary>
        /// Sends no filters, only the API version.
        /// </summary>
        public Task<ServiceResult<List<CampaignDto>>> GetAppliedCampaigns()
        {
            return Task.Run(() => new ApiCallerBuilder<List<CampaignDto>>("api/specialoffer/applied-campaigns").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("api-version", "1.1")));
        }

        public Task<ServiceResult<List<CampaignCategoryDto>>> GetCampaignCategories()
        {
            return Task.Run(() => new ApiCallerBuilder<List<CampaignCategoryDto>>("api/specialoffer/categories").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("api-version", "1.1")));
        }

        /// <summary>
        /// Sends externalId unchanged as a query parameter alongside the version.
        /// </summary>
        public Task<ServiceResult<CampaignDetailDto>> GetCampaignDetail(string externalId)
        {
            return Task.Run(() => new ApiCallerBuilder<CampaignDetailDto>("api/specialoffer/detailv2").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("externalId", externalId), new ApiParameter("api-version", "1.1")));
        }

        public Task<ServiceResult<CampaignFormDto>> GetCampaignForm(string externalId)
        {
            return Task.Run(() => new ApiCallerBuilder<CampaignFormDto>("api/specialoffer/formdatav2").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("externalId", externalId), new ApiParameter("api-version", "1.1")));
        }

        public Task<ServiceResult<CampaignResultDto>> JoinCampaign(CampaignFormDto form)
        {
            // Here the version is written into the route string itself, since this call hands only
            // the form to PostAsync.
            return Task.Run(() => new ApiCallerBuilder<CampaignResultDto>("api/specialoffer/applied-to-campaignv2?api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PostAsync(form));
        }
    }
}
