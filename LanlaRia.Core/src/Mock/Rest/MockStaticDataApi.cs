/*
 * Serves the static-data interface entirely from JSON text held in the code. Each implemented
 * method waits about one second, then uses Newtonsoft.Json to turn a fixed string into the
 * response wrapper type the interface declares. The class has no fields, and no method reads its
 * arguments, so calls can run in any order or at the same time and always give equal data. Every
 * call parses its string again, so each caller gets new objects it can change without affecting
 * later calls. The one method that takes a provider type id is not implemented and throws instead.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Refit;

using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Rest.Interfaces;

namespace LanlaRia.Core.Mock.Rest
{
    /// <summary>
    /// Every payload has status "ok" and puts its list under "message", so code that branches on
    /// the status or reads the message only ever sees the success shape from this class.
    /// </summary>
    public class MockStaticDataApi : IStaticDataAPI
    {
        /// <summary>
        /// Nothing is cached or prepared here because each payload lives inside its own method.
        /// </summary>
        public MockStaticDataApi()
        {
        }

        /// <summary>
        /// Returns three categories, each with an empty importNames array. None of their ids match
        /// any provider type id in this class, so categories and provider types cannot be joined by
        /// id.
        /// </summary>
        public async Task<DefaultResponseData<CategoryResponseData>> GetAllCategoriesAsync()
        {
            // Because the delay is awaited, the method first hands control back to the caller, and
            // the task finishes about one second later rather than already complete. Loading and
            // waiting paths in callers therefore run just as they would for a slow response.
            await Task.Delay(TimeSpan.FromSeconds(1));
            // This is a verbatim string, so each doubled quote is one quote character in the JSON.
            // Edits to the payload must keep that doubling, or the C# string ends early and the
            // file no longer compiles.
            return JsonConvert.DeserializeObject<DefaultResponseData<CategoryResponseData>>(@"{
  ""status"": ""ok"",
  ""message"": {
    ""categories"": [
      {
        ""categoryId"": ""15f20bd7-e6fc-11e6-b2a7-21a006c93b43"",
        ""name"": ""Builders"",
        ""importNames"": []
      },
      {
        ""categoryId"": ""15f20bd7-e6fc-11e6-b2a7-21a006c93b41"",
        ""name"": ""Electricians"",
        ""importNames"": []
      },
      {
       ""categoryId"": ""15f20bd7-e6fc-11e6-b2a7-21a006c93b42"",
        ""name"": ""Plumbers"",
        ""importNames"": []
      }
    ]
  }
}");
        }
        

        /// <summary>
        /// The token parameter is never read, so any value, including null or an empty string,
        /// gives the same four provider types. The Refit header attribute only matches the
        /// interface signature and has no effect on this call.
        /// </summary>
        public async Task<DefaultResponseData<ProviderTypeResponseData>> GetHomeWizardProviderTypesAsync([Header ("X-Auth-Token")] string authToken)
        {
            // The delay runs before parsing, so a payload that fails to parse raises its error
            // only after the one-second wait.
            await Task.Delay(TimeSpan.FromSeconds(1));
            // The four entries use the same ids and codes as their matches in the longer
            // provider-type lists below. For example, provider.builder is id ...b41 in all three
            // lists, so a caller can look up an entry from this list in those by either id or
            // code.
            return JsonConvert.DeserializeObject<DefaultResponseData<ProviderTypeResponseData>>(@"{
  ""status"": ""ok"",
  ""message"": {
    ""providerTypes"": [
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b41"",
        ""code"": ""provider.builder"",
        ""description"": ""Builder""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b42"",
        ""code"": ""provider.electrician"",
        ""description"": ""Electrician""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b43"",
        ""code"": ""provider.handyman"",
        ""description"": ""Handyman""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b44"",
        ""code"": ""provider.plumber"",
        ""description"": ""Plumber""
      }
      ]
  }
}");
        }

        public async Task<DefaultResponseData<ProviderTypeResponseData>> GetMyProsProviderTypesAsync()
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // This list adds architect (...b40) and gardener (...b45) to the four entries above,
            // six in all. The order does not follow id order: gardener, ...b45, sits before
            // handyman, ...b43. Code that needs id order must sort the list itself.
            return JsonConvert.DeserializeObject<DefaultResponseData<ProviderTypeResponseData>>(@"{
  ""status"": ""ok"",
  ""message"": {
    ""providerTypes"": [
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b40"",
        ""code"": ""provider.architect"",
        ""description"": ""Architect""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b41"",
        ""code"": ""provider.builder"",
        ""description"": ""Builder""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b42"",
        ""code"": ""provider.electrician"",
        ""description"": ""Electrician""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b45"",
        ""code"": ""provider.gardener"",
        ""description"": ""Gardener""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b43"",
        ""code"": ""provider.handyman"",
        ""description"": ""Handyman""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b44"",
        ""code"": ""provider.plumber"",
        ""description"": ""Plumber""
      }
      ]
  }
}");
        }

        /// <summary>
        /// As elsewhere, the token is ignored. The result is always the same four property types.
        /// </summary>
        public async Task<DefaultResponseData<GetPropertyTypesResponseData>> GetAllPropertyTypes([Header ("X-Auth-Token")] string authToken)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // The list order gives ids ending a1, a3, a2, a4, so the position of a property type
            // in this list is not its id order.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetPropertyTypesResponseData>>("{\"status\":\"ok\",\"message\":{\"propertyTypes\":[{\"propertyTypeId\":\"8532513f-ae66-4761-9773-ffd0a41828a1\",\"code\":\"property.primary\"},{\"propertyTypeId\":\"8532513f-ae66-4761-9773-ffd0a41828a3\",\"code\":\"property.secondary\"},{\"propertyTypeId\":\"8532513f-ae66-4761-9773-ffd0a41828a2\",\"code\":\"property.vacation\"},{\"propertyTypeId\":\"8532513f-ae66-4761-9773-ffd0a41828a4\",\"code\":\"property.investment\"}]}}");
        }

        /// <summary>
        /// This method takes no token, unlike the home-wizard and property-type methods, yet it
        /// returns the longest provider-type list here.
        /// </summary>
        public async Task<DefaultResponseData<ProviderTypeResponseData>> GetAllProviderTypesAsync()
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // This list has seven entries: the six from the list above plus pool (...b46), with
            // the same id for each shared code. Pool, ...b46, sits before plumber, ...b44, so the
            // order again does not follow the ids.
            return JsonConvert.DeserializeObject<DefaultResponseData<ProviderTypeResponseData>>(@"{
  ""status"": ""ok"",
  ""message"": {
    ""providerTypes"": [
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b40"",
        ""code"": ""provider.architect"",
        ""description"": ""Architect""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b41"",
        ""code"": ""provider.builder"",
        ""description"": ""Builder""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b42"",
        ""code"": ""provider.electrician"",
        ""description"": ""Electrician""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b45"",
        ""code"": ""provider.gardener"",
        ""description"": ""Gardener""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b43"",
        ""code"": ""provider.handyman"",
        ""description"": ""Handyman""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b46"",
        ""code"": ""provider.pool"",
        ""description"": ""Pool""
      },
      {
        ""providerTypeId"": ""16f20bd7-e6fc-11e6-b2a7-21a006c93b44"",
        ""code"": ""provider.plumber"",
        ""description"": ""Plumber""
      }
      ]
  }
}");
        }

        public async Task<DefaultResponseData<GetSpaceTypesResponseData>> GetAllSpaceTypes([Header ("X-Auth-Token")] string authToken)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Returns 25 space types. Only Bedrooms and Bathrooms have multipleAllowed true, both
            // with defaultTotal 3. Kitchen has defaultTotal 1 even though multipleAllowed is
            // false, so the two fields vary independently, and the other 22 have defaultTotal 0.
            // The code values are display text with spaces, capitals and "&", so any match on code
            // must use the exact strings.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetSpaceTypesResponseData>>("{\"status\":\"ok\",\"message\":{\"spaceTypes\":[{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a9\",\"code\":\"Bedrooms\",\"defaultTotal\":3,\"multipleAllowed\":true},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a3\",\"code\":\"Bathrooms\",\"defaultTotal\":3,\"multipleAllowed\":true},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a1\",\"code\":\"Living room\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a5\",\"code\":\"Kitchen\",\"defaultTotal\":1,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a0\",\"code\":\"Dining room\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a1\",\"code\":\"Home office\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a4\",\"code\":\"Staircase\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a5\",\"code\":\"Basement\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a4\",\"code\":\"Garage & shed\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a2\",\"code\":\"Lawn & garden\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a6\",\"code\":\"Roof\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a7\",\"code\":\"Laundry room\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a8\",\"code\":\"Driveway\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a6\",\"code\":\"Water systems\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a3\",\"code\":\"Outdoor living\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a2\",\"code\":\"Pool\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a7\",\"code\":\"Heating\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a8\",\"code\":\"AC\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821ab\",\"code\":\"Entryway\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821ac\",\"code\":\"Halls\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a9\",\"code\":\"Baby/Nursery\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821ae\",\"code\":\"Home Gym\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821af\",\"code\":\"Storage & Closets\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821ad\",\"code\":\"Home Bar\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821aa\",\"code\":\"Kids\",\"defaultTotal\":0,\"multipleAllowed\":false}]}}");
        }

        public async Task<DefaultResponseData<GetSpaceTypesResponseData>> GetAllHomeSpaceTypes([Header ("X-Auth-Token")] string authToken)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // This gives the first 18 entries of the full space-type list, with the same ids,
            // values and order, ending at AC. It leaves out the seven from Entryway to Kids, so
            // every id here also appears in the full list but not the other way round.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetSpaceTypesResponseData>>("{\"status\":\"ok\",\"message\":{\"spaceTypes\":[{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a9\",\"code\":\"Bedrooms\",\"defaultTotal\":3,\"multipleAllowed\":true},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a3\",\"code\":\"Bathrooms\",\"defaultTotal\":3,\"multipleAllowed\":true},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a1\",\"code\":\"Living room\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a5\",\"code\":\"Kitchen\",\"defaultTotal\":1,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a0\",\"code\":\"Dining room\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a1\",\"code\":\"Home office\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a4\",\"code\":\"Staircase\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a5\",\"code\":\"Basement\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a4\",\"code\":\"Garage & shed\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a2\",\"code\":\"Lawn & garden\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a6\",\"code\":\"Roof\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a7\",\"code\":\"Laundry room\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a8\",\"code\":\"Driveway\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a6\",\"code\":\"Water systems\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a3\",\"code\":\"Outdoor living\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a2\",\"code\":\"Pool\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a7\",\"code\":\"Heating\",\"defaultTotal\":0,\"multipleAllowed\":false},{\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a8\",\"code\":\"AC\",\"defaultTotal\":0,\"multipleAllowed\":false}]}}");
        }

        public Task<DefaultResponseData<CategoryResponseData>> GetCategories(string providerTypeId)
        {
            // The method is not async, so this exception is raised during the call itself, before
            // any task exists. Code that starts several calls and awaits them later, for example
            // by building a list of tasks, meets the exception while building that list, not at
            // the await.
            throw new NotSupportedException();
        }

        public async Task<DefaultResponseData<ProviderTypeWithCategoriesResponseData>> GetAllProviderTypesWithCategoriesAsync()
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Four provider types. The appraiser entry has no "categories" key, so Newtonsoft.Json
            // leaves that property at whatever default the model type gives it. Architect lists 9
            // categories, cabinets 7 and carpenter 4, which makes 20 entries but only 15 distinct
            // category ids. For example, Bathroom Remodeling appears under both architect and
            // cabinets, so merging every category into one list produces duplicates. These
            // provider ids, such as ...2cc3 for provider.architect, differ from the ...b40 used
            // for that code by the other provider-type methods. Joining results across methods
            // therefore has to go by code.
            return JsonConvert.DeserializeObject<DefaultResponseData<ProviderTypeWithCategoriesResponseData>>("{ \"status\": \"ok\", \"message\": { \"providerTypes\": [ { \"code\": \"provider.appriaser\", \"providerTypeId\": \"34c28316-b551-11e6-b7f0-5907ed2d2cc2\", \"description\": \"Appraiser\" }, { \"code\": \"provider.architect\", \"providerTypeId\": \"34c28316-b551-11e6-b7f0-5907ed2d2cc3\", \"description\": \"Architect\", \"categories\": [ { \"categoryId\": \"419b3f8a-b4ab-11e7-9e6f-fd7e1d571b19\", \"name\": \"Additions & Remodels\" }, { \"categoryId\": \"41a0bdcf-b4ab-11e7-9e6f-3936d4c6169c\", \"name\": \"Remodels\" }, { \"categoryId\": \"41a0bdd5-b4ab-11e7-9e6f-91e3844709d4\", \"name\": \"Architects, Builders & Engineers\" }, { \"categoryId\": \"41a10bfe-b4ab-11e7-9e6f-49d7ba600b86\", \"name\": \"Bathroom Remodeling\" }, { \"categoryId\": \"41a13313-b4ab-11e7-9e6f-b5d8f318f59b\", \"name\": \"Home Construction\" }, { \"categoryId\": \"41a1f67e-b4ab-11e7-9e6f-a909351f1499\", \"name\": \"Decorators & Designers\" }, { \"categoryId\": \"41a1f682-b4ab-11e7-9e6f-9d151ba932c2\", \"name\": \"Decks, Porches & Patios\" }, { \"categoryId\": \"41a5784b-b4ab-11e7-9e6f-ebdf80117245\", \"name\": \"Green Home Improvement Projects\" }, { \"categoryId\": \"41a5ed8b-b4ab-11e7-9e6f-7d6528d6ed7a\", \"name\": \"Kitchen Remodeling\" } ] }, { \"code\": \"provider.cabinets\", \"providerTypeId\": \"34c28316-b551-11e6-b7f0-5907ed2d2cc4\", \"description\": \"Cabinets/Countertop Professional\", \"categories\": [ { \"categoryId\": \"41a10bfe-b4ab-11e7-9e6f-49d7ba600b86\", \"name\": \"Bathroom Remodeling\" }, { \"categoryId\": \"41a13314-b4ab-11e7-9e6f-e562d0acc045\", \"name\": \"Cabinets\" }, { \"categoryId\": \"41a13317-b4ab-11e7-9e6f-afd791363185\", \"name\": \"Carpentry & Woodworking\" }, { \"categoryId\": \"41a1f67f-b4ab-11e7-9e6f-27b7475a4016\", \"name\": \"Countertops\" }, { \"categoryId\": \"41a3cb6e-b4ab-11e7-9e6f-4d9a6c1b8ec5\", \"name\": \"Painting & Staining\" }, { \"categoryId\": \"41a52a20-b4ab-11e7-9e6f-175c41cbdb15\", \"name\": \"Roofing & Gutters\" }, { \"categoryId\": \"41a5ed8b-b4ab-11e7-9e6f-7d6528d6ed7a\", \"name\": \"Kitchen Remodeling\" } ] }, { \"code\": \"provider.carpenter\", \"providerTypeId\": \"34c28316-b551-11e6-b7f0-5907ed2d2cc5\", \"description\": \"Carpenter\", \"categories\": [ { \"categoryId\": \"41a13314-b4ab-11e7-9e6f-e562d0acc045\", \"name\": \"Cabinets\" }, { \"categoryId\": \"41a13317-b4ab-11e7-9e6f-afd791363185\", \"name\": \"Carpentry & Woodworking\" }, { \"categoryId\": \"41a1f682-b4ab-11e7-9e6f-9d151ba932c2\", \"name\": \"Decks, Porches & Patios\" }, { \"categoryId\": \"41a35628-b4ab-11e7-9e6f-d9a4dbc5ec67\", \"name\": \"Handyman Services\" } ] }    ]  }}");
        }
    }
}
