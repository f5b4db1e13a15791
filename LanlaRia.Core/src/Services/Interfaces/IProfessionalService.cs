using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanlaRia.Core.Services.Interfaces
{
    /// <summary>
    /// Contract for finding, reading and saving tradesperson profiles and their reviews. Most calls
    /// wrap the payload in DefaultResponseData, but SearchCategories returns a bare list, so
    /// callers handle its failures differently from the rest of the interface.
    /// </summary>
    public interface IProfessionalService
    {
        /// <summary>
        /// Get all the pros matching search the criteria
        /// </summary>
        /// <returns>The pros.</returns>
        /// <param name="data">Search Data.</param>
        Task<DefaultResponseData<GetProListResponseData>> SearchPros(SearchProData data);

        /// <summary>
        /// Searches for pros with services similar to a given one
        /// </summary>
        /// <returns>The pros.</returns>
        /// <param name="data">Search Data.</param>
        Task<DefaultResponseData<GetProListResponseData>> FindSimilarPros(FindSimilarProsRequestData data);

        /// <summary>
        /// Searches for pros with active Ads
        /// </summary>
        /// <returns>The pros with active ads</returns>
        /// <param name="data">Search Data.</param>
        Task<DefaultResponseData<GetProListResponseData>> GetProAds(GetProAdsData data);

        /// <summary>
        /// Get the profile of a specific pro
        /// </summary>
        /// <returns>The pro</returns>
        /// <param name="proId">Pro Id</param>
        Task<DefaultResponseData<GetProfessionalResponseData>> GetProfessional(string proId);

        /// <summary>
        /// Gets the consumer profile of a pro.
        /// </summary>
        /// <returns>The consumer professional.</returns>
        /// <param name="proId">Pro identifier.</param>
        /// <param name="consumerId">Consumer identifier.</param>
        Task<DefaultResponseData<GetProfessionalResponseData>> GetConsumerProfessional(string proId, string consumerId); 

        /// <summary>
        /// Gets a paged list of reviews for a professional
        /// </summary>
        /// <returns>The reviews list.</returns>
        /// <param name="proId">Pro identifier.</param>
        /// <param name="data">Search criterial wrapped within an object</param>
        Task<DefaultResponseData<GetProReviewsResponseData>> GetReviewsList(string proId, PagingInfoRequestData data);

        /// <summary>
        /// Adds a review for a professional
        /// </summary>
        /// <returns>The added review.</returns>
        /// <param name="data">Review data.</param>
        Task<DefaultResponseData<AddProReviewResponseData>> AddReview(AddProReviewRequestData data);

        /// <summary>
        /// Saves the professional.
        /// </summary>
        /// <returns>The professional.</returns>
        /// <param name="proData">Pro data.</param>
        Task<DefaultResponseData<GetProfessionalResponseData>> SaveProfessional(GetProfessionalResponseData proData);

        /// <summary>
        /// Invites the professional to help finish the property setup.
        /// </summary>
        /// <returns>The professional.</returns>
        /// <param name="propertyId">Property Id.</param>
        /// <param name="proData">Pro data.</param>
        Task<DefaultResponseData<InviteProfessionalResponseData>> InviteProfessional(string propertyId, InviteProfessionalData proData);

        /// <summary>
        /// Returns the totals for "My Pros"
        /// </summary>
        /// <returns>The totals response data.</returns>
        /// <param name="professionalId">Professional identifier.</param>
        Task<DefaultResponseData<ProTotalsData>> GetTotals(string professionalId);

        /// <summary>
        /// Searches the categories.
        /// </summary>
        /// <returns>The categories.</returns>
        /// <param name="searchString">Search string.</param>
        Task<List<CategoryData>> SearchCategories(string searchString);

        /// <summary>
        /// Gets the pro's client list given the criteria of the request.
        /// </summary>
        /// <returns>The pro's client list.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<GetProClientsResponseData>> GetProClients(GetProClientsRequestData data);
    }
}
