/*
 * Declares the lookup endpoints for categories, provider types, property types and space types as
 * a Refit interface; every method is a GET whose result comes wrapped in DefaultResponseData. Only
 * the home-wizard provider types and the three property and space type calls send an X-Auth-Token
 * header, while the other five send none.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using Refit;

namespace LanlaRia.Core.Rest.Interfaces
{
	[Headers("User-Agent: :request:")]
	public interface IStaticDataAPI
	{
		[Get("/v1/pro/category/all")]
		Task<DefaultResponseData<CategoryResponseData>> GetAllCategoriesAsync();

		[Get("/v1/providertypes/wizard")]
		Task<DefaultResponseData<ProviderTypeResponseData>> GetHomeWizardProviderTypesAsync([Header("X-Auth-Token")] string authToken);

		[Get("/v1/providertypes/mypros")]
		Task<DefaultResponseData<ProviderTypeResponseData>> GetMyProsProviderTypesAsync();

		[Get("/v1/providertypes/all")]
		Task<DefaultResponseData<ProviderTypeResponseData>> GetAllProviderTypesAsync();

		[Get("/v1/providertypes/all/withcategories")]
		Task<DefaultResponseData<ProviderTypeWithCategoriesResponseData>> GetAllProviderTypesWithCategoriesAsync();

		[Get("/v1/property/propertytypes")]
		Task<DefaultResponseData<GetPropertyTypesResponseData>> GetAllPropertyTypes([Header("X-Auth-Token")] string authToken);

		[Get("/v1/property/spacetypes")]
		Task<DefaultResponseData<GetSpaceTypesResponseData>> GetAllSpaceTypes([Header("X-Auth-Token")] string authToken);

		[Get("/v1/property/spacetypes/homewizard")]
		Task<DefaultResponseData<GetSpaceTypesResponseData>> GetAllHomeSpaceTypes([Header("X-Auth-Token")] string authToken);

		/// <summary>
		/// Returns the same CategoryResponseData as GetAllCategoriesAsync but for the one provider
		/// type named in the route placeholder.
		/// </summary>
		[Get("/v1/pro/category/providerType/{providerTypeId}")]
		Task<DefaultResponseData<CategoryResponseData>> GetCategories(string providerTypeId);

	}
}
