/*
 * Sends quote requests to the quote REST API with the current auth token, using two styles of
 * call. Some methods await the API directly inside a try/catch that rethrows whatever it catches,
 * so callers receive either the raw response or the exception. The rest pass a lambda to
 * ApiUtils.GetApiResponse, as the property service does. Only UpdateQuoteViewedStatus inspects the
 * response status, turning anything other than STATUS_OK into an exception.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Services
{
	public class QuoteService : IQuoteService
    {
        private readonly IQuoteAPI quoteAPI;
        private readonly IAuthenticationService _authenticationService;

        public QuoteService(IAuthenticationService authenticationService)
        {
            quoteAPI = ApiClient.Instance.QuoteApi();
            _authenticationService = authenticationService;
        }

        /// <summary>
        /// The response is returned whatever its status; unlike UpdateQuoteViewedStatus, a non-OK
        /// status reaches the caller as data, not as an exception.
        /// </summary>
        public async Task<DefaultResponseData<GetQuotesResponseData>> GetQuotesForStatus(GetQuotesForStatusRequestData data)
        {
            try
            {
                return await quoteAPI.GetQuotesForStatus(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		public async Task<DefaultResponseData<UpdateQuoteViewedResponseData>> UpdateQuoteViewedStatus(string data)
		{
			try
			{
				var response = await quoteAPI.UpdateQuoteViewedStatus(_authenticationService.GetAuthToken(), data);

				// A non-OK status becomes an exception whose message ends with the status value.
				// That exception is caught by the catch below and rethrown, so the caller sees it
				// as an ordinary Exception.
				if (response.Status == ResponseStatus.STATUS_OK) { 
					return response;
				}
				else {
					throw new Exception("Invalid response status " + response.Status);
				}

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public async Task<DefaultResponseData<SaveQuoteRequestData>> SaveQuote(Quote data)
		{
			try
			{
                return await quoteAPI.SaveQuote(_authenticationService.GetAuthToken(), data);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public async Task<DefaultResponseData<DeleteQuoteResponseData>> DeleteQuote(string data)
		{
			try
			{
                return await quoteAPI.DeleteQuote(_authenticationService.GetAuthToken(), data);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// From here to the last method, calls go through ApiUtils.GetApiResponse, so failure
		/// handling depends on that helper rather than on a local catch.
		/// </summary>
		public async Task<DefaultResponseData<GetTasksAndQuotesResponseData>> GetAllReceivedQuotes(string propertyId)
		{
            return await ApiUtils.GetApiResponse(() => { return quoteAPI.GetAllReceivedQuotes(_authenticationService.GetAuthToken(), propertyId); });
		}

		public async Task<DefaultResponseData<SaveQuoteSelectedTimeResponse>> SaveSelectedTime(SaveQuoteSelectedTimeRequest data)
		{
            return await ApiUtils.GetApiResponse(() => { return quoteAPI.SaveSelectedTime(_authenticationService.GetAuthToken(), data); });
		}

        public async Task<DefaultResponseData<GetQuotesForTaskResponseData>> GetQuotesForTask(string taskId)
        {
            return await ApiUtils.GetApiResponse(() => { return quoteAPI.GetQuotesForTask(_authenticationService.GetAuthToken(), taskId); });
        }

		public async Task<DefaultResponseData<GetQuotesResponseData>> RequestProToQuote(RequestProToQuoteRequest quoteRequest)
		{
            return await ApiUtils.GetApiResponse(() => { return quoteAPI.RequestProToQuote(_authenticationService.GetAuthToken(), quoteRequest); });
		}

		/// <summary>
		/// Returns the API response as is, with no status check, using the direct call style of the
		/// first methods.
		/// </summary>
		public async Task<DefaultResponseData<GetConsumerUnreadQuoteCountResponseData>> GetUnreadConsumerQuoteCount(string propertyId)
		{
			try
			{
				return await quoteAPI.GetConsumerUnreadQuoteCount(_authenticationService.GetAuthToken(), propertyId);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
    }
}
