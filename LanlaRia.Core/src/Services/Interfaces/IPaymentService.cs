/*
 * Contract for the Braintree client token, pro plans and profile type, payment details,
 * transaction history, subscription info and payment creation.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IPaymentService
	{
		Task<DefaultResponseData<BrainTreeTokenResponseData>> BraintreeTokenRequestAsync();

		Task<DefaultResponseData<PaymentDetailResponseData>> UpdateProProfileType(PaymentDetailRequestData data);

		Task<DefaultResponseData<GetTransactionHistoryResponseData>> GetTransactionHistory(GetTransactionHistoryRequestData data);

		Task<DefaultResponseData<GetPaymentDetailsResponseData>> GetPaymentDetails(GetPaymentDetailsRequestData data);

		Task<DefaultResponseData<PaymentPlanResponseData>> GetPaymentPlans();

		Task<DefaultResponseData<object>> UpdatePaymentDetails(UpdatePaymentDetailsRequestData data);

        /// <summary>
        /// The only member returning a plain value rather than a Task, turning a monthly and a
        /// yearly price into a whole-number percentage.
        /// </summary>
        int CalculateDiscountPercentage(decimal monthlyPrice, decimal yearlyPrice);

        Task<DefaultResponseData<SubscriptionInfoData>> GetSubscriptionInfo(string proId);
        Task<DefaultResponseData<object>> CreatePayment(CreatePaymentRequestData data);
    }
}
