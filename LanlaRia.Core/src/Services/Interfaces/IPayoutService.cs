/*
 * Contract for saving and reading a pro's payout bank account; both calls return the account as
 * PayoutAccountData.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.Professional;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IPayoutService
	{
		Task<DefaultResponseData<PayoutAccountData>> SaveBankAccount(SaveBankAccountRequestData data);

		Task<DefaultResponseData<PayoutAccountData>> GetBankAccount(string proId);
	}
}
