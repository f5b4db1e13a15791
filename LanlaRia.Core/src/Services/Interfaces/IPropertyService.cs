using System.Collections.Generic;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;

namespace LanlaRia.Core.Services.Interfaces
{
    /// <summary>
    /// Contract for a consumer's properties and everything hung off them: spaces, provider types,
    /// contacts, family members and tasks. Nearly every call is keyed by a property identifier
    /// rather than by the signed-in user, so callers must already hold the property id from
    /// GetConsumerProperties or SaveConsumerProperty.
    /// </summary>
    public interface IPropertyService
    {
        /// <summary>
        /// Gets the properties for a consumer.
        /// </summary>
        /// <returns>The consumer properties.</returns>
        Task<DefaultResponseData<GetPropertiesResponseData>> GetConsumerProperties(string userId);

        /// <summary>
        /// Saves the consumer property.
        /// </summary>
        /// <returns>The consumer property.</returns>
        /// <param name="propertyToSave">Property.</param>
        Task<DefaultResponseData<SavePropertyResponseData>> SaveConsumerProperty(PropertyData propertyToSave);


        /// <summary>
        /// Gets the spaces in the consumer property with the given id.
        /// </summary>
        /// <returns>The consumer spaces for property.</returns>
        /// <param name="propertyId">Property identifier.</param>
        Task<DefaultResponseData<GetSpacesForPropertyResponseData>> GetSpacesForProperty(string propertyId);

        /// <summary>
        /// Deletes the consumer space with the given id.
        /// </summary>
        /// <returns>The consumer space response data.</returns>
        /// <param name="spaceId">Space identifier.</param>
        Task<DefaultResponseData<DeleteConsumerSpaceResponseData>> DeleteConsumerSpace(string spaceId);

        /// <summary>
        /// Adds the consumer space to a consumer's list of spaces.
        /// </summary>
        /// <returns>The consumer space type.</returns>
        /// <param name="consumerSpace">Consumer space.</param>
        Task<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>> AddConsumerSpaceType(AddConsumerSpaceTypeData consumerSpace);

        /// <summary>
        /// Updates the consumer space in the consumer's list of spaces.
        /// </summary>
        /// <returns>The consumer space type.</returns>
        /// <param name="consumerSpace">Consumer space.</param>
        Task<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>> UpdateConsumerSpaceType(FullConsumerSpaceTypeData consumerSpace);

        /// <summary>
        /// Saves the consumer space types for a consumer.
        /// </summary>
        /// <returns>The consumer space types.</returns>
        /// <param name="consumerSpaceTypes">Consumer space types.</param>
        Task<DefaultResponseData<SaveConsumerSpaceTypesResponseData>> SaveConsumerSpaceTypes(List<ConsumerSpaceTypeData> consumerSpaceTypes);

        /// <summary>
        /// Saves the consumer pro types.
        /// </summary>
        /// <returns>The consumer pro types.</returns>
        /// <param name="providerTypes">Provider types.</param>
        Task<DefaultResponseData<SaveConsumerProviderTypesData>> SaveConsumerProviderTypes(List<ConsumerProviderTypeData> providerTypes);

        /// <summary>
        /// Gets the tasks suggested for the consumer.
        /// </summary>
        /// <returns>The tasks.</returns>
        /// <param name="propertyId">Property identifier.</param>
        /// <param name="monthName">Month name.</param>
        Task<DefaultResponseData<GetSuggestedTasksResponseData>> GetSuggestedTasks(string propertyId, string monthName);

        /// <summary>
        /// Adds a contact to the Property's contact group
        /// </summary>
        /// <returns>The property contact.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<AddPropertyContactResponseData>> AddPropertyContact(PropertyContactData data);

        /// <summary>
        /// Removes a contact from the Property's contact group
        /// </summary>
        /// <returns>The property contact.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<RemovePropertyContactResponseData>> RemovePropertyContact(PropertyContactData data);

        /// <summary>
        /// Returns the contacts attached to the property with the given id, the same group that
        /// AddPropertyContact and RemovePropertyContact change.
        /// </summary>
        Task<DefaultResponseData<GetPropertyContactsData>> GetPropertyContacts(string propertyId);

        /// <summary>
        /// Gets the family contacts for the property
        /// </summary>
        /// <returns>The family contacts.</returns>
        /// <param name="propertyId">Property identifier.</param>
        Task<DefaultResponseData<GetFamilyContactsData>> GetFamilyContacts(string propertyId);

        /// <summary>
        /// Removes a family member from a property. Both ids are needed because the same user can
        /// be linked to more than one property, and the call detaches only the pairing named here.
        /// </summary>
        Task<DefaultResponseData<RemoveFamilyContactResponseData>> RemoveFamilyContact(string propertyId, string userId);

        /// <summary>
        /// Gets the property's tasks.
        /// </summary>
        /// <returns>The tasks feed.</returns>
        /// <param name="propertyId">Property identifier.</param>
        Task<DefaultResponseData<GetPropertyTasksResponseData>> GetTasksFeed(string propertyId);

        /// <summary>
        /// Gets the recommended tasks for a property
        /// </summary>
        /// <returns>The recommended tasks.</returns>
        /// <param name="propertyId">Property id.</param>
        /// <param name="monthName">Month name.</param>
        Task<DefaultResponseData<GetSuggestedTasksResponseData>> GetRecommendedTasks(string propertyId, string monthName);

        /// <summary>
        /// Gets the Totals for the HomeTab of the consumer's "My Property"  
        /// </summary>
        /// <returns>The totals.</returns>
        /// <param name="propertyId">Property identifier.</param>
        Task<DefaultResponseData<ConsumerTotalsData>> GetTotals(string propertyId);

        /// <summary>
        /// Gets the consumer tasks given the specified search criteria
        /// </summary>
        /// <returns>The consumer tasks.</returns>
        /// <param name="data">Data.</param>
        Task<DefaultResponseData<GetConsumerTasksResponseData>> GetConsumerTasks(GetConsumerTasksRequestData data);
    }
}
