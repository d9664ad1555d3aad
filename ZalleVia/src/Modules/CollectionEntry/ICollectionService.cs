/*
 * Declares the asynchronous operations behind collection entry: the lists of cashes, collections,
 * categories and apartments, a profile's debts, and creating, reading, updating, reporting and
 * removing a single collection. Each call wraps its data in a ServiceResult. CreateCollection has
 * two overloads, one for a CollectionCreateDto and one for a CollectionEntryPostDto, and both
 * return a CollectionPrintDto.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Debit;

namespace ZalleVia.Modules.CollectionEntry
{
    public interface ICollectionService
    {
        Task<ServiceResult<List<KeyValueDto>>> GetCashes(bool isFilter = false);

        /// <summary>
        /// Every filter is optional and defaults to null, and page starts at 0 unless the caller
        /// passes another.
        /// </summary>
        Task<ServiceResult<List<CollectionDto>>> GetCollections(DateTime? filterStartDate = null, DateTime? filterEndDate = null, string cashExternalId = null, int page = 0);

        Task<ServiceResult<ProfileCollectionDto>> GetUserDebts(string profileExternalId);

        Task<ServiceResult<CollectionPrintDto>> CreateCollection(CollectionCreateDto collection);

        Task<ServiceResult<CollectionPrintDto>> CreateCollection(CollectionEntryPostDto collection);

        Task<ServiceResult<CollectionDetailDto>> GetCollectionDetail(string externalId);

        Task<ServiceResult<List<KeyValueDto>>> GetCategories();

        Task<ServiceResult<List<KeyValueDto>>> GetApartments(string profileExternalId);

        Task<ServiceResult<bool>> GetCollectionTracking();

        Task<ServiceResult<CollectionReportDto>> GetCollectionReport(string collectionExternalId);

        Task<ServiceResult<SiteVat>> GetSiteVatInfo();

        Task<ServiceResult<CollectionPrintDto>> UpdateCollection(CollectionDetailDto model);

        Task<ServiceResult<object>> RemoveCollection(string externalId);

        Task<ServiceResult<List<CollectionDetailDto>>> GetCollectionDetailByPaymentExternalId(string paymentExternalId);
    }
}
