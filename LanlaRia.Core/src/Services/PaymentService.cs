/*
 * Forwards payment requests to the payment API: Braintree token, pro profile type, plans,
 * transaction history, payment details, subscription info and payment creation. Each request
 * carries the auth token read from the authentication service. Three methods refuse to call the
 * API when that token is null or empty, and the rest pass whatever token is present. Separately,
 * the service computes the percentage a yearly price saves over twelve monthly payments.
 */
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace LanlaRia.Core.Services
{
    public class PaymentService : IPaymentService
    {
        /// <summary>
        /// Obtained once in the constructor and reused by every method. The token is not stored
        /// here but read from the authentication service on each call.
        /// </summary>
        private readonly IPaymentAPI paymentAPI;
        private readonly IAuthenticationService _authenticationService;
        public PaymentService(IAuthenticationService authenticationService)
        {
            // The API client comes from the shared ApiClient instance, not from a constructor
            // argument, so only the authentication service is injected.
            paymentAPI = ApiClient.Instance.PaymentApi();
            _authenticationService = authenticationService;
        }
        public async Task<DefaultResponseData<BrainTreeTokenResponseData>> BraintreeTokenRequestAsync()
        {
            try
            {
                // Guards the request: a null or empty token throws before any network call, and
                // the catch rethrows it to the caller.
                if (string.IsNullOrEmpty(_authenticationService.GetAuthToken()))
                {
                    throw new Exception("Cannot load braintree. Not Authorised.");
                }
                DefaultResponseData<BrainTreeTokenResponseData> response = await paymentAPI.GetBrainTreeTokenAsync(_authenticationService.GetAuthToken());
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<DefaultResponseData<PaymentDetailResponseData>> UpdateProProfileType(PaymentDetailRequestData data)
        {
            try
            {
                if (string.IsNullOrEmpty(_authenticationService.GetAuthToken()))
                {
                    throw new Exception("Cannot update profile. Not Authorised.");
                }
                DefaultResponseData<PaymentDetailResponseData> response = await paymentAPI.UpdateProProfileType(_authenticationService.GetAuthToken(), data);
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<DefaultResponseData<PaymentPlanResponseData>> GetPaymentPlans()
        {
            try
            {
                if (string.IsNullOrEmpty(_authenticationService.GetAuthToken()))
                {
                    throw new Exception("Cannot load payment plans. Not Authorised.");
                }
                DefaultResponseData<PaymentPlanResponseData> response = await paymentAPI.GetPaymentPlans(_authenticationService.GetAuthToken());
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<DefaultResponseData<GetTransactionHistoryResponseData>> GetTransactionHistory(GetTransactionHistoryRequestData data)
        {
            try
            {
                // This method and the ones below it send the token without checking it, so an
                // empty token still reaches the API and the server decides the outcome.
                DefaultResponseData<GetTransactionHistoryResponseData> response = await paymentAPI.GetTransactionHistory(_authenticationService.GetAuthToken(), data);
                return response;
            }
            catch (Exception ex)
            {                
                throw ex;
            }
        }

        public async Task<DefaultResponseData<GetPaymentDetailsResponseData>> GetPaymentDetails(GetPaymentDetailsRequestData data)
        {
            try
            {
                DefaultResponseData<GetPaymentDetailsResponseData> response = await paymentAPI.GetPaymentDetails(_authenticationService.GetAuthToken(), data);
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The int cast truncates toward zero. Monthly 10 and yearly 100 give 120, and (120 - 100)
        /// / 120 * 100 = 16.67, returned as 16. Monthly 10 and yearly 96 give exactly 20. A yearly
        /// price above twelve months gives a negative result, and a monthly price of zero throws
        /// DivideByZeroException because the arithmetic is decimal.
        /// </summary>
        public int CalculateDiscountPercentage(decimal monthlyPrice, decimal yearlyPrice)
        {
            var initialPrice = monthlyPrice * 12;
            var discountPercentage = (int)((initialPrice - yearlyPrice) / initialPrice * 100);
            return discountPercentage;
        }

        /// <summary>
        /// Nothing here checks Status, and the Message is an untyped Object, so callers get the
        /// API's reply exactly as returned.
        /// </summary>
        public async Task<DefaultResponseData<Object>> UpdatePaymentDetails(UpdatePaymentDetailsRequestData data)
        {
            try
            {                
                return await paymentAPI.UpdatePaymentDetails(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// proId goes to the API as given, with no null or empty check here.
        /// </summary>
        public async Task<DefaultResponseData<SubscriptionInfoData>> GetSubscriptionInfo(string proId)
        {
            try
            {
                return await paymentAPI.GetSubscriptionInfo(_authenticationService.GetAuthToken(), proId);                            
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<DefaultResponseData<Object>> CreatePayment(CreatePaymentRequestData data)
        {
            try
            {
                return await paymentAPI.CreatePayment(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
     
    }
}
