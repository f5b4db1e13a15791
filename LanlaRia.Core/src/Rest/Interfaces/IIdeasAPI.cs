/*
 * Declares the idea and project endpoints as a Refit interface. Idea browsing takes paged or
 * space-type request bodies, favourites are toggled by a pair of POST calls, and projects are
 * read, listed, deleted, saved and given media. Every method puts its token in the X-Auth-Token
 * header, and the interface-level Headers attribute adds the same User-Agent value to each
 * request. Paths are relative to the base address of the HttpClient the Refit client is built on.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Ideas;
using Refit;
using System.Threading.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("User-Agent: :request:")]
    public interface IIdeasAPI
    {
        [Post("/v1/idea/findspacetypeswithideas")]
        Task<DefaultResponseData<GetIdeasListResponseData>> GetSpaceTypesWithActiveIdeas([Header("X-Auth-Token")] string authToken, [Body] PagingInfoRequestData data);

        [Post("/v1/idea/findideasforspacetype")]
        Task<DefaultResponseData<GetIdeasForSpaceTypeResponseData>> GetIdeasForSpaceType([Header("X-Auth-Token")] string authToken, [Body]SpaceTypeRequestData data);

        [Post("/v1/idea/findfavoriteideas")]
        Task<DefaultResponseData<GetFavoriteIdeasResponseData>> GetFavoriteIdeas([Header("X-Auth-Token")] string authToken, [Body]PagingInfoRequestData data);

        /// <summary>
        /// This call and UnmarkIdeaAsFavorite share FavoriteIdeaRequestData and ResultResponseData
        /// and differ only in path, so a toggle chooses the method by the current favourite state.
        /// </summary>
        [Post("/v1/idea/markideaasfavorite")]
        Task<DefaultResponseData<ResultResponseData>> MarkIdeaAsFavorite([Header("X-Auth-Token")] string authToken, [Body]FavoriteIdeaRequestData data);

        [Post("/v1/idea/unmarkideaasfavorite")]
        Task<DefaultResponseData<ResultResponseData>> UnmarkIdeaAsFavorite([Header("X-Auth-Token")] string authToken, [Body]FavoriteIdeaRequestData data);

        /// <summary>
        /// Refit fills {projectId} from the parameter with the same name and URL-encodes it; this
        /// parameter has no attribute and so is not sent as a header or body.
        /// </summary>
        [Get("/v1/project/{projectId}")]
        Task<DefaultResponseData<GetProjectResponseData>> GetProject([Header("X-Auth-Token")] string authToken, string projectId);

        [Get("/v1/project/list/{propertyId}")]
        Task<DefaultResponseData<GetProjectsResponseData>> GetProjects([Header("X-Auth-Token")] string authToken, string propertyId);

        /// <summary>
        /// The project id travels in the path and no body is sent.
        /// </summary>
        [Delete("/v1/project/deleteproject/{projectId}")]
        Task<DefaultResponseData<ResultResponseData>> RemoveProject([Header("X-Auth-Token")] string authToken, string projectId);

        /// <summary>
        /// The body and the payload inside the response are both SaveProjectData, so the caller
        /// gets back the saved project in the shape it sent.
        /// </summary>
        [Post("/v1/project/save")]
        Task<DefaultResponseData<SaveProjectData>> SaveProject([Header("X-Auth-Token")] string authToken, [Body]SaveProjectData data);

        [Put("/v1/project/media/add")]
        Task<DefaultResponseData<AddMediaToProjectResponseData>> AddMedia([Header("X-Auth-Token")] string authToken, [Body]IdeaMediaData data);
    }
}
