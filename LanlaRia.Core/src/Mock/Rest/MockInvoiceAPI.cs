/*
 * Serves canned answers for the IInvoiceAPI contract in place of live HTTP calls: each method
 * waits a fixed delay, then turns a JSON literal into the same DefaultResponseData envelope type
 * through Newtonsoft.Json. No method reads its auth token, request body or id argument, and the
 * class keeps no state, so calls may run in any order and repeat calls give equal results. Each
 * call parses its literal again, so every caller gets fresh objects that it can change without
 * touching later results. Every envelope here reports status ok, so callers' failure branches are
 * never reached through this class.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Models.Invoice;
using Newtonsoft.Json;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Models;
using Refit;

namespace LanlaRia.Core.Mock.Rest
{
    /// <summary>
    /// Implements IInvoiceAPI, so it can be handed to any code that takes that interface. The Refit
    /// Header and Body attributes on the parameters only mirror the interface signature, and
    /// nothing in this class reads them. The invoice list methods share one payload, and the
    /// service methods share matching ids, so lookups that cross calls line up.
    /// </summary>
    public class MockInvoiceAPI : IInvoiceAPI
    {
        /// <summary>
        /// Has no fields to set up, so construction cannot fail and instances need no ordering or
        /// disposal.
        /// </summary>
        public MockInvoiceAPI() {
        
        }

        /// <summary>
        /// Returns four draft invoices no matter what token or filter is passed, so paging or
        /// filtering in the request has no effect on the result. All four entries are identical,
        /// invoiceId included, so a caller that keys a dictionary or list diff by invoiceId will
        /// meet duplicate keys.
        /// </summary>
        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetDraftInvoices([Header("X-Auth-Token")] string authToken, [Body] GetInvoiceRequestData data) {
            // The one second wait lets loading indicators and awaiting code run the way they would
            // against a slow network. The wait ends before any parsing, so a caller sees the delay
            // even if the JSON were to fail.
            await Task.Delay(TimeSpan.FromSeconds(1));
            // In these list entries discount and total are quoted strings ("60", "2980") while
            // number is bare. In the SaveInvoice payload the same fields are bare numbers, so the
            // model's property types must read both forms for both calls to parse.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetInvoicesResponseData>>("{\"status\": \"ok\",\"message\": {\"invoices\":[{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"}]}}");
        }

        /// <summary>
        /// Gives back the same four-invoice payload as GetDraftInvoices, so a screen that shows
        /// drafts and sent invoices side by side shows the same rows in both.
        /// </summary>
        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetSentInvoices([Header("X-Auth-Token")] string authToken, [Body] GetInvoiceRequestData data) {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Each entry already has sendDate and paidDate, so any code that picks a status from
            // which dates are present puts these invoices in the same bucket whichever list they
            // came from.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetInvoicesResponseData>>("{\"status\": \"ok\",\"message\": {\"invoices\":[{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"}]}}");
        }

        /// <summary>
        /// Same four identical invoices again, with no paid-only filtering. Tests that check list
        /// contents cannot tell this call from the other list calls by the data alone.
        /// </summary>
        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetPaidInvoices([Header("X-Auth-Token")] string authToken, [Body] GetInvoiceRequestData data) {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetInvoicesResponseData>>("{\"status\": \"ok\",\"message\": {\"invoices\":[{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"}]}}");
        }

        /// <summary>
        /// Also returns the shared payload, so entries in the unpaid list still carry a paidDate
        /// value. Code that hides paid invoices by checking paidDate would hide all four.
        /// </summary>
        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetUnPaidInvoices([Header("X-Auth-Token")] string authToken, [Body] GetInvoiceRequestData data) {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetInvoicesResponseData>>("{\"status\": \"ok\",\"message\": {\"invoices\":[{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"}]}}");
        }

        /// <summary>
        /// Ignores the invoice passed in and always returns the same saved invoice, so any field
        /// the caller set, such as lines, discount or message, is not echoed back. The returned
        /// invoiceId matches the list entries, so a save followed by a list lookup by id finds a
        /// match.
        /// </summary>
        public async Task<DefaultResponseData<ElsaRiaInvoice>> SaveInvoice([Header("X-Auth-Token")] string authToken, [Body] ElsaRiaInvoice data) {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // The invoice sits under message, with its own message text inside it. Of the four
            // lines, only the first has invoiceLineId and invoiceId
            // filled in. The second line carries a proServiceId, the fourth carries a taskId, and
            // the third carries neither. This gives tests a line tied to a saved service, one tied
            // to a task, and one that is free text.
            return JsonConvert.DeserializeObject<DefaultResponseData<ElsaRiaInvoice>>("{\"status\": \"ok\",\"message\": {\"invoiceId\":\"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\":\"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\":\"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\":7,\"numberFormat\":\"INVOICE-0007\",\"date\":1531735014846,\"discount\":555,\"discountType\":\"AMOUNT\",\"total\":12980,\"paymentType\":\"CC\",\"lastUpdated\":1531749414846,\"sendDate\":1531742214846,\"paidDate\":1531749414846,\"message\":\"Test Message\",\"invoiceLines\":[{\"invoiceLineId\":\"8d21957f-6289-11e8-9c32-8f9451e925b6\",\"invoiceId\":\"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"description\":\"Paint outside of house\",\"quantity\":1,\"price\":600,\"orderId\":1},{\"invoiceLineId\":\"\",\"invoiceId\":\"\",\"proServiceId\":\"5521957f-9989-11e8-9c32-8f9451e925b3\",\"description\":\"Paint inside of house\",\"quantity\":2,\"price\":200,\"orderId\":2},{\"invoiceLineId\":\"\",\"invoiceId\":\"\",\"description\":\"Paint outside of house\",\"quantity\":1,\"price\":500,\"orderId\":3},{\"invoiceLineId\":\"\",\"invoiceId\":\"\",\"taskId\":\"0d21957f-9989-11e8-9c32-8f9451e925b3\",\"description\":\"Paint inside of house\",\"quantity\":1,\"price\":1600,\"orderId\":4}]}}");
        }

        /// <summary>
        /// Returns three precanned services, each with serviceId, description and details filled.
        /// The token is ignored.
        /// </summary>
        public async Task<DefaultResponseData<System.Collections.Generic.List<PrecannedService>>> GetAllPrecannedServices([Header("X-Auth-Token")] string authToken) {
            // Waits only one millisecond, much shorter than the invoice calls, so the continuation
            // still runs after an await, yet service pickers fill in at once.
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            // The serviceIds here reappear in GetProServicesWithPrecannedServices, which lets a
            // test join a pro's services back to this catalogue by serviceId.
            return JsonConvert.DeserializeObject<DefaultResponseData<System.Collections.Generic.List<PrecannedService>>>("{\"status\": \"ok\",\"message\": [{\"serviceId\": \"41208102-5df4-4c70-8ca2-fbe190b0da73\",\"description\": \"Install household tap\",\"details\": \"The installtion or replacement of a household tap.\"},{\"serviceId\": \"41208102-5df4-4c70-8ca2-fbe190b0da75\",\"description\": \"Paving labour per square meter\",\"details\": \"The labour rate for external paving per square meter.\"},{\"serviceId\": \"41208102-5df4-4c70-8ca2-fbe190b0da74\",\"description\": \"Replace household Geyser\",\"details\": \"The replacement of a household geyser.\"}]}");
        }

        /// <summary>
        /// Returns five services whatever proId is passed. The first two have a proServiceId and a
        /// price, and the last three have an empty proServiceId and price 0. This gives callers
        /// both kinds of entry to branch on, one already set up by the pro and one only offered
        /// from the catalogue.
        /// </summary>
        public async Task<DefaultResponseData<System.Collections.Generic.List<ProService>>> GetProServicesWithPrecannedServices([Header("X-Auth-Token")] string authToken, string proId) {
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            // The first two entries share one serviceId, so a map keyed by serviceId would keep
            // only one of them. The fifth entry has no details field, so that property stays at
            // its default after parsing, and its serviceId is not in the GetAllPrecannedServices
            // list.
            return JsonConvert.DeserializeObject<DefaultResponseData<System.Collections.Generic.List<ProService>>>("{\"status\": \"ok\",\"message\": [{\"proServiceId\":\"8d21957f-6289-11e8-9c32-8f9451e92500\", \"proId\":\"z023924b-b6fc-11e6-a234-876e66a4b4db\", \"serviceId\": \"41208102-5df4-4c70-8ca2-fbe190b0da73\",\"description\": \"Install household tap\",\"details\": \"The installtion or replacement of a household tap.\", \"quantity\":1, \"price\":22.8, \"status\":\"ACTIVE\"},{\"proServiceId\":\"8d21957f-6289-11e8-9c32-8f9451e92502\", \"proId\":\"z023924b-b6fc-11e6-a234-876e66a4b4db\", \"serviceId\": \"41208102-5df4-4c70-8ca2-fbe190b0da73\",\"description\": \"My special product\",\"details\": \"My special product details.\", \"quantity\":1, \"price\":358, \"status\":\"ACTIVE\"},{\"proServiceId\":\"\", \"proId\":\"z023924b-b6fc-11e6-a234-876e66a4b4db\", \"serviceId\": \"41208102-5df4-4c70-8ca2-fbe190b0da75\",\"description\": \"Paving labour per square meter\",\"details\": \"The labour rate for external paving per square meter.\", \"quantity\":1, \"price\":0, \"status\":\"ACTIVE\"},{\"proServiceId\":\"\", \"proId\":\"z023924b-b6fc-11e6-a234-876e66a4b4db\", \"serviceId\": \"41208102-5df4-4c70-8ca2-fbe190b0da74\",\"description\": \"Replace household Geyser\",\"details\": \"The replacement of a household geyser.\", \"quantity\":1, \"price\":0, \"status\":\"ACTIVE\"},{\"proServiceId\":\"\", \"proId\":\"z023924b-b6fc-11e6-a234-876e66a4b4db\", \"serviceId\": \"394911c1-94c8-11e8-bff1-d31eb3135e3d\",\"description\": \"Updated Precanned Service Test\", \"quantity\":1, \"price\":0, \"status\":\"ACTIVE\"}]}");
        }

        /// <summary>
        /// Ignores the service passed in and returns a copy of the first entry from
        /// GetProServicesWithPrecannedServices, with the same proServiceId, price 22.8 and ACTIVE
        /// status. A test that saves a new service will therefore get back an id that already
        /// exists in the list.
        /// </summary>
        public async Task<DefaultResponseData<ProService>> SaveProService([Header("X-Auth-Token")] string authToken, ProService data) {
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            // The quantity and price in the reply come from this literal, not from the data
            // argument, so edits a user made before saving are not reflected in the result.
            return JsonConvert.DeserializeObject<DefaultResponseData<ProService>>("{\"status\": \"ok\",\"message\": {\"proServiceId\":\"8d21957f-6289-11e8-9c32-8f9451e92500\", \"proId\":\"z023924b-b6fc-11e6-a234-876e66a4b4db\", \"serviceId\": \"41208102-5df4-4c70-8ca2-fbe190b0da73\",\"description\": \"Install household tap\",\"details\": \"The installtion or replacement of a household tap.\", \"quantity\":1, \"price\":22.8, \"status\":\"ACTIVE\"}}");
        }

        /// <summary>
        /// Reports success for any removal request without changing anything, so a later
        /// GetProServicesWithPrecannedServices call still returns the same five entries.
        /// </summary>
        public async Task<DefaultResponseData<object>> RemoveProServices([Header("X-Auth-Token")] string authToken, [Body] RemoveServiceRequestData data) {
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            // The message is an empty JSON string, so the object-typed payload carries no data,
            // and callers should decide success from status alone.
            return JsonConvert.DeserializeObject<DefaultResponseData<object>>("{\"status\": \"ok\",\"message\": \"\" }");
        }

        /// <summary>
        /// Returns an already completed task holding a zero-length array, with no delay, for any
        /// invoiceId. Code that writes or opens the PDF must cope with zero bytes, for example an
        /// empty file.
        /// </summary>
        public async Task<Byte[]> GetPdfInvoice([Header("X-Auth-Token")] string authToken, string invoiceId) {
            // A new zero-length array is made on each call, so callers cannot share or change one
            // buffer between calls.
            return new byte[0];
        }

        /// <summary>
        /// Returns the same four-invoice payload as the pro-side list calls whatever consumer
        /// request is passed, so consumer and pro screens show the same rows.
        /// </summary>
        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetConsumerInvoices([Header("X-Auth-Token")] string authToken, [Body] GetConsumerInvoicesRequestData data) {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetInvoicesResponseData>>("{\"status\": \"ok\",\"message\": {\"invoices\":[{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"}]}}");
        }

        /// <summary>
        /// Same shared payload again. The consumer request data is not read, so no draft filter
        /// applies.
        /// </summary>
        public async Task<DefaultResponseData<GetInvoicesResponseData>> GetConsumerDraftInvoices([Header("X-Auth-Token")] string authToken, [Body] GetConsumerInvoicesRequestData data) {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetInvoicesResponseData>>("{\"status\": \"ok\",\"message\": {\"invoices\":[{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"},{\"invoiceId\": \"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\": \"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\": \"e023924b-b6fc-11e6-a234-876e66a4b4dd\",\"number\": 7,\"date\": 1530676160366,\"discount\": \"60\",\"discountType\": \"AMOUNT\",\"total\": \"2980\",\"paymentType\": \"CC\",\"lastUpdated\": 1530694160366,\"sendDate\": 1530683360366,\"paidDate\": 1530690560366,\"invoiceLineDescription\": \"Paint outside of house\",\"customerName\": \"Tester14 Fourteen\"}]}}");
        }

        /// <summary>
        /// Reports success without removing anything, so list calls made after it still return the
        /// removed invoice.
        /// </summary>
        public async Task<DefaultResponseData<object>> RemoveInvoice([Header("X-Auth-Token")] string authToken, [Body] RemoveInvoiceRequestData data) {
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<object>>("{\"status\": \"ok\",\"message\": \"\" }");
        }

        /// <summary>
        /// Takes the body as a raw string and ignores it. It sends nothing and only returns the
        /// empty ok envelope after a one millisecond wait.
        /// </summary>
        public async Task<DefaultResponseData<object>> SendInvoicePdf([Header("X-Auth-Token")] string authToken, [Body] string data) {
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<object>>("{\"status\": \"ok\",\"message\": \"\" }");
        }

        /// <summary>
        /// Returns one wrapped entry that holds avatarUrl, businessName and description next to a
        /// full nested invoice, plus a nextId beside the invoices array. The request type is
        /// ignored, so every type asked for gets this same page.
        /// </summary>
        public async Task<DefaultResponseData<GetConsumerInvoicesForTypeResponseData>> GetConsumerInvoicesForType([Header("X-Auth-Token")] string authToken, [Body] GetConsumerInvoicesForTypeRequestData data) {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // The nested invoice's total follows from its lines and discount: 1 × 600 plus 1 × 800
            // makes 1400, and the AMOUNT discount of 60 leaves 1340. Both lines have invoiceLineId
            // and invoiceId filled, unlike the SaveInvoice lines. paymentType here reads "CREDIT
            // CARD" while the other payloads use "CC", so code that compares this value sees both
            // spellings. nextId is a quoted string whose digits match the nested invoice's date.
            // avatarUrl is empty, so image loading must handle a blank address.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetConsumerInvoicesForTypeResponseData>>("{\"status\":\"ok\",\"message\":{\"invoices\":[{\"avatarUrl\":\"\",\"businessName\":\"Electrician Business\",\"description\":\"Paint outside of hous\",\"invoice\":{\"invoiceId\":\"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"proId\":\"z023924b-b6fc-11e6-a234-876e66a4b4db\",\"consumerId\":\"e023924b-b6fc-11e6-a234-876e66a4b4cb\",\"number\":7,\"numberFormat\":\"INVOICE-0007\",\"date\":1554955058186,\"discount\":60,\"discountType\":\"AMOUNT\",\"total\":1340,\"paymentType\":\"CREDIT CARD\",\"lastUpdated\":1554969458186,\"sendDate\":1554962258186,\"paidDate\":1554969458186,\"message\":\"Test Message\",\"invoiceLineDescription\":\"\",\"customerName\":\"Tester6 Six\",\"invoiceLines\":[{\"invoiceLineId\":\"8d21957f-6289-11e8-9c32-8f9451e925b6\",\"invoiceId\":\"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"description\":\"Paint outside of house\",\"quantity\":1,\"price\":600,\"orderId\":1},{\"invoiceLineId\":\"8d21957f-6289-11e8-9c32-8f9451e925b7\",\"invoiceId\":\"8d21957f-6289-11e8-9c32-8f9451e925b3\",\"description\":\"Paint inside of house\",\"quantity\":1,\"price\":800,\"orderId\":2}]}}],\"nextId\":\"1554955058186\"}}");
        }


    }
}
