/*
 * Exposes the ideas REST API's idea, favorite and project operations to the rest of the program.
 * Every method builds a lambda that reads the current auth token and calls one API endpoint, then
 * hands that lambda to ApiUtils.GetApiResponse. This class adds no status checking or error
 * handling of its own; whatever is done with a failed or non-OK call is left to GetApiResponse.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Ideas;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Services
{
    public class IdeasService : IIdeasService
    {
        private readonly IIdeasAPI _ideaAPI;
        private readonly IAuthenticationService _authenticationService; 

        /// <summary>
        /// The ideas API comes from the shared ApiClient singleton; the authentication service is
        /// used only for token lookups.
        /// </summary>
        public IdeasService(IAuthenticationService authenticationService)
        {
            _ideaAPI = ApiClient.Instance.IdeasApi();
            _authenticationService = authenticationService;
        }

        public async Task<DefaultResponseData<GetIdeasListResponseData>> GetSpaceTypesWithActiveIdeas(PagingInfoRequestData data)
        {
            // The token is read inside the lambda, so it is fetched only when GetApiResponse
            // invokes the delegate, not when this method is entered.
            return await ApiUtils.GetApiResponse<GetIdeasListResponseData>(() => _ideaAPI.GetSpaceTypesWithActiveIdeas(_authenticationService.GetAuthToken(), data));
        }

        public async Task<DefaultResponseData<GetIdeasForSpaceTypeResponseData>> GetIdeasForSpaceType(SpaceTypeRequestData data)
        {
            return await ApiUtils.GetApiResponse<GetIdeasForSpaceTypeResponseData>(() => _ideaAPI.GetIdeasForSpaceType(_authenticationService.GetAuthToken(), data));
        }

        public async Task<DefaultResponseData<GetFavoriteIdeasResponseData>> GetFavoriteIdeas(PagingInfoRequestData data)
        {
            return await ApiUtils.GetApiResponse<GetFavoriteIdeasResponseData>(() => _ideaAPI.GetFavoriteIdeas(_authenticationService.GetAuthToken(), data));
        }

        /// <summary>
        /// Mark and unmark take the same request type and differ only in the endpoint they call.
        /// </summary>
        public async Task<DefaultResponseData<ResultResponseData>> MarkIdeaAsFavorite(FavoriteIdeaRequestData data)
        {
            return await ApiUtils.GetApiResponse<ResultResponseData>(() => _ideaAPI.MarkIdeaAsFavorite(_authenticationService.GetAuthToken(), data));
        }

        public async Task<DefaultResponseData<ResultResponseData>> UnmarkIdeaAsFavorite(FavoriteIdeaRequestData data)
        {
            return await ApiUtils.GetApiResponse<ResultResponseData>(() => _ideaAPI.UnmarkIdeaAsFavorite(_authenticationService.GetAuthToken(), data));
        }

        /// <summary>
        /// Project operations take a plain id string instead of a request object.
        /// </summary>
        public async Task<DefaultResponseData<GetProjectResponseData>> GetProject(string projectId)
        {
            return await ApiUtils.GetApiResponse<GetProjectResponseData>(() => _ideaAPI.GetProject(_authenticationService.GetAuthToken(), projectId));
        }

        /// <summary>
        /// Projects are listed by a property id, not by a project id.
        /// </summary>
        public async Task<DefaultResponseData<GetProjectsResponseData>> GetProjects(string propertyId)
        {
            return await ApiUtils.GetApiResponse<GetProjectsResponseData>(() => _ideaAPI.GetProjects(_authenticationService.GetAuthToken(),propertyId));
        }

        public async Task<DefaultResponseData<ResultResponseData>> RemoveProject(string projectId)
        {
            return await ApiUtils.GetApiResponse<ResultResponseData>(() => _ideaAPI.RemoveProject(_authenticationService.GetAuthToken(), projectId));
        }

        /// <summary>
        /// The same SaveProjectData type is both sent and expected back, so the response message
        /// has the request's shape.
        /// </summary>
        public async Task<DefaultResponseData<SaveProjectData>> SaveProject(SaveProjectData data)
        {
            return await ApiUtils.GetApiResponse<SaveProjectData>(() => _ideaAPI.SaveProject(_authenticationService.GetAuthToken(), data));
        }

        /// <summary>
        /// Media is attached through its own endpoint, separate from SaveProject.
        /// </summary>
        public async Task<DefaultResponseData<AddMediaToProjectResponseData>> AddMedia(IdeaMediaData data)
        {
            return await ApiUtils.GetApiResponse<AddMediaToProjectResponseData>(() => _ideaAPI.AddMedia(_authenticationService.GetAuthToken(), data));
        }
    }
}
