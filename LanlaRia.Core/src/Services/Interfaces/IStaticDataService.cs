using System.Collections.Generic;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Services.Interfaces
{
	/// <summary>
	/// Contract for lookup lists used to build pickers and wizards. Some calls take an auth token
	/// explicitly rather than relying on session state, so a caller needs a valid token before it
	/// can load them.
	/// </summary>
	public interface IStaticDataService
	{
		/// <summary>
		/// Gets a list of categories for the home domain.
		/// </summary>
		/// <returns>The all categories.</returns>
		Task<List<Category>> GetAllCategories();

		/// <summary>
		/// Gets the provider types for the homewizard.
		/// </summary>
		/// <returns>The home wizard provider types.</returns>
		/// <param name="authToken">The auth token to use for looking up the automotie provider type.</param>
		Task<List<ProviderType>> GetHomeWizardProviderTypes(string authToken);

		/// <summary>
		/// Gets the provider type for my pros.
		/// </summary>
		/// <returns>myPros provider types.</returns>
		Task<List<ProviderType>> GetMyProsProviderTypes();

		/// <summary>
		/// Gets a list of provider types.
		/// </summary>
		/// <returns>The all provider types.</returns>
		Task<List<ProviderType>> GetAllProviderTypes();

		/// <summary>
		/// Gets a list provider types with their categories.
		/// </summary>
		/// <returns>The all provider types with categories.</returns>
		Task<List<ProviderTypeWithCategories>> GetAllProviderTypesWithCategories();

		/// <summary>
		/// Gets all US states.
		/// </summary>
		/// <returns>The all US states.</returns>
		List<ElsariaTuple<string, string>> GetAllUsStates();

		/// <summary>
		/// Gets all property types.
		/// </summary>
		/// <returns>The all property types.</returns>
		/// <param name="authToken">The auth token to use for looking up the automotive property type unique identifier.</param>
		Task<List<PropertyType>> GetAllPropertyTypes(string authToken);

		/// <summary>
		/// Gets all space types
		/// </summary>
		/// <returns>The all space types.</returns>
		/// <param name="authToken">The auth token to use for looking up the automotive property type unique identifier.</param>
		Task<List<SpaceType>> GetAllSpaceTypes(string authToken);

		/// <summary>
		/// Gets all home space types
		/// </summary>
		/// <returns>The all space types.</returns>
		/// <param name="authToken">The auth token to use for looking up the automotive property type unique identifier.</param>
		Task<List<SpaceType>> GetAllHomeSpaceTypes(string authToken);

		/// <summary>
		/// Gets the categories for a provider type.
		/// </summary>
		/// <returns>The categories.</returns>
		/// <param name="providerTypeId">Provider type identifier.</param>
		Task<DefaultResponseData<CategoryResponseData>> GetCategories(string providerTypeId);
	}
}
