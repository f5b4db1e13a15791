/*
 * Refit contract for customer records kept by a professional: each call POSTs a JSON body to a PHP
 * endpoint and sends the caller's token string as the Authorization header value, with no prefix
 * added.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;
using Refit;

namespace LanlaRia.Core.Rest.Interfaces
{
    public interface ICustomerAPI
    {
        /// <summary>
        /// The reply is wrapped in the shared DefaultResponseData envelope, as with the other two
        /// calls.
        /// </summary>
        [Post("/get_pro_customers.php")]
        Task<DefaultResponseData<GetProCustomersResponseData>> GetProCustomers(
            [Header("Authorization")] string authToken, [Body] GetProCustomersRequestData data);

        [Post("/save_pro_customer.php")]
        Task<DefaultResponseData<SaveProCustomerResponseData>> SaveProCustomer([Header("Authorization")] string authToken,
            [Body] ProCustomerData data);

        [Post("/get_pro_customer.php")]
        Task<DefaultResponseData<GetProCustomerResponseData>> GetProCustomer([Header("Authorization")] string authToken,
            [Body] GetProCustomerRequestData data);
    }
}
