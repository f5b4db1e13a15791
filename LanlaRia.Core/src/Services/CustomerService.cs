/*
 * Forwards pro-customer list, single fetch and save requests to the customer REST API. Each
 * request carries the token read from the authentication service at call time. Each method returns
 * the whole response only when its status is OK and otherwise throws an exception naming the
 * status, so callers never receive a non-OK customer response.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;

namespace LanlaRia.Core.Services
{
    public class CustomerService : ICustomerService
    {
        private readonly ICustomerAPI customerAPI;
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// The customer API is taken from the shared ApiClient singleton; the authentication
        /// service is used only to look up the token.
        /// </summary>
        public CustomerService(IAuthenticationService authenticationService)
        {
            customerAPI = ApiClient.Instance.CustomerApi();
            _authenticationService = authenticationService;
        }

        public async Task<DefaultResponseData<GetProCustomersResponseData>> GetProCustomers(
            GetProCustomersRequestData requestData)
        {
            try
            {
                // GetAuthToken runs on every request and its value is not kept in this class, so a
                // login or sign-out between calls changes what is sent.
                var result = await customerAPI.GetProCustomers(_authenticationService.GetAuthToken(), requestData);

                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    return result;
                }
                else
                {
                    throw new Exception("Invalid response status " + result.Status);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Same OK-or-throw pattern as GetProCustomers, sending the customer data unchanged.
        /// </summary>
        public async Task<DefaultResponseData<SaveProCustomerResponseData>> SaveProCustomer(ProCustomerData data)
        {
            try
            {
                var result = await customerAPI.SaveProCustomer(_authenticationService.GetAuthToken(), data);

                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    return result;
                }
                else
                {
                    throw new Exception("Invalid response status " + result.Status);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Same pattern again, for one customer selected by the request data.
        /// </summary>
        public async Task<DefaultResponseData<GetProCustomerResponseData>> GetProCustomer(GetProCustomerRequestData requestData)
        {
            try
            {
                var result = await customerAPI.GetProCustomer(_authenticationService.GetAuthToken(), requestData);

                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    return result;
                }
                else
                {
                    throw new Exception("Invalid response status " + result.Status);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
