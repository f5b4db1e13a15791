/*
 * LoadCustomersAsync returns void, so callers get no Task to await. GetAllCustomers returns a
 * List.
 */
using System.Collections.Generic;
using LanlaRia.Core.Models.User;

namespace TalbeTo.Core.Services.Interfaces
{
    public interface ICustomerEventHandlerService
    {
        void LoadCustomersAsync();

        List<ProCustomerData> GetAllCustomers();
    }
}
