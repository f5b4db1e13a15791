/*
 * Declares the payment endpoints as a Refit interface. It fetches a client SDK token and the
 * payment plans, updates a pro's profile type, reads transaction history and payment details,
 * saves payment details, reads subscription info and creates a payment. Every call carries the
 * token in the X-Auth-Token header.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using Refit;
using System.Threading.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("User-Agent: :request:")]
    public interface IPaymentAPI
    {
        /// <summary>
        /// A GET with only the auth header; the token for the client SDK comes back inside
        /// BrainTreeTokenResponseData.
        /// </summary>
        [Get("/v1/payment/clientsdktoken")]
        Task<DefaultResponseData<BrainTreeTokenResponseData>> GetBrainTreeTokenAsync([Header("X-Auth-Token")] string authToken);

        /// <summary>
        /// Sits under the /v1/pro path, not /v1/payment, yet returns PaymentDetailResponseData.
        /// </summary>
        [Post("/v1/pro/updateprofiletype")]
        Task<DefaultResponseData<PaymentDetailResponseData>> UpdateProProfileType([Header("X-Auth-Token")] string authToken, [Body]PaymentDetailRequestData data);

        [Get("/v1/payment/plans")]
        Task<DefaultResponseData<PaymentPlanResponseData>> GetPaymentPlans([Header("X-Auth-Token")] string authToken);

        [Post("/v1/payment/transaction/history")]
        Task<DefaultResponseData<GetTransactionHistoryResponseData>> GetTransactionHistory([Header("X-Auth-Token")] string authToken, [Body] GetTransactionHistoryRequestData data);

        [Post("/v1/payment/paymentdetails")]
        Task<DefaultResponseData<GetPaymentDetailsResponseData>> GetPaymentDetails([Header("X-Auth-Token")] string authToken, [Body] GetPaymentDetailsRequestData data);

        /// <summary>
        /// The payload is typed only as object, so callers can only check whether the call
        /// succeeded.
        /// </summary>
        [Post("/v1/payment/paymentdetails/save")]
        Task<DefaultResponseData<object>> UpdatePaymentDetails([Header("X-Auth-Token")] string authToken, [Body] UpdatePaymentDetailsRequestData data);

        /// <summary>
        /// The pro is named in the path through {proId}.
        /// </summary>
        [Get("/v1/pro/subscriptioninfo/{proId}")]
        Task<DefaultResponseData<SubscriptionInfoData>> GetSubscriptionInfo([Header("X-Auth-Token")] string authToken, string proId);

        /// <summary>
        /// The request parameter has no [Body] attribute, unlike the body parameters of the other
        /// POST methods in this interface.
        /// </summary>
        [Post("/v1/payment/create")]
        Task<DefaultResponseData<object>> CreatePayment([Header("X-Auth-Token")] string authToken, CreatePaymentRequestData data);
    }
}
