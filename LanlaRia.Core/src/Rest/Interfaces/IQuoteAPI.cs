/*
 * Declares the quote endpoints as a Refit interface, so each method maps to one HTTP call whose
 * verb and route come from its attribute and whose awaited result is the deserialized reply. The
 * calls pass the caller's token in the X-Auth-Token header and fill route placeholders such as
 * {quoteId} from the argument of the same name.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Quotes;
using Refit;

namespace LanlaRia.Core.Rest.Interfaces
{
	/// <summary>
	/// Applies this fixed User-Agent header to every request declared in the interface.
	/// </summary>
	[Headers("User-Agent: :request:")]
	public interface IQuoteAPI
	{
		[Post("/v1/quote/pro/status")]
		Task<DefaultResponseData<GetQuotesResponseData>> GetQuotesForStatus([Header("X-Auth-Token")] string authToken, [Body]GetQuotesForStatusRequestData data);

		[Post("/v1/quote/viewed/{quoteId}")]
		Task<DefaultResponseData<UpdateQuoteViewedResponseData>> UpdateQuoteViewedStatus([Header("X-Auth-Token")] string authToken, string quoteId);

		[Put("/v1/quote/save")]
		Task<DefaultResponseData<SaveQuoteRequestData>> SaveQuote([Header("X-Auth-Token")] string authToken, [Body]Quote data);

		[Delete("/v1/quote/{quoteId}")]
		Task<DefaultResponseData<DeleteQuoteResponseData>> DeleteQuote([Header("X-Auth-Token")] string authToken, string quoteId);

		/// <summary>
		/// propertyId fills the route placeholder, and the reply type carries tasks and quotes
		/// together rather than quotes alone.
		/// </summary>
		[Get("/v1/quote/received/{propertyId}")]
		Task<DefaultResponseData<GetTasksAndQuotesResponseData>> GetAllReceivedQuotes([Header("X-Auth-Token")] string authToken, string propertyId);

		[Post("/v1/quote/selectedtime/save")]
		Task<DefaultResponseData<SaveQuoteSelectedTimeResponse>> SaveSelectedTime([Header("X-Auth-Token")] string authToken, [Body]SaveQuoteSelectedTimeRequest data);

		[Get("/v1/quotes/pros/{taskId}")]
		Task<DefaultResponseData<GetQuotesForTaskResponseData>> GetQuotesForTask([Header("X-Auth-Token")] string authToken, string taskId);

		[Post("/v1/quote/requestfrompro")]
		Task<DefaultResponseData<GetQuotesResponseData>> RequestProToQuote([Header("X-Auth-Token")] string authToken, RequestProToQuoteRequest quoteRequest);

		[Get("/v1/quote/consumer/unreadcount/{propertyId}")]
		Task<DefaultResponseData<GetConsumerUnreadQuoteCountResponseData>> GetConsumerUnreadQuoteCount([Header("X-Auth-Token")] string authToken, string propertyId);
	}
}
