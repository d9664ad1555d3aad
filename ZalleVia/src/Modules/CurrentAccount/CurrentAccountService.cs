/*
 * Wraps three current-account endpoints of the remote API. Each call is built with
 * ApiCallerBuilder, adds its fallback and retry policies and asks for api-version 1.1. Each method
 * runs its request inside Task.Run and returns the builder's ServiceResult without changing it.
 * The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Utility;

namespace ZalleVia.Modules.CurrentAccount
{
    public class CurrentAccountService : BaseService, ICurrentAccountService
    {
        /// <summary>
        /// The page number goes out as a string query parameter, so the default sends page=0.
        /// </summary>
        public Task<ServiceResult<List<CurrentAccountDto>>> GetCurrentAccountList(int page = 0)
        {
            return Task.Run(async () =>
            {
                var response = await new ApiCallerBuilder<List<CurrentAccountDto>>($"api/currentaccount/getCurrentAccountList")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("page", page.ToString()), new ApiParameter("api-version", "1.1"));

                return response;
            });
        }

        /// <summary>
        /// The dates are written straight into the query string, and a null date becomes an empty
        /// string, for example startDate=&amp;endDate=... The account id is sent in the POST body
        /// as a one-property object.
        /// </summary>
        public Task<ServiceResult<object>> SendStatement(string accountExternalId, DateTime? startDate, DateTime? endDate)
        {
            return Task.Run(() =>
            {
                var response = new ApiCallerBuilder<object>(
                        $"api/currentaccount/sendstatement?startDate={startDate?.ToUniversalTimeString()}&endDate={endDate?.ToUniversalTimeString()}&api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(new { accountExternalId });
                return response;
            });
        }


        /// <summary>
        /// Unlike SendStatement, the dates are passed as ApiParameter values together with the
        /// profile id, so the builder forms the query instead of string interpolation.
        /// </summary>
        public Task<ServiceResult<AccountStatementPdfDto>> GetStatementPdf(DateTime? startDate, DateTime? endDate, string profileExternalId)
        {
            return Task.Run(() =>
            {
                var response = new ApiCallerBuilder<AccountStatementPdfDto>("api/currentaccount/statementUrl")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("profileExternalId", profileExternalId), new ApiParameter("startDate", startDate?.ToUniversalTimeString()),
                        new ApiParameter("endDate", endDate?.ToUniversalTimeString()), new ApiParameter("api-version", "1.1"));

                return response;
            });
        }
    }
}
