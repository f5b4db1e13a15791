/*
 * Contract for listing, fetching and saving a pro's customers; each result comes wrapped in
 * DefaultResponseData, and unlike the REST interfaces no method takes an auth token argument.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface ICustomerService
	{
		Task<DefaultResponseData<GetProCustomersResponseData>> GetProCustomers(GetProCustomersRequestData requestData);

		Task<DefaultResponseData<SaveProCustomerResponseData>> SaveProCustomer(ProCustomerData data);

		Task<DefaultResponseData<GetProCustomerResponseData>> GetProCustomer(GetProCustomerRequestData requestData);
	}
}
