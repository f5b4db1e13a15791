/*
 * Refit contract for browsing ideas by space type, keeping favorites, and managing projects and
 * their media. Every call is a POST to a PHP endpoint, with the token string passed unchanged as
 * the Authorization header and the reply wrapped in DefaultResponseData.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Ideas;
using Refit;

namespace LanlaRia.Core.Rest.Interfaces
{
    public interface IIdeasAPI
    {
        /// <summary>
        /// Takes the same paging request type as GetFavoriteIdeas; unlike the customer interface,
        /// the request object here carries no [Body] attribute, so how it is sent follows Refit's
        /// defaults.
        /// </summary>
        [Post("/get_space_types_with_active_ideas.php")]
        Task<DefaultResponseData<GetIdeasListResponseData>>
            GetSpaceTypesWithActiveIdeas([Header("Authorization")]string authToken, PagingInfoRequestData data);

        [Post("/get_ideas_for_space_type.php")]
        Task<DefaultResponseData<GetIdeasForSpaceTypeResponseData>>
            GetIdeasForSpaceType([Header("Authorization")]string authToken, SpaceTypeRequestData data);

        [Post("/get_favorite_ideas.php")]
        Task<DefaultResponseData<GetFavoriteIdeasResponseData>>
            GetFavoriteIdeas([Header("Authorization")]string authToken, PagingInfoRequestData data);

        /// <summary>
        /// Marking and unmarking share one request type and both reply with a plain
        /// ResultResponseData.
        /// </summary>
        [Post("/mark_idea_as_favorite.php")]
        Task<DefaultResponseData<ResultResponseData>> MarkIdeaAsFavorite([Header("Authorization")]string authToken, FavoriteIdeaRequestData data);

        [Post("/unmark_idea_as_favorite.php")]
        Task<DefaultResponseData<ResultResponseData>> UnmarkIdeaAsFavorite([Header("Authorization")]string authToken, FavoriteIdeaRequestData data);

        /// <summary>
        /// The project and property ids are bare strings with no Refit attribute, so their place in
        /// the request also follows Refit's defaults.
        /// </summary>
        [Post("/get_project_with_id.php")]
        Task<DefaultResponseData<GetProjectResponseData>> GetProject([Header("Authorization")]string authToken, string projectId);

        [Post("/get_projects.php")]
        Task<DefaultResponseData<GetProjectsResponseData>> GetProjects([Header("Authorization")]string authToken, string propertyId);

        [Post("/remove_project.php")]
        Task<DefaultResponseData<ResultResponseData>> RemoveProject([Header("Authorization")]string authToken, string projectId);

        /// <summary>
        /// The same SaveProjectData type is both sent and returned.
        /// </summary>
        [Post("/save_project.php")]
        Task<DefaultResponseData<SaveProjectData>> SaveProject([Header("Authorization")]string authToken, SaveProjectData data);

        [Post("/add_media_to_project.php")]
        Task<DefaultResponseData<AddMediaToProjectResponseData>> AddMedia([Header("Authorization")]string authToken, IdeaMediaData data);
    }
}
