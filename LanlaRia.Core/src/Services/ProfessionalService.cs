/*
 * Fetches, searches and updates professionals through the professional API, covering their ads,
 * reviews, invites, totals, clients and categories. Most methods send the auth token from the
 * authentication service, but GetProfessional, GetConsumerProfessional and GetReviewsList send
 * none. Most calls pass the response through only when its Status equals ResponseStatus.STATUS_OK,
 * and otherwise throw an exception naming the status, which the catch rethrows. GetTotals skips
 * that check and returns whatever the API sends. SearchCategories never throws and returns an
 * empty list instead.
 */
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanlaRia.Core.Services
{
    public class ProfessionalService : IProfessionalService
    {
        /// <summary>
        /// Taken from the shared ApiClient instance at construction. The token is not cached; each
        /// request uses whatever token the authentication service holds at that moment.
        /// </summary>
        private readonly IProfessionalAPI professionalAPI;
        private readonly IAuthenticationService _authenticationService;
        public ProfessionalService(IAuthenticationService authenticationService)
        {
            professionalAPI = ApiClient.Instance.ProfessionalApi();
            _authenticationService = authenticationService;
        }
        public async Task<DefaultResponseData<GetProListResponseData>> GetProAds(GetProAdsData data)
        {
            try
            {

                // No method in this service checks the token for emptiness, so an empty token is
                // still sent to the API.
                DefaultResponseData<GetProListResponseData> response = await professionalAPI.GetProAds(_authenticationService.GetAuthToken(), data);
                // A non-OK status becomes an exception whose message carries the status text. For
                // example, a status of "fail" gives "Invalid response status fail". Callers never
                // receive a failed response object from this method.
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<DefaultResponseData<GetProListResponseData>> SearchPros(SearchProData data)
        {
            try
            {

                // The search filters travel unchanged in SearchProData; this layer only adds the
                // token and the status check.
                DefaultResponseData<GetProListResponseData> response = await professionalAPI.SearchPros(_authenticationService.GetAuthToken(), data);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<DefaultResponseData<GetProListResponseData>> FindSimilarPros(FindSimilarProsRequestData data)
        {
            try
            {
                DefaultResponseData<GetProListResponseData> response = await professionalAPI.FindSimilarPros(_authenticationService.GetAuthToken(), data);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<DefaultResponseData<GetProfessionalResponseData>> GetProfessional(string professionalId)
        {
            try
            {
                string proId = professionalId;
                // No auth token is sent here; the API call receives only the id.
                DefaultResponseData<GetProfessionalResponseData> response = await professionalAPI.GetProfessional(proId);                        
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<DefaultResponseData<GetProfessionalResponseData>> GetConsumerProfessional(string proId, string consumerId)
        {
            try
            {
                // Both ids go to the API without a token, and consumerId is passed as given with
                // no null check.
                DefaultResponseData<GetProfessionalResponseData> response = await professionalAPI.GetConsumerProfessional(proId, consumerId);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<DefaultResponseData<GetProReviewsResponseData>> GetReviewsList(string proId, PagingInfoRequestData data)
        {
            try
            {
                // The paging settings in data are passed through unchanged alongside proId, and no
                // token is sent.
                DefaultResponseData<GetProReviewsResponseData> response = await professionalAPI.GetReviewsList(proId, data);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<DefaultResponseData<AddProReviewResponseData>> AddReview(AddProReviewRequestData data)
        {
            try
            {

                // A rejected review surfaces as an exception carrying the status, not as a
                // response the caller can inspect.
                DefaultResponseData<AddProReviewResponseData> response = await professionalAPI.AddReview(_authenticationService.GetAuthToken(), data);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<DefaultResponseData<GetProfessionalResponseData>> SaveProfessional(GetProfessionalResponseData proData)
        {
            try
            {
                // The whole GetProfessionalResponseData object is sent as the save payload, so one
                // type describes a pro both when loaded and when saved.
                DefaultResponseData<GetProfessionalResponseData> response = await professionalAPI.SavePro(_authenticationService.GetAuthToken(), proData);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<DefaultResponseData<InviteProfessionalResponseData>> InviteProfessional(string propertyId, InviteProfessionalData proData)
        {
            try
            {
                // propertyId and the invite data are passed to InvitePro as separate arguments,
                // together with the token.
                DefaultResponseData<InviteProfessionalResponseData> response = await professionalAPI.InvitePro(_authenticationService.GetAuthToken(), propertyId, proData);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<DefaultResponseData<ProTotalsData>> GetTotals(string professionalId)
        {
            try
            {
                // Returned without a status check, so a non-OK response reaches the caller as data
                // rather than as an exception.
                DefaultResponseData<ProTotalsData> response = await professionalAPI.GetTotals(_authenticationService.GetAuthToken(), professionalId);
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }        
        /// <summary>
        /// Wraps the search text in a request object. It returns the categories on an OK status and
        /// a new empty list otherwise. Any exception, including a network failure or a missing
        /// Message, is swallowed and also yields an empty list, so callers cannot tell a failed
        /// search from one with no matches.
        /// </summary>
        public async Task<List<CategoryData>> SearchCategories(string searchString)
        {
            try
            {
                SearchCategoriesRequestData data = new SearchCategoriesRequestData()
                {
                    SearchString = searchString
                };
                DefaultResponseData<SearchCategoriesResponseData> response = await professionalAPI.SearchCategories(_authenticationService.GetAuthToken(), data);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    // The list from Message.Categories is returned as is. Nothing here substitutes
                    // an empty list if the payload's Categories is null.
                    return response.Message.Categories;                    
                }
                else
                {
                    return new List<CategoryData>();
                }
            }
            catch (Exception)
            {
                return new List<CategoryData>();                
            }
        }
        public async Task<DefaultResponseData<GetProClientsResponseData>> GetProClients(GetProClientsRequestData data)
        {
            try
            {
                // The client query in data is sent with the token, and the status is handled like
                // the other throwing methods.
                DefaultResponseData<GetProClientsResponseData> response = await professionalAPI.GetProClients(_authenticationService.GetAuthToken(), data);
                if (response.Status == ResponseStatus.STATUS_OK)
                {
                    return response;
                }
                else
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
