/*
 * Contract for a pro's invoices by status, the services that invoices are built from, and the
 * consumer's view of invoices; each result comes wrapped in DefaultResponseData.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Invoice;

namespace LanlaRia.Core.Services.Interfaces
{
    public interface IInvoiceService
    {
        /// <summary>
        /// The draft, sent, paid and unpaid lists all take GetInvoiceRequestData and return
        /// GetInvoicesResponseData, differing only in which status they fetch.
        /// </summary>
        Task<DefaultResponseData<GetInvoicesResponseData>> GetDraftInvoices(GetInvoiceRequestData data);

        Task<DefaultResponseData<GetInvoicesResponseData>> GetSentInvoices(GetInvoiceRequestData data);

        Task<DefaultResponseData<GetInvoicesResponseData>> GetPaidInvoices(GetInvoiceRequestData data);

        Task<DefaultResponseData<GetInvoicesResponseData>> GetUnPaidInvoices(GetInvoiceRequestData data);

        Task<DefaultResponseData<ElsaRiaInvoice>> SaveInvoice(ElsaRiaInvoice data);
        /// <summary>
        /// Precanned services are fetched with no argument, while
        /// GetProServicesWithPrecannedServices lists the services of the one pro named by proId.
        /// </summary>
        Task<DefaultResponseData<List<PrecannedService>>> GetAllPrecannedServices();

        Task<DefaultResponseData<List<ProService>>> GetProServicesWithPrecannedServices(string proId);

        Task<DefaultResponseData<ProService>> SaveProService(ProService data);

        /// <summary>
        /// Removal reports its outcome as a bool payload, as RemoveInvoice and SendInvoicePdf do.
        /// </summary>
        Task<DefaultResponseData<bool>> RemoveProServices(RemoveServiceRequestData data);

        Task<DefaultResponseData<GetInvoicesResponseData>> GetConsumerInvoices(GetConsumerInvoicesRequestData data);
        Task<DefaultResponseData<bool>> RemoveInvoice(RemoveInvoiceRequestData data);

        Task<DefaultResponseData<bool>> SendInvoicePdf(string invoiceId);

        Task<DefaultResponseData<GetInvoicesResponseData>> GetConsumerDraftInvoices(GetConsumerInvoicesRequestData data);

        Task<DefaultResponseData<GetConsumerInvoicesForTypeResponseData>> GetConsumerInvoicesForType(GetConsumerInvoicesForTypeRequestData data);
    }
}
