/*
 * Hands out clients for each backend area of the app, either Refit-generated proxies that call the
 * real server or mock implementations when the stub flag in configuration is set. The real proxies
 * share one HttpClient created by the single lazily built instance, which wraps a logging handler
 * and points at the configured server URL, and they parse JSON with Newtonsoft. Exceptions raised
 * by calls are turned into an ErrorResponse for callers.
 */
using System;
using System.Net.Http;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Mock.Rest;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Rest.Interfaces;
using Refit;

namespace LanlaRia.Core.Rest
{
    public class ApiClient
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards; the static
        /// GetRestServiceFor reads its HttpClient.
        /// </summary>
        private static ApiClient instance;
        /// <summary>
        /// Set in the constructor, so GetRestServiceFor normally takes its first branch and every
        /// real proxy sends through this one logged client.
        /// </summary>
        private HttpClient httpClientWithLogging;

        /// <summary>
        /// The base address lets the relative endpoint paths declared on the Refit interfaces
        /// resolve against the configured server.
        /// </summary>
        private ApiClient()
        {
            // Adds log for HttpClient calls using Refit
            httpClientWithLogging = new HttpClient(new RefitHttpLoggingHandler(null))
            {
                BaseAddress = new Uri(ConfigurationConstants.ApiServerUrl)
            };
        }

        public static ApiClient Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ApiClient();
                }
                return instance;
            }
        }

        /// <summary>
        /// The flag is read on every factory call rather than stored, so each call below checks it
        /// again.
        /// </summary>
        public bool MockMode() => ConfigurationConstants.StubServerApi;

        /// <summary>
        /// Every factory below follows this pattern: a mock implementation when stubbing is on,
        /// otherwise a new Refit proxy built per call over the shared client.
        /// </summary>
        public IUserAPI UserApi()
        {
            if (MockMode())
                return MockRestClient.UserApi();
            return GetRestServiceFor<IUserAPI>();
        }

        public IStaticDataAPI StaticDataApi()
        {
            if (MockMode())
                return MockRestClient.StaticDataApi();
            return GetRestServiceFor<IStaticDataAPI>();
        }

        public IPaymentAPI PaymentApi()
        {
            if (MockMode())
                return MockRestClient.PaymentAPI();
            return GetRestServiceFor<IPaymentAPI>();
        }

        public IPayoutAPI PayoutApi()
        {
            if (MockMode())
                return MockRestClient.PayoutAPI();
            return GetRestServiceFor<IPayoutAPI>();
        }

        public IProfessionalAPI ProfessionalApi()
        {
            if (MockMode())
                return MockRestClient.ProfessionalAPI();
            return GetRestServiceFor<IProfessionalAPI>();
        }

        public ITaskAPI TaskApi()
        {
            if (MockMode())
                return MockRestClient.TaskAPI();
            return GetRestServiceFor<ITaskAPI>();
        }

        public IInvoiceAPI InvoiceApi()
        {
            if (MockMode())
                return MockRestClient.InvoiceAPI();
            return GetRestServiceFor<IInvoiceAPI>();
        }

        public IQuoteAPI QuoteApi()
        {
            if (MockMode())
                return MockRestClient.QuoteAPI();
            return GetRestServiceFor<IQuoteAPI>();
        }

        public IMediaStorageAPI MediaStorageApi()
        {
            if (MockMode())
                return MockRestClient.MediaStorageAPI();
            return GetRestServiceFor<IMediaStorageAPI>();
        }

        public ICustomerAPI CustomerApi()
        {
            if (MockMode())
                return MockRestClient.CustomerAPI();
            return GetRestServiceFor<ICustomerAPI>();
        }

        public IPropertyAPI PropertyApi()
        {
            if (MockMode())
                return MockRestClient.PropertyAPI();
            return GetRestServiceFor<IPropertyAPI>();
        }

        public IIdeasAPI IdeasApi()
        {
            if (MockMode())
                return MockRestClient.IdeasAPI();
            return GetRestServiceFor<IIdeasAPI>();
        }

        /// <summary>
        /// Static, yet it reaches the single instance; that is set by the time any factory runs,
        /// because factories are instance methods reached through Instance. If the shared client
        /// were null, Refit would build its own from the URL, without the logging handler.
        /// </summary>
        private static T GetRestServiceFor<T>()
        {
            if (instance.httpClientWithLogging != null)
            {
                return RestService.For<T>(instance.httpClientWithLogging, new RefitSettings(new NewtonsoftJsonContentSerializer()));
            }

            return RestService.For<T>(ConfigurationConstants.ApiServerUrl, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }

        /// <summary>
        /// Passes the exception on to GetErrorResponse unchanged.
        /// </summary>
        public ErrorResponse HandleApiException(Exception e)
        {
            return GetErrorResponse(e);
        }

        /// <summary>
        /// For an ApiException the response body is read as an ErrorResponse; if that read throws,
        /// ErrorObject holds the message of the read failure, not of the HTTP error. Any other
        /// exception yields a new ErrorResponse carrying its message. A null argument fails the
        /// type test, so e.Message then throws NullReferenceException.
        /// </summary>
        public ErrorResponse GetErrorResponse(Exception e)
        {
            ErrorResponse errorResponse = null;
            if (e is ApiException)
            {
                ApiException ex = e as ApiException;
                try
                {
                    errorResponse = ex.GetContentAs<ErrorResponse>();
                }
                catch (Exception ex2)
                {
                    errorResponse = new ErrorResponse();
                    errorResponse.ErrorObject = ex2.Message;
                }
            }
            else
            {
                errorResponse = new ErrorResponse();
                errorResponse.ErrorObject = e.Message;
            }
            return errorResponse;
        }
    }
}
