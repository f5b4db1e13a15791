/*
 * Stands in for the ideas and projects REST client by implementing IIdeasAPI without any network
 * traffic. Every method follows the same two steps: it waits one second with Task.Delay so callers
 * see a realistic asynchronous pause, then it builds its result by deserializing a fixed JSON
 * string with Newtonsoft.Json into the DefaultResponseData wrapper type the interface declares.
 * Because the JSON text is a constant inside each method, the reply never depends on the token,
 * identifiers or request bodies passed in. The class keeps no state between calls, so its methods
 * can be called in any order or side by side.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using Refit;
using Newtonsoft.Json;
using LanlaRia.Core.Models.Ideas;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;

namespace LanlaRia.Core.Mock.Rest
{
    /// <summary>
    /// Can replace any other IIdeasAPI implementation wherever code depends on the interface. Each
    /// call deserializes a new object, so a caller may change a result without affecting what later
    /// calls return.
    /// </summary>
    public class MockIdeasAPI : IIdeasAPI
    {
        /// <summary>
        /// Parameterless constructor with no setup; the class has no fields, so every instance
        /// behaves identically.
        /// </summary>
        public MockIdeasAPI()
        {
        }

        /// <summary>
        /// Returns the favourite ideas page; the paging body cannot change the result because the
        /// JSON source is fixed.
        /// </summary>
        public async Task<DefaultResponseData<GetFavoriteIdeasResponseData>> GetFavoriteIdeas([Header("X-Auth-Token")] string authToken,[Body] PagingInfoRequestData data)
        {
            // The delay is awaited before deserializing so that a caller's loading state is
            // exercised. Task.Delay does not block, so the calling thread is released while
            // waiting.
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The generic argument must match the interface's return type exactly. Whatever
            // Newtonsoft produces from the string is handed to the caller, with no checks or
            // defaults added here.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetFavoriteIdeasResponseData>>("");
        }

        /// <summary>
        /// Uses the same delay-then-deserialize pattern as GetFavoriteIdeas, typed to the
        /// space-type ideas response; the SpaceTypeRequestData body has no influence on the
        /// outcome.
        /// </summary>
        public async Task<DefaultResponseData<GetIdeasForSpaceTypeResponseData>> GetIdeasForSpaceType([Header("X-Auth-Token")] string authToken, [Body] SpaceTypeRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            return JsonConvert.DeserializeObject<DefaultResponseData<GetIdeasForSpaceTypeResponseData>>("");
        }

        /// <summary>
        /// projectId is not used to select data, so requests for different projects produce the
        /// same result contents.
        /// </summary>
        public async Task<DefaultResponseData<GetProjectResponseData>> GetProject([Header("X-Auth-Token")] string authToken, string projectId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            return JsonConvert.DeserializeObject<DefaultResponseData<GetProjectResponseData>>("");
        }

        /// <summary>
        /// Returns a fixed project list; propertyId does not filter it.
        /// </summary>
        public async Task<DefaultResponseData<GetProjectsResponseData>> GetProjects([Header("X-Auth-Token")] string authToken, string propertyId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The JSON mirrors the server envelope: a "status" string and a "message" object.
            // Inside message there is a "favourite" entry, holding an idea plus its media URLs,
            // and a "projects" array of three entries. Each entry pairs a "project" record (ids,
            // name, space type, currency, created and lastUpdated as millisecond timestamps) with
            // a "urls" object. Only the third project carries "notes", so the model must accept
            // that member being absent. With default serializer settings, Newtonsoft skips members
            // it cannot match, so renaming a model property quietly leaves it at its default.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetProjectsResponseData>>("{\"status\":\"ok\",\"message\":{\"favourite\":{\"idea\":{\"ideaId\":\"b4a84a08-05d9-11e8-ba18-c556b070ded3\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a9\",\"caption\":\"A Bedroom\",\"imageId\":\"b51fc3f9-05d9-11e8-ba18-45712f3814b3\",\"keywords\":\"bedroom\",\"active\":true},\"favouriteUrl\":{\"id\":\"b51fc3f9-05d9-11e8-ba18-45712f3814b3\",\"requestId\":\"b4a84a08-05d9-11e8-ba18-c556b070ded3\",\"signedUrl\":\"https://media-dev.example/images/b51fc3f9-05d9-11e8-ba18-45712f3814b3/b51fc3f9-05d9-11e8-ba18-45712f3814b3?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181112T115703Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181112%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/b51fc3f9-05d9-11e8-ba18-45712f3814b3/b51fc3f9-05d9-11e8-ba18-45712f3814b3?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181112T115703Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181112%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/b51fc3f9-05d9-11e8-ba18-45712f3814b3\"}},\"projects\":[{\"project\":{\"projectId\":\"c8f6413e-e33a-11e8-8425-d772f47166c2\",\"propertyId\":\"9acdc1b7-d39a-11e8-b2e4-d5c43821366b\",\"name\":\"Bedroom dramas\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a9\",\"currency\":\"USD\",\"created\":1541670225399,\"createdBy\":\"2e6e1244-9a40-11e8-afdc-47d49a9dec90\",\"lastUpdated\":1541670225399,\"lastUpdatedBy\":\"2e6e1244-9a40-11e8-afdc-47d49a9dec90\"},\"urls\":{\"id\":\"c432eccd-e33a-11e8-8425-293faab8b2c4\",\"requestId\":\"c8f6413e-e33a-11e8-8425-d772f47166c2\",\"signedUrl\":\"https://media-dev.example/images/c432eccd-e33a-11e8-8425-293faab8b2c4/c432eccd-e33a-11e8-8425-293faab8b2c4?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181112T115703Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=ACCESS_KEY_ID%2F20181112%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/c432eccd-e33a-11e8-8425-293faab8b2c4/c432eccd-e33a-11e8-8425-293faab8b2c4?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181112T115703Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=ACCESS_KEY_ID%2F20181112%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/c432eccd-e33a-11e8-8425-293faab8b2c4\"}},{\"project\":{\"projectId\":\"02b99783-e26d-11e8-a929-113fb5e560de\",\"propertyId\":\"9acdc1b7-d39a-11e8-b2e4-d5c43821366b\",\"name\":\"Ad hoc\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a5\",\"currency\":\"USD\",\"created\":1541581845983,\"createdBy\":\"2e6e1244-9a40-11e8-afdc-47d49a9dec90\",\"lastUpdated\":1541581845983,\"lastUpdatedBy\":\"2e6e1244-9a40-11e8-afdc-47d49a9dec90\"},\"urls\":{\"id\":\"faccc882-e26c-11e8-a929-c7c1d304f24f\",\"requestId\":\"02b99783-e26d-11e8-a929-113fb5e560de\",\"signedUrl\":\"https://media-dev.example/images/faccc882-e26c-11e8-a929-c7c1d304f24f/faccc882-e26c-11e8-a929-c7c1d304f24f?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181112T115703Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181112%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/faccc882-e26c-11e8-a929-c7c1d304f24f/faccc882-e26c-11e8-a929-c7c1d304f24f?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181112T115703Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181112%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/faccc882-e26c-11e8-a929-c7c1d304f24f\"}},{\"project\":{\"projectId\":\"d798a320-e26c-11e8-a929-61b8a05a91ff\",\"propertyId\":\"9acdc1b7-d39a-11e8-b2e4-d5c43821366b\",\"name\":\"Priority A sheriff\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a7\",\"currency\":\"USD\",\"notes\":\"If you mess this up, the cabal will go under!\",\"created\":1541581773625,\"createdBy\":\"2e6e1244-9a40-11e8-afdc-47d49a9dec90\",\"lastUpdated\":1541581773625,\"lastUpdatedBy\":\"2e6e1244-9a40-11e8-afdc-47d49a9dec90\"},\"urls\":{\"id\":\"d630397f-e26c-11e8-a929-738e54dc05b0\",\"requestId\":\"d798a320-e26c-11e8-a929-61b8a05a91ff\",\"signedUrl\":\"https://media-dev.example/images/d630397f-e26c-11e8-a929-738e54dc05b0/d630397f-e26c-11e8-a929-738e54dc05b0?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181112T115703Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=ACCESS_KEY_ID%2F20181112%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/d630397f-e26c-11e8-a929-738e54dc05b0/d630397f-e26c-11e8-a929-738e54dc05b0?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181112T115703Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=ACCESS_KEY_ID%2F20181112%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/d630397f-e26c-11e8-a929-738e54dc05b0\"}}]}}");
        }

        /// <summary>
        /// Returns the space types that have active ideas, one representative idea per space type.
        /// </summary>
        public async Task<DefaultResponseData<GetIdeasListResponseData>> GetSpaceTypesWithActiveIdeas([Header("X-Auth-Token")] string authToken, [Body] PagingInfoRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The "spaceTypes" array holds five idea objects. Each has ids, a caption, keywords,
            // an active flag, url, thumbnailUrl, shareUrl, a "count" and a "favorited" flag. The
            // counts are 3, 1, 1, 4 and 1, and every favorited value is false, so a screen showing
            // favourites never gets a starred entry from this source.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetIdeasListResponseData>>("{\"status\":\"ok\",\"message\":{\"spaceTypes\":[{\"ideaId\":\"c50aedb6-88f6-11e8-85f5-fbd8e048969c\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a9\",\"caption\":\"Add New Bedroom Idea\",\"imageId\":\"c54ba037-88f6-11e8-85f5-6345d0714a72\",\"keywords\":\"bedroom\",\"active\":true,\"url\":\"https://media-dev.example/images/c54ba037-88f6-11e8-85f5-6345d0714a72/c54ba037-88f6-11e8-85f5-6345d0714a72?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/c54ba037-88f6-11e8-85f5-6345d0714a72/c54ba037-88f6-11e8-85f5-6345d0714a72?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/c54ba037-88f6-11e8-85f5-6345d0714a72\",\"count\":3,\"favorited\":false},{\"ideaId\":\"fee0b960-d5d9-11e8-b2e4-39e2eaf7d302\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a0\",\"caption\":\"Build custom Bar and Serving Station\",\"imageId\":\"ff1cd801-d5d9-11e8-b2e4-617e7f2d2d1a\",\"keywords\":\"Bar, Serving station \",\"active\":true,\"url\":\"https://media-dev.example/images/ff1cd801-d5d9-11e8-b2e4-617e7f2d2d1a/ff1cd801-d5d9-11e8-b2e4-617e7f2d2d1a?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/ff1cd801-d5d9-11e8-b2e4-617e7f2d2d1a/ff1cd801-d5d9-11e8-b2e4-617e7f2d2d1a?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/ff1cd801-d5d9-11e8-b2e4-617e7f2d2d1a\",\"count\":1,\"favorited\":false},{\"ideaId\":\"84a5d678-cf55-11e7-9d56-253f4c93bd88\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a2\",\"caption\":\"Clean the pool\",\"imageId\":\"84ef89a9-cf55-11e7-9d56-e79eefe90080\",\"keywords\":\"pool\",\"active\":true,\"url\":\"https://media-dev.example/images/84ef89a9-cf55-11e7-9d56-e79eefe90080/84ef89a9-cf55-11e7-9d56-e79eefe90080?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/84ef89a9-cf55-11e7-9d56-e79eefe90080/84ef89a9-cf55-11e7-9d56-e79eefe90080?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/84ef89a9-cf55-11e7-9d56-e79eefe90080\",\"count\":1,\"favorited\":false},{\"ideaId\":\"c6720b4a-7b9b-11e8-b368-754995b3af0e\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a5\",\"caption\":\"Idea management 4\",\"imageId\":\"c6ae29eb-7b9b-11e8-b368-637275b01a56\",\"keywords\":\"Storage and closets\",\"active\":true,\"url\":\"https://media-dev.example/images/c6ae29eb-7b9b-11e8-b368-637275b01a56/c6ae29eb-7b9b-11e8-b368-637275b01a56?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/c6ae29eb-7b9b-11e8-b368-637275b01a56/c6ae29eb-7b9b-11e8-b368-637275b01a56?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/c6ae29eb-7b9b-11e8-b368-637275b01a56\",\"count\":4,\"favorited\":false},{\"ideaId\":\"725b0550-88f6-11e8-85f5-2f98d177022c\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a8\",\"caption\":\"Install New AirCon\",\"imageId\":\"72917ea1-88f6-11e8-85f5-4bee3f57f7db\",\"keywords\":\"Create new Idea for installing new aircon\",\"active\":true,\"url\":\"https://media-dev.example/images/72917ea1-88f6-11e8-85f5-4bee3f57f7db/72917ea1-88f6-11e8-85f5-4bee3f57f7db?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"thumbnailUrl\":\"https://thumbnails-dev.example/images/72917ea1-88f6-11e8-85f5-4bee3f57f7db/72917ea1-88f6-11e8-85f5-4bee3f57f7db?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181105T112621Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=ACCESS_KEY_ID%2F20181105%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=SIGNATURE\",\"shareUrl\":\"http://dev.web.example/share/media/72917ea1-88f6-11e8-85f5-4bee3f57f7db\",\"count\":1,\"favorited\":false}]}}");
        }

        /// <summary>
        /// Reports success for any projectId without removing anything, since this class holds no
        /// project store.
        /// </summary>
        public async Task<DefaultResponseData<ResultResponseData>> RemoveProject([Header("X-Auth-Token")] string authToken, string projectId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The smallest envelope in this class: status "ok" and a message whose result is true,
            // deserialized into ResultResponseData.
            return JsonConvert.DeserializeObject<DefaultResponseData<ResultResponseData>>("{\"status\":\"ok\",\"message\":{\"result\":true}}");
        }

        /// <summary>
        /// The returned project comes from the constant JSON rather than from the SaveProjectData
        /// passed in, so the caller's own name, budget or notes are not reflected back.
        /// </summary>
        public async Task<DefaultResponseData<SaveProjectData>> SaveProject([Header("X-Auth-Token")] string authToken, [Body] SaveProjectData data)
        {

            await Task.Delay(TimeSpan.FromSeconds(1));

            // The string contains newline escapes and indentation; Newtonsoft treats that
            // whitespace as insignificant, so it parses exactly like compact JSON. The message
            // holds a "project" object with a fractional budget (2000.334), which needs a
            // floating-point or decimal budget property, and an empty "media" array, so code
            // reading media should expect zero entries.
            return JsonConvert.DeserializeObject<DefaultResponseData<SaveProjectData>>("{\n    \"status\":\"ok\",\n    \"message\":\n    {\n        \"project\":\n        {\n            \"projectId\":\"bafb3150-2ea0-11e9-be05-21facefbac99\",\n            \"propertyId\":\"54f88ec7-1459-4e1d-81a5-9a42c467e926\",\n            \"name\":\"Roof fix\",\n            \"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a6\",\n            \"budget\":2000.334,\n            \"currency\":\"USD\",\n            \"notes\":\"Test notes\",\n            \"created\":1549960347818,\n            \"createdBy\":\"be93618b-ccb2-43c7-bb00-d592b93d914f\",\n            \"lastUpdated\":1549960347818,\n            \"lastUpdatedBy\":\"be93618b-ccb2-43c7-bb00-d592b93d914f\"\n        },\n        \"media\":\n        [\n        ]\n    }\n}");
        }

        /// <summary>
        /// Marking a favourite is simulated by the delay alone and nothing is recorded, so a later
        /// GetSpaceTypesWithActiveIdeas call still reports favorited as false.
        /// </summary>
        public async Task<DefaultResponseData<ResultResponseData>> MarkIdeaAsFavorite([Header("X-Auth-Token")] string authToken, [Body] FavoriteIdeaRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            return JsonConvert.DeserializeObject<DefaultResponseData<ResultResponseData>>("");
        }

        /// <summary>
        /// Counterpart of MarkIdeaAsFavorite with the same shape. Neither method keeps state, so
        /// calling them in any order or repeatedly has no cumulative effect.
        /// </summary>
        public async Task<DefaultResponseData<ResultResponseData>> UnmarkIdeaAsFavorite([Header("X-Auth-Token")] string authToken, [Body] FavoriteIdeaRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            return JsonConvert.DeserializeObject<DefaultResponseData<ResultResponseData>>("");
        }

        /// <summary>
        /// Simulates attaching media to a project. The IdeaMediaData body is not stored, so later
        /// GetProject or SaveProject responses will not include it.
        /// </summary>
        public async Task<DefaultResponseData<AddMediaToProjectResponseData>> AddMedia([Header("X-Auth-Token")] string authToken, [Body] IdeaMediaData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // As in the other methods, the result comes only from the constant passed to
            // DeserializeObject.
            return JsonConvert.DeserializeObject<DefaultResponseData<AddMediaToProjectResponseData>>("");
        }
    }
}
