/*
 * Returns canned payment responses for the IPaymentAPI interface. Every method waits one second,
 * ignores its token and request arguments, and deserializes a fixed JSON literal into the declared
 * response type. The literals fit together as one account: the two plan prices from
 * GetPaymentPlans reappear as the transaction amounts in the history, and the subscription info
 * names the monthly plan as current. Because nothing depends on the inputs, repeated calls with
 * different data always yield identical results.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Rest.Interfaces;
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Mock.Rest
{
    public class MockPaymentAPI : IPaymentAPI
    {
        public MockPaymentAPI()
        {
        }

        public async Task<DefaultResponseData<BrainTreeTokenResponseData>> GetBrainTreeTokenAsync(
            [Header("X-Auth-Token")] string authToken)
        {
            // The JSON nests the token object under "message", which maps onto the wrapper's
            // Message, and sets the status field to "ok".
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<BrainTreeTokenResponseData>>("{\"status\":\"ok\",\"message\":{\"token\":\"BRAINTREE_CLIENT_TOKEN_PLACEHOLDER\"}}");
        }

        public async Task<DefaultResponseData<PaymentDetailResponseData>> UpdateProProfileType(
            [Header("X-Auth-Token")] string authToken, PaymentDetailRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Reports a result of true for whatever plan change was requested, since the data
            // argument is never read.
            return JsonConvert.DeserializeObject<DefaultResponseData<PaymentDetailResponseData>>("{\"status\":\"ok\",\"message\":{\"result\":true}}");
        }

        public async Task<DefaultResponseData<PaymentPlanResponseData>> GetPaymentPlans([Header("X-Auth-Token")] string authToken)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Two plans are returned: PREMIUM_MONTHLY at 29.98 and PREMIUM_YEARLY at 179, both
            // labelled USD in the currencySymbol field. The yearly price is written without
            // decimals in the JSON.
            return JsonConvert.DeserializeObject<DefaultResponseData<PaymentPlanResponseData>>("{\"status\": \"ok\",\"message\": {\"plans\": [{\"id\": \"PREMIUM_MONTHLY\",\"name\": \"ElsaRia Monthly\",\"price\": 29.98,\"currencySymbol\": \"USD\"}, {\"id\": \"PREMIUM_YEARLY\", \"name\": \"ElsaRia Yearly\", \"price\": 179, \"currencySymbol\": \"USD\" }]}}");
        }

        public async Task<DefaultResponseData<GetTransactionHistoryResponseData>> GetTransactionHistory([Header("X-Auth-Token")] string authToken, GetTransactionHistoryRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Two settled, recurring sale transactions with amounts 29.98 and 179, matching the
            // monthly and yearly plan prices. Fields such as createdAt and the billing period
            // bounds are plain numeric values rather than date strings.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetTransactionHistoryResponseData>>("{\"status\" : \"ok\",\"message\" : {\"transactions\" : [ {\"id\" : \"2ez27qq9\",\"transactionType\" : \"sale\",\"createdAt\" :1519803789000, \"amount\" : 29.98,\"maskedNumber\" : \"411111******1111\",\"paymentMethodImageUrl\" : \"https://assets.braintreegateway.com/payment_method_logo/visa.png?environment=sandbox\",\"currencyIsoCode\" : \"USD\",\"escrowStatus\" : \"\",\"merchantName\" : \"samplemerchant\",\"customerId\" : \"e023924b-b6fc-11e6-a234-876e66a4b4dc\",\"recurring\" : true,\"status\" : \"SETTLED\",\"responseText\" : \"Approved\",\"refundTransactionId\" : \"\",\"billingPeriodStart\" : 1519776000000,\"billingPeriodEnd\" : 1522108800000}, {\"id\" : \"0z0n2esj\",\"transactionType\" : \"sale\",\"createdAt\" :1519307449000, \"amount\" : 179,\"maskedNumber\" : \"378282******0005\",\"paymentMethodImageUrl\" : \"https://assets.braintreegateway.com/payment_method_logo/american_express.png?environment=sandbox\",\"currencyIsoCode\" : \"USD\",\"escrowStatus\" : \"\",\"merchantName\" : \"samplemerchant\",\"customerId\" : \"e023924b-b6fc-11e6-a234-876e66a4b4dc\",\"recurring\" : true,\"status\" : \"SETTLED\",\"responseText\" : \"Approved\",\"refundTransactionId\" : \"\",\"billingPeriodStart\" : 1519257600000,\"billingPeriodEnd\" : 1550707200000} ]}}");
        }

        public async Task<DefaultResponseData<GetPaymentDetailsResponseData>> GetPaymentDetails([Header("X-Auth-Token")] string authToken, GetPaymentDetailsRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Returns one stored payment method with a masked card number, an expiry string and a
            // nested billing address, whatever GetPaymentDetailsRequestData is passed in.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetPaymentDetailsResponseData>>("{\"status\" : \"ok\",\"message\" : {\"paymentMethod\" : {\"token\" : \"fgtmp8\",\"maskedNumber\" : \"411111******1111\",\"expiryDate\" : \"10/2020\",\"paymentInfo\" : {\"paymentMethodNonce\" : \"\",\"cardHolderName\" : \"Jane Sample\",\"billingAddress\" : {\"street\" : \"Sample Street\",\"city\" : \"Sampletown\",\"state\" : \"DZ\",\"zip\" : \"1234\",\"countryCode\" : \"US\",\"countryName\" : \"United States\"}}}  }}");
        }

        public async Task<DefaultResponseData<object>> UpdatePaymentDetails([Header("X-Auth-Token")] string authToken, [Body] UpdatePaymentDetailsRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Here "message" is a plain string, so with the object type argument Message ends up
            // holding a string rather than a JSON object.
            return JsonConvert.DeserializeObject<DefaultResponseData<object>>("{\"status\" : \"ok\",\"message\" : \"ok\" }");
        }

        public async Task<DefaultResponseData<SubscriptionInfoData>> GetSubscriptionInfo([Header("X-Auth-Token")] string authToken, string proId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Describes a subscription whose current plan is PREMIUM_MONTHLY with FREEMIUM pending
            // and canCancelPendingPlan false, so callers see a pending plan change that cannot be
            // cancelled. The proId argument is ignored.
            return JsonConvert.DeserializeObject<DefaultResponseData<SubscriptionInfoData>>("{\"status\" : \"ok\",\"message\" : {\"currentPlan\" : \"PREMIUM_MONTHLY\",\"canCancelPendingPlan\" : false, \"currentPlanBillingEndDate\" : 1543104000000, \"pendingPlan\" : \"FREEMIUM\"}}");
        }

        public async Task<DefaultResponseData<object>> CreatePayment([Header("X-Auth-Token")] string authToken, [Body] CreatePaymentRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Because the response type is object, Json.NET turns the nested transaction into a
            // JObject rather than a typed model, so callers must read its fields by name. This
            // sale has status SUBMITTED_FOR_SETTLEMENT, amount 1100, recurring false and a null
            // planId.
            return JsonConvert.DeserializeObject<DefaultResponseData<object>>("{\"status\":\"ok\",\"message\":{\"transaction\":{\"id\":\"agdwahf2\",\"planId\":null,\"transactionType\":\"sale\",\"createdAt\":1552374402000,\"amount\":1100,\"maskedNumber\":\"401288******1881\",\"paymentMethodImageUrl\":\"https://assets.braintreegateway.com/payment_method_logo/visa.png?environment=sandbox\",\"currencyIsoCode\":\"USD\",\"escrowStatus\":\"\",\"merchantName\":\"samplemerchant\",\"customerId\":null,\"recurring\":false,\"status\":\"SUBMITTED_FOR_SETTLEMENT\",\"responseText\":\"Approved\",\"refundTransactionId\":\"\",\"billingPeriodStart\":1552374402000,\"billingPeriodEnd\":1552374402000}}");
        }
    }
}
