/*
 * Declares the backend's reference-data endpoints (categories, provider types, property types and
 * space types) as a Refit interface. Each call returns its payload inside DefaultResponseData.
 * Only the methods with an Authorization parameter send a token; the rest go out with just the
 * shared content-type header.
 */
using System;
using System.Threading.Tasks;
using Refit;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Models.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("Content-Type: application/json; charset=utf-8")]
    public interface IStaticDataAPI
    {
        /// <summary>
        /// Returns every category with no filter argument, unlike GetCategories, which narrows the
        /// list by provider type through its route.
        /// </summary>
        [Get("/api/data/allCategories")]
        Task<DefaultResponseData<CategoryResponseData>> GetAllCategoriesAsync();

        [Post("/api/data/getHomeWizardProviderTypes")]
        Task<DefaultResponseData<ProviderTypeResponseData>> GetHomeWizardProviderTypesAsync([Header("Authorization")] string authToken);

        /// <summary>
        /// Sent as POST but takes no arguments, so the request carries neither a body nor a token.
        /// </summary>
        [Post("/api/data/getMyProsProviderTypes")]
        Task<DefaultResponseData<ProviderTypeResponseData>> GetMyProsProviderTypesAsync();

		[Get("/api/data/getAllProviderTypes")]
		Task<DefaultResponseData<ProviderTypeResponseData>> GetAllProviderTypesAsync();

		[Get("/api/data/getAllProviderTypesWithCategories")]
		Task<DefaultResponseData<ProviderTypeWithCategoriesResponseData>> GetAllProviderTypesWithCategoriesAsync();

        [Post("/api/data/propertyTypes")]
        Task<DefaultResponseData<GetPropertyTypesResponseData>> GetAllPropertyTypes([Header("Authorization")] string authToken);

        /// <summary>
        /// This call and the home-space call below deserialize into the same
        /// GetSpaceTypesResponseData shape and differ only in route.
        /// </summary>
        [Post("/api/data/spaceTypes")]
        Task<DefaultResponseData<GetSpaceTypesResponseData>> GetAllSpaceTypes([Header("Authorization")] string authToken);

        [Post("/api/data/homeSpaceTypes")]
        Task<DefaultResponseData<GetSpaceTypesResponseData>> GetAllHomeSpaceTypes([Header("Authorization")] string authToken);

        /// <summary>
        /// Gets categories by providerTypeId
        /// </summary>
        /// <returns>The categories.</returns>
        /// <param name="providerTypeId">Provider type identifier.</param>
        [Get("/api/data/categoriesByProviderTypeId/{providerTypeId}")]
        Task<DefaultResponseData<CategoryResponseData>> GetCategories(string providerTypeId);
    }
}
