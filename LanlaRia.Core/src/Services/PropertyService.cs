/*
 * Forwards property, space, contact and task requests from the app to the property REST API,
 * attaching the current auth token to each call. Every public method wraps its API call in a
 * lambda and hands it to ApiUtils.GetApiResponse, which decides when the call runs and what the
 * caller gets back. The token is fetched inside each lambda, so it is read when the helper runs
 * the call rather than when the method is entered. Two methods build a request object from
 * separate arguments before the lambda, and two wrap a list in a request object inside it.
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
    /// <summary>
    /// Holds no state beyond its two collaborators, so one instance can serve any number of users
    /// and properties.
    /// </summary>
    public class PropertyService : IPropertyService{

        /// <summary>
        /// Taken from the shared ApiClient instance in the constructor rather than passed in, so
        /// callers cannot supply a different property API through the constructor.
        /// </summary>
        private readonly IPropertyAPI _propertyAPI;
        /// <summary>
        /// Asked for a token on every request; the service never keeps a token of its own, so a
        /// token change is picked up by the next call.
        /// </summary>
        private readonly IAuthenticationService _authenticationService;

        public PropertyService(IAuthenticationService authenticationService){
            _propertyAPI = ApiClient.Instance.PropertyApi();
            _authenticationService = authenticationService;
        }

        /// <summary>
        /// The user id is forwarded as given, with no check here for null or empty values.
        /// </summary>
        public async Task<DefaultResponseData<GetPropertiesResponseData>> GetConsumerProperties(string userId){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetConsumerProperties(_authenticationService.GetAuthToken(), userId); });
        }

        public async Task<DefaultResponseData<GetSpacesForPropertyResponseData>> GetSpacesForProperty(string propertyId){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetSpacesForProperty(_authenticationService.GetAuthToken(), propertyId); });
        }

        public async Task<DefaultResponseData<SavePropertyResponseData>> SaveConsumerProperty(PropertyData propertyToSave){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.SaveConsumerProperty(_authenticationService.GetAuthToken(), propertyToSave);});
        }

        /// <summary>
        /// Adding takes an AddConsumerSpaceTypeData while updating takes a
        /// FullConsumerSpaceTypeData, but both return the same response type.
        /// </summary>
        public async Task<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>> AddConsumerSpaceType(AddConsumerSpaceTypeData consumerSpace){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.AddConsumerSpaceType(_authenticationService.GetAuthToken(), consumerSpace);});
        }
        public async Task<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>> UpdateConsumerSpaceType(FullConsumerSpaceTypeData consumerSpace){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.UpdateConsumerSpaceType(_authenticationService.GetAuthToken(), consumerSpace);});
        }

        public async Task<DefaultResponseData<SaveConsumerSpaceTypesResponseData>> SaveConsumerSpaceTypes(List<ConsumerSpaceTypeData> consumerSpaceTypes){
            // The list is wrapped in a SaveConsumerSpaceTypesRequestData inside the lambda, so the
            // wrapper is only built when the helper actually runs the call.
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.SaveConsumerSpaceTypes(_authenticationService.GetAuthToken(), new SaveConsumerSpaceTypesRequestData(consumerSpaceTypes));});
        }

        public async Task<DefaultResponseData<DeleteConsumerSpaceResponseData>> DeleteConsumerSpace(string spaceId){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.DeleteConsumerSpace(_authenticationService.GetAuthToken(), spaceId);});
        }

        public async Task<DefaultResponseData<SaveConsumerProviderTypesData>> SaveConsumerProviderTypes(List<ConsumerProviderTypeData> providerTypes){
            // Same pattern as SaveConsumerSpaceTypes: the list is wrapped in a
            // SaveConsumerProviderTypesData only when the lambda runs.
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.SaveConsumerProviderTypes(_authenticationService.GetAuthToken(), new SaveConsumerProviderTypesData(providerTypes));});
        }

        public async Task<DefaultResponseData<GetSuggestedTasksResponseData>> GetSuggestedTasks(string propertyId, string monthName){
            // The request object is built before the lambda from both arguments, and monthName is
            // passed through unchanged, so its format is whatever the caller supplies.
            var data = new GetSuggestedTasksRequestData { PropertyId = propertyId, Month = monthName };
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetSuggestedTasks(_authenticationService.GetAuthToken(), data);});
        }

        /// <summary>
        /// Adding and removing both take a full PropertyContactData, so a contact is removed by
        /// sending the same shape used to add it.
        /// </summary>
        public async Task<DefaultResponseData<AddPropertyContactResponseData>> AddPropertyContact(PropertyContactData data){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.AddPropertyContact(_authenticationService.GetAuthToken(), data);});
        }

        public async Task<DefaultResponseData<RemovePropertyContactResponseData>> RemovePropertyContact(PropertyContactData data){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.RemovePropertyContact(_authenticationService.GetAuthToken(), data);});
        }

        public async Task<DefaultResponseData<GetPropertyContactsData>> GetPropertyContacts(string propertyId){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetPropertyContacts(_authenticationService.GetAuthToken(), propertyId);});
        }

        public async Task<DefaultResponseData<GetFamilyContactsData>> GetFamilyContacts(string propertyId){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetFamilyContacts(_authenticationService.GetAuthToken(), propertyId);});
        }

        /// <summary>
        /// Both ids are forwarded in this order, property first and then user.
        /// </summary>
        public async Task<DefaultResponseData<RemoveFamilyContactResponseData>> RemoveFamilyContact(string propertyId, string userId){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.RemoveFamilyContact(_authenticationService.GetAuthToken(), propertyId, userId);});
        }

        public async Task<DefaultResponseData<GetPropertyTasksResponseData>> GetTasksFeed(string propertyId){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetTasksFeed(_authenticationService.GetAuthToken(), propertyId);});
        }

        /// <summary>
        /// Builds the same request type as GetSuggestedTasks from the same two arguments but sends
        /// it to a different API method.
        /// </summary>
        public async Task<DefaultResponseData<GetSuggestedTasksResponseData>> GetRecommendedTasks(string propertyId, string monthName){
            var data = new GetSuggestedTasksRequestData { PropertyId = propertyId, Month = monthName };
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetRecommendedTasks(_authenticationService.GetAuthToken(), data);});
        }

        public async Task<DefaultResponseData<ConsumerTotalsData>> GetTotals(string propertyId){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetTotals(_authenticationService.GetAuthToken(), propertyId); });
        }

        /// <summary>
        /// Unlike the other task queries here, the caller builds the request object itself.
        /// </summary>
        public async Task<DefaultResponseData<GetConsumerTasksResponseData>> GetConsumerTasks(GetConsumerTasksRequestData data){
            return await ApiUtils.GetApiResponse(() => { return _propertyAPI.GetConsumerTasks(_authenticationService.GetAuthToken(), data); });
        }
    }
}
