/*
 * Hands out mock implementations of the REST service interfaces, so code written against those
 * interfaces can run on canned data without a server.
 */
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using System;
using System.Net.Http;

namespace LanlaRia.Core.Mock.Rest
{
    public class MockRestClient
    {
        /// <summary>
        /// Holds no state; every member is static, so no instance is needed to use the factories.
        /// </summary>
        public MockRestClient()
        {
        }

        /// <summary>
        /// Error translation is not mocked: it defers to the shared ApiClient.Instance, so mock
        /// callers get the same ErrorResponse mapping as the real client.
        /// </summary>
        public static ErrorResponse HandleApiException(Exception e)
        {
            return ApiClient.Instance.GetErrorResponse(e);
        }

        /// <summary>
        /// Each factory builds a new mock on every call. A caller that wants to reuse one instance
        /// must keep the reference itself.
        /// </summary>
        public static IUserAPI UserApi()
        {
            return new MockUserApi();
        }

        public static IStaticDataAPI StaticDataApi()
        {
            return new MockStaticDataApi();
        }

        public static IPaymentAPI PaymentAPI()
        {
            return new MockPaymentAPI();
        }

        public static IPayoutAPI PayoutAPI()
        {
            return new MockPayoutAPI();
        }

        public static IProfessionalAPI ProfessionalAPI()
        {
            return new MockProfessionalAPI();
        }

        public static ITaskAPI TaskAPI()
        {
            return new MockTaskAPI();
        }

        public static IInvoiceAPI InvoiceAPI()
        {
            return new MockInvoiceAPI();
        }

        public static IQuoteAPI QuoteAPI()
        {
            return new MockQuoteAPI();
        }

        public static IMediaStorageAPI MediaStorageAPI()
        {
            return new MockMediaStorageAPI();
        }

        public static ICustomerAPI CustomerAPI()
        {
            return new MockCustomerAPI();
        }

        public static IPropertyAPI PropertyAPI()
        {
            return new MockPropertyAPI();
        }

        public static IIdeasAPI IdeasAPI()
        {
            return new MockIdeasAPI();
        }
        
    }
}
