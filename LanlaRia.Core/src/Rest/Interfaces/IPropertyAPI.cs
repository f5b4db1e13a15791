/*
 * Declares the property endpoints as a Refit interface. It covers a consumer's properties, the
 * spaces inside a property, provider types, suggested and recommended tasks, property contacts and
 * family members, the task feed, totals and task lists. Each call puts the token in the
 * X-Auth-Token header. Ids go in path segments and larger requests go in bodies. Several methods
 * share one path and differ only in HTTP verb or body type, so the method chosen decides what the
 * server receives.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Models.Property;
using Refit;
using System.Threading.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("User-Agent: :request:")]
    public interface IPropertyAPI
    {
        /// <summary>
        /// The path is keyed by user id, not property id, and returns all the properties in
        /// GetPropertiesResponseData.
        /// </summary>
        [Get("/v1/property/{userId}")]
        Task<DefaultResponseData<GetPropertiesResponseData>> GetConsumerProperties([Header("X-Auth-Token")] string authToken, string userId);

        /// <summary>
        /// A single PUT both creates and updates; the property object is sent whole as the body.
        /// </summary>
        [Put("/v1/property/saveorupdate")]
        Task<DefaultResponseData<SavePropertyResponseData>> SaveConsumerProperty([Header("X-Auth-Token")] string authToken, [Body] PropertyData propertyToSave);

        [Get("/v1/property/space/{propertyId}")]
        Task<DefaultResponseData<GetSpacesForPropertyResponseData>> GetSpacesForProperty([Header("X-Auth-Token")] string authToken, string propertyId);

        /// <summary>
        /// This method and UpdateConsumerSpaceType both POST to the same path with the same
        /// response type; only the body type differs, AddConsumerSpaceTypeData here against
        /// FullConsumerSpaceTypeData there.
        /// </summary>
        [Post("/v1/property/space/save")]
        Task<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>> AddConsumerSpaceType([Header("X-Auth-Token")] string authToken, [Body] AddConsumerSpaceTypeData consumerSpace);

        [Post("/v1/property/space/save")]
        Task<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>> UpdateConsumerSpaceType([Header("X-Auth-Token")] string authToken, [Body] FullConsumerSpaceTypeData consumerSpace);

        /// <summary>
        /// The same path as the two POST calls above, but this one uses PUT with a request holding
        /// several space types and returns a different response type.
        /// </summary>
        [Put("/v1/property/space/save")]
        Task<DefaultResponseData<SaveConsumerSpaceTypesResponseData>> SaveConsumerSpaceTypes([Header("X-Auth-Token")] string authToken, [Body]SaveConsumerSpaceTypesRequestData consumerSpaceTypes);

        /// <summary>
        /// The space id goes in the path and no body is sent.
        /// </summary>
        [Delete("/v1/property/space/delete/{spaceId}")]
        Task<DefaultResponseData<DeleteConsumerSpaceResponseData>> DeleteConsumerSpace([Header("X-Auth-Token")] string authToken, string spaceId);

        /// <summary>
        /// The response payload has the same type as the body, SaveConsumerProviderTypesData.
        /// </summary>
        [Put("/v1/property/provider/save")]
        Task<DefaultResponseData<SaveConsumerProviderTypesData>> SaveConsumerProviderTypes([Header("X-Auth-Token")] string authToken, [Body] SaveConsumerProviderTypesData consumerProviderTypes);

        /// <summary>
        /// GetRecommendedTasks shares this request and response type; the two differ only in path,
        /// promotionaltasks here against tasks there.
        /// </summary>
        [Post("/v1/property/suggested/promotionaltasks/month")]
        Task<DefaultResponseData<GetSuggestedTasksResponseData>> GetSuggestedTasks([Header("X-Auth-Token")] string authToken, [Body]GetSuggestedTasksRequestData data);

        [Put("/v1/property/contacts/add")]
        Task<DefaultResponseData<AddPropertyContactResponseData>> AddPropertyContact([Header("X-Auth-Token")] string authToken, [Body]PropertyContactData data);

        /// <summary>
        /// Removal is a POST that takes the same PropertyContactData body as the PUT that adds a
        /// contact.
        /// </summary>
        [Post("/v1/property/contacts/remove")]
        Task<DefaultResponseData<RemovePropertyContactResponseData>> RemovePropertyContact([Header("X-Auth-Token")] string authToken, [Body]PropertyContactData data);

        [Get("/v1/property/contacts/get/{propertyId}")]
        Task<DefaultResponseData<GetPropertyContactsData>> GetPropertyContacts([Header("X-Auth-Token")] string authToken, string propertyId);

        [Get("/v1/property/users/get/{propertyId}")]
        Task<DefaultResponseData<GetFamilyContactsData>> GetFamilyContacts([Header("X-Auth-Token")] string authToken, string propertyId);

        /// <summary>
        /// Two path segments are filled by name, {propertyId} and {userId}, and no body is sent on
        /// the DELETE.
        /// </summary>
        [Delete("/v1/property/{propertyId}/removeUser/{userId}")]
        Task<DefaultResponseData<RemoveFamilyContactResponseData>> RemoveFamilyContact([Header("X-Auth-Token")] string authToken, string propertyId, string userId);

        [Get("/v1/property/{propertyId}/taskfeed")]
        Task<DefaultResponseData<GetPropertyTasksResponseData>> GetTasksFeed([Header("X-Auth-Token")] string authToken, string propertyId);

        [Post("/v1/property/suggested/tasks/month")]
        Task<DefaultResponseData<GetSuggestedTasksResponseData>> GetRecommendedTasks([Header("X-Auth-Token")] string authToken, [Body]GetSuggestedTasksRequestData data);

        /// <summary>
        /// Sits under /v1/consumer, not /v1/property, and is keyed by the property id.
        /// </summary>
        [Get("/v1/consumer/totals/{propertyId}")]
        Task<DefaultResponseData<ConsumerTotalsData>> GetTotals([Header("X-Auth-Token")] string authToken, string propertyId);

        /// <summary>
        /// A POST with a body filter that returns GetConsumerTasksResponseData.
        /// </summary>
        [Post("/v1/property/task/status/list")]
        Task<DefaultResponseData<GetConsumerTasksResponseData>> GetConsumerTasks([Header("X-Auth-Token")] string authToken, [Body]GetConsumerTasksRequestData data);
    }
}
