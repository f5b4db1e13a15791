/*
 * Declares the quote endpoints of a REST backend as a Refit interface, from which Refit builds the
 * HTTP client at runtime. Each method maps to one route, sends the caller's token string unchanged
 * as the Authorization header, and returns the server's payload wrapped in DefaultResponseData.
 * Arguments marked with Body are serialized as JSON, and route values such as quoteId or
 * propertyId are put into the URL by parameter name.
 */
using System;
using System.Threading.Tasks;
using Refit;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Models.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    /// <summary>
    /// Set at interface level, so every request below carries this JSON content type, including the
    /// GET calls that send no body.
    /// </summary>
    [Headers("Content-Type: application/json; charset=utf-8")]
    public interface IQuoteAPI
    {
        [Post("/api/quote/getQuotesForStatus")]
		Task<DefaultResponseData<GetQuotesResponseData>> GetQuotesForStatus([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] GetQuotesForStatusRequestData data);

		/// <summary>
		/// The quoteId argument fills the {quoteId} segment by name, so the parameter and the
		/// placeholder must be renamed together; this call sends no body.
		/// </summary>
		[Post("/api/quote/updateQuoteViewedStatus/{quoteId}")]
		Task<DefaultResponseData<UpdateQuoteViewedResponseData>> UpdateQuoteViewedStatus([Header("Authorization")] string authToken, string quoteId);

		[Post("/api/quote/saveQuote")]
		Task<DefaultResponseData<SaveQuoteRequestData>> SaveQuote([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] Quote data);

		[Get("/api/quote/deleteQuote/{quoteId}")]
		Task<DefaultResponseData<DeleteQuoteResponseData>> DeleteQuote([Header("Authorization")] string authToken, string quoteId);

		[Get("/api/quote/getQuotesByPropertyId/{propertyId}")]
		Task<DefaultResponseData<GetTasksAndQuotesResponseData>> GetAllReceivedQuotes([Header("Authorization")] string authToken, string propertyId);

		[Post("/api/quote/saveSelectedTimeForQuote")]
		Task<DefaultResponseData<SaveQuoteSelectedTimeResponse>> SaveSelectedTime([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] SaveQuoteSelectedTimeRequest data);

		[Get("/api/quote/getQuotesForTask/{taskId}")]
		Task<DefaultResponseData<GetQuotesForTaskResponseData>> GetQuotesForTask([Header("Authorization")] string authToken, string taskId);

		[Post("/api/quote/requestProToQuote")]
		Task<DefaultResponseData<GetQuotesResponseData>> RequestProToQuote([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] RequestProToQuoteRequest quoteRequest);

		[Get("/api/quote/getConsumerUnreadQuotesCount/{propertyId}")]
		Task<DefaultResponseData<GetConsumerUnreadQuoteCountResponseData>> GetConsumerUnreadQuoteCount([Header("Authorization")] string authToken, string propertyId);
    }
}
