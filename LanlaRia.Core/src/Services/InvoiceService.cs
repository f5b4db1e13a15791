/*
 * Wraps the invoice REST API for listing invoices, saving and removing invoices and pro services,
 * listing precanned services, and sending invoice PDFs. Each call is authorized with the token
 * from the authentication service. Two styles coexist. List and fetch methods return the API
 * response unchanged whatever its status. Save, remove and send methods throw an exception naming
 * the status when it is not OK. The remove and send methods also replace the API's result with a
 * new response whose message is just true, so callers learn that the call succeeded but not what
 * the server returned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;

namespace LanlaRia.Core.Services
{
    public class InvoiceService : IInvoiceService
    {
        private readonly IInvoiceAPI invoiceAPI;
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// The invoice API comes from the shared ApiClient singleton; the authentication service
        /// only supplies the token.
        /// </summary>
        public InvoiceService(IAuthenticationService authenticationService)
        {
            invoiceAPI = ApiClient.Instance.InvoiceApi();
            _authenticationService = authenticationService;
        }

        /// <summary>
        /// No status check here: a non-OK response reaches the caller, who must inspect Status. The
        /// four pro-side list methods share one request type and differ only in the endpoint they
        /// call.
        /// </summary>
        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetDraftInvoices(GetInvoiceRequestData data)
        {
            try
            {
                return await invoiceAPI.GetDraftInvoices(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetSentInvoices(GetInvoiceRequestData data)
        {
            try
            {
                return await invoiceAPI.GetSentInvoices(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetPaidInvoices(GetInvoiceRequestData data)
        {
            try
            {
                return await invoiceAPI.GetPaidInvoices(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetUnPaidInvoices(GetInvoiceRequestData data)
        {
            try
            {
                return await invoiceAPI.GetUnPaidInvoices(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// On OK the API's own response is returned, so its message is the invoice as the server
        /// sent it back.
        /// </summary>
        public async Task<DefaultResponseData<ElsaRiaInvoice>> SaveInvoice(ElsaRiaInvoice data)
        {
            try
            {
                var result = await invoiceAPI.SaveInvoice(_authenticationService.GetAuthToken(), data);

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
        /// Takes no request body; only the token is sent.
        /// </summary>
        public async Task<DefaultResponseData<List<PrecannedService>>> GetAllPrecannedServices()
        {
            try
            {
                return await invoiceAPI.GetAllPrecannedServices(_authenticationService.GetAuthToken());
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// The pro id is passed through as a raw string.
        /// </summary>
        public async Task<DefaultResponseData<List<ProService>>> GetProServicesWithPrecannedServices(string proId)
        {
            try
            {
                return await invoiceAPI.GetProServicesWithPrecannedServices(_authenticationService.GetAuthToken(), proId);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public async Task<DefaultResponseData<ProService>> SaveProService(ProService data)
        {
            try
            {
                // Same OK-or-throw handling as SaveInvoice, returning the server's version of the
                // service.
                var result = await invoiceAPI.SaveProService(_authenticationService.GetAuthToken(), data);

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

        public async Task<DefaultResponseData<bool>> RemoveProServices(RemoveServiceRequestData data)
        {
            try
            {
                // Only the result's status is used; its message is dropped.
                var result = await invoiceAPI.RemoveProServices(_authenticationService.GetAuthToken(), data);
                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    // Status is set to OK explicitly because this is a new object, not one copied
                    // from result.
                    return new DefaultResponseData<bool>
                    {
                        Status = ResponseStatus.STATUS_OK,
                        Message = true
                    };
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
        /// The consumer-side lists also return unchecked, like the pro-side lists above.
        /// </summary>
        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetConsumerInvoices(GetConsumerInvoicesRequestData data)
        {
            try
            {
                return await invoiceAPI.GetConsumerInvoices(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetConsumerDraftInvoices(GetConsumerInvoicesRequestData data)
        {
            try
            {
                return await invoiceAPI.GetConsumerDraftInvoices(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// This call uses its own request and response types instead of the shared
        /// GetInvoicesResponseData.
        /// </summary>
        public async Task<DefaultResponseData<GetConsumerInvoicesForTypeResponseData>> GetConsumerInvoicesForType(GetConsumerInvoicesForTypeRequestData data)
        {
            try
            {
                return await invoiceAPI.GetConsumerInvoicesForType(_authenticationService.GetAuthToken(), data);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public async Task<DefaultResponseData<bool>> RemoveInvoice(RemoveInvoiceRequestData data)
        {
            try
            {
                // Same pattern as RemoveProServices: on OK a fresh response carrying true replaces
                // the API result.
                var result = await invoiceAPI.RemoveInvoice(_authenticationService.GetAuthToken(), data);
                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    return new DefaultResponseData<bool>
                    {
                        Status = ResponseStatus.STATUS_OK,
                        Message = true
                    };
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

        public async Task<DefaultResponseData<bool>> SendInvoicePdf(string data)
        {
            try
            {
                // The string argument is passed unchanged to the API, and on OK a response
                // carrying true replaces the API result.
                var result = await invoiceAPI.SendInvoicePdf(_authenticationService.GetAuthToken(), data);

                if (result.Status == ResponseStatus.STATUS_OK)
                {
                    return new DefaultResponseData<bool>
                    {
                        Status = ResponseStatus.STATUS_OK,
                        Message = true
                    };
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
