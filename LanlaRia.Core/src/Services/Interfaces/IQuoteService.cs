using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Quotes;

namespace LanlaRia.Core.Services.Interfaces
{
    /// <summary>
    /// Contract for quotes exchanged between consumers and pros. Queries are keyed by status, task
    /// or property, so one quote can appear in several of these results. SaveQuote is typed to
    /// return SaveQuoteRequestData, which is a request type rather than a response type, so callers
    /// should read its result against that type.
    /// </summary>
    public interface IQuoteService
    {
        /// <summary>
        /// Gets quotes for a user, filtered by the status of the quote.
        /// </summary>
        /// <returns>The quotes for status.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<GetQuotesResponseData>> GetQuotesForStatus(GetQuotesForStatusRequestData data);

        /// <summary>
        /// Updates the Quote's viewed status.
        /// </summary>
        /// <returns>The quote status.</returns>
        /// <param name="quoteId">Quote identifier.</param>
        Task<DefaultResponseData<UpdateQuoteViewedResponseData>> UpdateQuoteViewedStatus(string quoteId);

        /// <summary>
        /// Saves the quote.
        /// </summary>
        /// <returns>The quote.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<SaveQuoteRequestData>> SaveQuote(Quote data);

        /// <summary>
        /// Deletes the quote
        /// </summary>
        /// <returns>The quote.</returns>
        /// <param name="quoteId">Quote identifier.</param>
        Task<DefaultResponseData<DeleteQuoteResponseData>> DeleteQuote(string quoteId);

        /// <summary>
        /// Gets all the Quotes the user has received, for all his / her tasks.
        /// </summary>
        /// <returns>All received quotes.</returns>
        Task<DefaultResponseData<GetTasksAndQuotesResponseData>> GetAllReceivedQuotes(string propertyId);

        /// <summary>
        /// Saves the selected time for a Quote
        /// </summary>
        /// <returns>The selected time.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<SaveQuoteSelectedTimeResponse>> SaveSelectedTime(SaveQuoteSelectedTimeRequest data);

        /// <summary>
        /// Gets the quotes for a task.
        /// </summary>
        /// <returns>The quotes for task.</returns>
        /// <param name="taskId">Task identifier.</param>
        Task<DefaultResponseData<GetQuotesForTaskResponseData>> GetQuotesForTask(string taskId);

        /// <summary>
        /// Creates a hire task request
        /// </summary>
        /// <returns>The quotes.</returns>
        /// <param name="quoteRequest">Quote request.</param>
        Task<DefaultResponseData<GetQuotesResponseData>> RequestProToQuote(RequestProToQuoteRequest quoteRequest);

        /// <summary>
        /// Gets the unread consumer quote count.
        /// </summary>
        /// <returns>The consumer quote count.</returns>
        /// <param name="propertyId">Property identifier.</param>
        Task<DefaultResponseData<GetConsumerUnreadQuoteCountResponseData>> GetUnreadConsumerQuoteCount(string propertyId);
    }
}
