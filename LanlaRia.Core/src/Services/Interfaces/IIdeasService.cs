/*
 * Contract for browsing ideas by space type, managing favorite ideas, and working with projects
 * and their media; each result comes wrapped in DefaultResponseData.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Ideas;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IIdeasService
	{
        Task<DefaultResponseData<GetIdeasListResponseData>> GetSpaceTypesWithActiveIdeas(PagingInfoRequestData data);

		Task<DefaultResponseData<GetIdeasForSpaceTypeResponseData>> GetIdeasForSpaceType(SpaceTypeRequestData data);

		Task<DefaultResponseData<GetFavoriteIdeasResponseData>> GetFavoriteIdeas(PagingInfoRequestData data);

		/// <summary>
		/// Marking and unmarking take the same FavoriteIdeaRequestData and return the same
		/// ResultResponseData, differing only in the action.
		/// </summary>
		Task<DefaultResponseData<ResultResponseData>> MarkIdeaAsFavorite(FavoriteIdeaRequestData data);

		Task<DefaultResponseData<ResultResponseData>> UnmarkIdeaAsFavorite(FavoriteIdeaRequestData data);

		Task<DefaultResponseData<GetProjectResponseData>> GetProject(string projectId);

		Task<DefaultResponseData<GetProjectsResponseData>> GetProjects(string propertyId);

		Task<DefaultResponseData<ResultResponseData>> RemoveProject(string propertyId);

		/// <summary>
		/// SaveProject returns the same SaveProjectData type it takes.
		/// </summary>
		Task<DefaultResponseData<SaveProjectData>> SaveProject(SaveProjectData data);
		Task<DefaultResponseData<AddMediaToProjectResponseData>> AddMedia(IdeaMediaData data);
	}
}
