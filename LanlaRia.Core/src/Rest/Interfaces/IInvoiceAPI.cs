/*
 * Declares the invoice endpoints as a Refit interface. Invoices are listed by state (draft, sent,
 * paid, unpaid) and also per consumer, saved whole, removed, and sent as PDF. A separate group
 * manages the services a pro offers, built from precanned services. Every method sends the token
 * as the X-Auth-Token header. With a Task<T> return, Refit throws ApiException on a non-success
 * status instead of returning a response.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("User-Agent: :request:")]
    public interface IInvoiceAPI
    {
        /// <summary>
        /// The four state lists share GetInvoiceRequestData and GetInvoicesResponseData and differ
        /// only by path segment, so one caller can pick the state by choosing the method.
        /// </summary>
        [Post("/v1/invoice/draft/list")]
        Task<DefaultResponseData<GetInvoicesResponseData>> GetDraftInvoices([Header("X-Auth-Token")] string authToken, [Body] GetInvoiceRequestData data);

        [Post("/v1/invoice/sent/list")]
        Task<DefaultResponseData<GetInvoicesResponseData>> GetSentInvoices([Header("X-Auth-Token")] string authToken, [Body] GetInvoiceRequestData data);

        [Post("/v1/invoice/paid/list")]
        Task<DefaultResponseData<GetInvoicesResponseData>> GetPaidInvoices([Header("X-Auth-Token")] string authToken, [Body] GetInvoiceRequestData data);

        [Post("/v1/invoice/unpaid/list")]
        Task<DefaultResponseData<GetInvoicesResponseData>> GetUnPaidInvoices([Header("X-Auth-Token")] string authToken, [Body] GetInvoiceRequestData data);

        /// <summary>
        /// The saved ElsaRiaInvoice comes back in the response payload and has the same type as the
        /// body that was sent.
        /// </summary>
        [Post("/v1/invoice/save")]
        Task<DefaultResponseData<ElsaRiaInvoice>> SaveInvoice([Header("X-Auth-Token")] string authToken, [Body] ElsaRiaInvoice data);

        /// <summary>
        /// A GET with no body; only the auth header is sent, and the payload is a plain list.
        /// </summary>
        [Get("/v1/invoice/precannedservice/all")]
        Task<DefaultResponseData<List<PrecannedService>>> GetAllPrecannedServices([Header("X-Auth-Token")] string authToken);

        /// <summary>
        /// The {proId} segment is filled from the proId parameter.
        /// </summary>
        [Get("/v1/invoice/proservices/{proId}")]
        Task<DefaultResponseData<List<ProService>>> GetProServicesWithPrecannedServices([Header("X-Auth-Token")] string authToken, string proId);

        [Post("/v1/invoice/proservice/save")]
        Task<DefaultResponseData<ProService>> SaveProService([Header("X-Auth-Token")] string authToken, [Body]ProService data);

        /// <summary>
        /// The ids to remove go in a request body on a DELETE, and the payload is typed only as
        /// object.
        /// </summary>
        [Delete("/v1/invoice/proservices/remove")]
        Task<DefaultResponseData<object>> RemoveProServices([Header("X-Auth-Token")] string authToken, [Body] RemoveServiceRequestData data);

        [Post("/v1/invoice/consumerinvoices")]
        Task<DefaultResponseData<GetInvoicesResponseData>> GetConsumerInvoices([Header("X-Auth-Token")] string authToken, [Body] GetConsumerInvoicesRequestData data);

        [Delete("/v1/invoice/remove")]
        Task<DefaultResponseData<object>> RemoveInvoice([Header("X-Auth-Token")] string authToken, [Body] RemoveInvoiceRequestData data);

        /// <summary>
        /// A GET that names the invoice in its path; the result payload is typed only as object, so
        /// callers get no typed data back.
        /// </summary>
        [Get("/v1/invoice/pdf/send/{invoiceId}")]
        Task<DefaultResponseData<object>> SendInvoicePdf([Header("X-Auth-Token")] string authToken, string invoiceId);

        [Post("/v1/invoice/draftforconsumer/list")]
        Task<DefaultResponseData<GetInvoicesResponseData>> GetConsumerDraftInvoices([Header("X-Auth-Token")] string authToken, [Body] GetConsumerInvoicesRequestData data);

        /// <summary>
        /// Unlike the other consumer lists, this one returns its own response type,
        /// GetConsumerInvoicesForTypeResponseData.
        /// </summary>
        [Post("/v1/invoice/consumer/type")]
        Task<DefaultResponseData<GetConsumerInvoicesForTypeResponseData>> GetConsumerInvoicesForType([Header("X-Auth-Token")] string authToken, [Body] GetConsumerInvoicesForTypeRequestData data);
    }
}
