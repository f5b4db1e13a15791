/*
 * Declares the payout calls for saving a bank account and reading it back by pro id, each with the
 * X-Auth-Token header.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using Refit;
using System.Threading.Tasks;

namespace LanlaRia.Core.Rest.Interfaces
{
    [Headers("User-Agent: :request:")]
    public interface IPayoutAPI
    {
        [Post("/v1/payout/bankaccount/save")]
        Task<DefaultResponseData<object>> SaveBankAccount([Header("X-Auth-Token")] string authToken, [Body] SaveBankAccountRequestData data);

        /// <summary>
        /// The payload is typed only as object, so callers must read the account fields on their
        /// own.
        /// </summary>
        [Get("/v1/payout/bankaccount/get/{proId}")]
        Task<DefaultResponseData<object >> GetBankAccount([Header("X-Auth-Token")] string authToken, string proId);
    }
}
