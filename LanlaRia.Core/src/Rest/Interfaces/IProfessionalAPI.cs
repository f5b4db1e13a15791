/*
 * Declares the professional endpoints as a Refit interface. They cover ads and search, pros near a
 * location, profile and review reads, adding reviews, saving a pro, inviting a pro to a property,
 * totals, category search and a pro's clients. Most calls send the token as the X-Auth-Token
 * header. The three read calls for profiles and reviews take no token, so they send no such
 * header.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.Professional;
using Refit;
using System.Threading.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("User-Agent: :request:")]
    public interface IProfessionalAPI
    {
        [Post("/v1/pro/ads")]
        Task<DefaultResponseData<GetProListResponseData>> GetProAds([Header("X-Auth-Token")] string authToken, [Body] GetProAdsData data);

        [Post("/v1/pro/search")]
        Task<DefaultResponseData<GetProListResponseData>> SearchPros([Header("X-Auth-Token")] string authToken, [Body] SearchProData data);

        [Post("/v1/pro/findProsWithinDistance")]
        Task<DefaultResponseData<GetProListResponseData>> FindSimilarPros([Header("X-Auth-Token")] string authToken, [Body]FindSimilarProsRequestData data);

        /// <summary>
        /// Takes no token parameter, so the request has no X-Auth-Token header; only the path id is
        /// sent.
        /// </summary>
        [Get("/v1/pro/get/{proId}")]
        Task<DefaultResponseData<GetProfessionalResponseData>> GetProfessional(string proId);

        /// <summary>
        /// Both ids fill path segments in order, {proId} then {consumerId}; there is no auth header
        /// here either.
        /// </summary>
        [Get("/v1/pro/get/{proId}/{consumerId}")]
        Task<DefaultResponseData<GetProfessionalResponseData>> GetConsumerProfessional(string proId, string consumerId);

        /// <summary>
        /// Mixes a path id with a paging body on a POST and sends no auth header.
        /// </summary>
        [Post("/v1/pro/review/list/{proId}")]
        Task<DefaultResponseData<GetProReviewsResponseData>> GetReviewsList(string proId, [Body] PagingInfoRequestData data);

        [Put("/v1/pro/review/add")]
        Task<DefaultResponseData<AddProReviewResponseData>> AddReview([Header("X-Auth-Token")] string authToken, [Body]AddProReviewRequestData data);

        /// <summary>
        /// The body type is GetProfessionalResponseData, the same type the read calls return, so a
        /// fetched profile can be edited and sent back as is.
        /// </summary>
        [Put("/v1/pro/save")]
        Task<DefaultResponseData<GetProfessionalResponseData>> SavePro([Header("X-Auth-Token")] string authToken, [Body]GetProfessionalResponseData data);

        /// <summary>
        /// The property id goes in the path and the invitation details go in the body.
        /// </summary>
        [Post("/v1/pro/invite/{propertyId}")]
        Task<DefaultResponseData<InviteProfessionalResponseData>> InvitePro([Header("X-Auth-Token")] string authToken, string propertyId, [Body] InviteProfessionalData data);

        [Get("/v1/pro/totals/{professionalId}")]
        Task<DefaultResponseData<ProTotalsData>> GetTotals([Header("X-Auth-Token")] string authToken, string professionalId);

        /// <summary>
        /// The search parameter has no [Body] attribute, unlike the other POST bodies in this
        /// interface.
        /// </summary>
        [Post("/v1/pro/category/search")]
        Task<DefaultResponseData<SearchCategoriesResponseData>> SearchCategories([Header("X-Auth-Token")] string authToken, SearchCategoriesRequestData searchData);

        [Post("/v1/pro/clients")]
        Task<DefaultResponseData<GetProClientsResponseData>> GetProClients([Header("X-Auth-Token")] string authToken, [Body] GetProClientsRequestData data);
    }
}
