/*
 * Fetches lookup lists such as categories, provider types, property types and space types once,
 * and keeps them in static fields for the life of the process, shared by every instance. Each
 * getter checks its own field and calls the API only while that field is null, storing the list
 * only when the status is STATUS_OK. A thrown exception is written to the console, and both it and
 * a non-OK status leave the field null, so the getter returns null and the next call tries again.
 * Getters that take an auth token use it only for the fetch that fills the cache. GetAllUsStates
 * and GetCategories bypass the cache.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Services
{
    public class StaticDataService : IStaticDataService
    {
        /// <summary>
        /// Instance field while the caches are static: a new instance gets its own API object from
        /// ApiClient, but it sees lists filled by earlier instances.
        /// </summary>
        private readonly IStaticDataAPI staticDataAPI;

        /// <summary>
        /// Null means not fetched yet or the last fetch failed; an empty list counts as loaded and
        /// is never fetched again.
        /// </summary>
        private static List<Category> categories;
        private static List<ProviderType> homeWizardProviderTypes;
        private static List<ProviderType> myprosProviderTypes;
        private static List<ProviderType> allProviderTypes;
        private static List<ProviderTypeWithCategories> allProviderTypesWithCategories;
        private static List<PropertyType> allPropertyTypes;
        private static List<SpaceType> allHomeSpaceTypes;
        private static List<SpaceType> allSpaceTypes;

        public StaticDataService()
        {
            staticDataAPI = ApiClient.Instance.StaticDataApi();

		}

        public async Task<List<Category>> GetAllCategories()
        {
            // Only a null field triggers a request, so once any list is stored, even an empty one,
            // this method never calls the API again.
            if (categories == null)
            {
                try
                {
                    var response = await staticDataAPI.GetAllCategoriesAsync();

                    // If the status is not OK, or the response carries a null Categories list, the
                    // field stays null and is returned as null, and the next call retries.
                    if (response.Status == ResponseStatus.STATUS_OK)
                    {
                        categories = response.Message.Categories;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is not passed on: its message is printed and the caller gets
                    // the still-null field instead of an error.
                    System.Console.Write(ex.Message);
                }
            }

            return categories;
        }

        public async Task<List<ProviderType>> GetHomeWizardProviderTypes(string authToken)
        {
            // The cache ignores the token. Whichever token fills it first decides the contents,
            // and later calls with another token get the same list without a request. For example,
            // if user A loads the list, user B's later call returns A's list.
            if (homeWizardProviderTypes == null)
            {
                try
                {
                    var response = await staticDataAPI.GetHomeWizardProviderTypesAsync(authToken);

                    if (response.Status == ResponseStatus.STATUS_OK)
                    {
                        homeWizardProviderTypes = response.Message.ProviderTypes;
                    }
                }
                catch (Exception ex)
                {
                    System.Console.Write(ex.Message);
                }
            }

            return homeWizardProviderTypes;
        }

        public async Task<List<ProviderType>> GetMyProsProviderTypes()
        {
            if (myprosProviderTypes == null)
            {

                try
                {
                    // Unlike GetHomeWizardProviderTypes, this request carries no token.
                    var response = await staticDataAPI.GetMyProsProviderTypesAsync();

                    if (response.Status == ResponseStatus.STATUS_OK)
                    {
                        myprosProviderTypes = response.Message.ProviderTypes;
                    }
                }

                catch (Exception ex)
                {
                    System.Console.Write(ex.Message);
                }

            }

            return myprosProviderTypes;
        }

        public async Task<List<ProviderType>> GetAllProviderTypes()
        {
            // Cached separately from homeWizardProviderTypes and myprosProviderTypes, so filling
            // one of these lists never fills another.
            if (allProviderTypes == null)
            {

                try
                {
                    var response = await staticDataAPI.GetAllProviderTypesAsync();

                    if (response.Status == ResponseStatus.STATUS_OK)
                    {
                        allProviderTypes = response.Message.ProviderTypes;
                    }
                }

                catch (Exception ex)
                {
                    System.Console.Write(ex.Message);
                }

            }

            return allProviderTypes;
        }

        public async Task<List<ProviderTypeWithCategories>> GetAllProviderTypesWithCategories()
        {
            if (allProviderTypesWithCategories == null)
            {

                try
                {
                    var response = await staticDataAPI.GetAllProviderTypesWithCategoriesAsync();

                    if (response.Status == ResponseStatus.STATUS_OK)
                    {
                        // Reads response.Message.ProviderTypes like the plain provider type
                        // getters, but this list holds ProviderTypeWithCategories items.
                        allProviderTypesWithCategories = response.Message.ProviderTypes;
                    }
                }

                catch (Exception ex)
                {
                    System.Console.Write(ex.Message);
                }

            }

            return allProviderTypesWithCategories;
        }

        public async Task<List<PropertyType>> GetAllPropertyTypes(string authToken)
        {
            if (allPropertyTypes == null)
            {
                try
                {
                    // The API methods from here on have no Async suffix but are awaited the same
                    // way and follow the same cache rules.
                    var response = await staticDataAPI.GetAllPropertyTypes(authToken);

                    if (response.Status == ResponseStatus.STATUS_OK)
                    {
                        allPropertyTypes = response.Message.PropertyTypes;
                    }
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
            }

            return allPropertyTypes;
        }

        public async Task<List<SpaceType>> GetAllSpaceTypes(string authToken)
        {
            // allSpaceTypes and allHomeSpaceTypes are separate caches, so a filled one says
            // nothing about the other.
            if (allSpaceTypes == null)
            {
                try
                {
                    var response = await staticDataAPI.GetAllSpaceTypes(authToken);

                    if (response.Status == ResponseStatus.STATUS_OK)
                    {
                        allSpaceTypes = response.Message.SpaceTypes;
                    }
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
            }

            return allSpaceTypes;
        }

        public async Task<List<SpaceType>> GetAllHomeSpaceTypes(string authToken)
        {
            if (allHomeSpaceTypes == null)
            {
                try
                {
                    // Fetches home space types through their own API call, even when allSpaceTypes
                    // is already loaded.
                    var response = await staticDataAPI.GetAllHomeSpaceTypes(authToken);

                    if (response.Status == ResponseStatus.STATUS_OK)
                    {
                        allHomeSpaceTypes = response.Message.SpaceTypes;
                    }
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
            }

            return allHomeSpaceTypes;
        }

        public List<ElsariaTuple<string, string>> GetAllUsStates(){
            // No API call and no cache: the list comes from ViewConstants, so it is available even
            // when the API cannot be reached.
            return ViewConstants.UsStates;
        }
		public async Task<DefaultResponseData<CategoryResponseData>> GetCategories(string providerTypeId){
            // Not cached and sent without a token: every call reaches the API through
            // ApiUtils.GetApiResponse, and the caller gets the wrapped response rather than a bare
            // list.
            return await ApiUtils.GetApiResponse(() => { return staticDataAPI.GetCategories(providerTypeId);});
		}
    }
}
