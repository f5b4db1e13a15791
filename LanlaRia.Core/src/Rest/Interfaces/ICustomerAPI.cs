/*
 * Declares the customer endpoints as a Refit interface: listing a pro's customers, saving one
 * customer and fetching one customer. Each call sends its token parameter as the X-Auth-Token
 * header and its request object as the serialized body, and returns the named payload wrapped in
 * DefaultResponseData.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;
using Refit;
using System.Threading.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("User-Agent: :request:")]
    public interface ICustomerAPI
    {
        [Post("/v1/pro/customers/get")]
        Task<DefaultResponseData<GetProCustomersResponseData>> GetProCustomers([Header("X-Auth-Token")] string authToken, [Body] GetProCustomersRequestData data);

        /// <summary>
        /// Saving uses PUT, while both reads use POST so that their filters can travel in a body
        /// rather than in the path.
        /// </summary>
        [Put("/v1/pro/customer/save")]
        Task<DefaultResponseData<SaveProCustomerResponseData>> SaveProCustomer([Header("X-Auth-Token")] string authToken, [Body] ProCustomerData data);

        [Post("/v1/pro/customer/get")]
        Task<DefaultResponseData<GetProCustomerResponseData>> GetProCustomer([Header("X-Auth-Token")] string authToken, [Body] GetProCustomerRequestData data);
    }
}
