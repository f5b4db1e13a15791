/*
 * Request wrapping a pro customer, named "proCustomer" through Refit's AliasAs.
 */
namespace LanlaRia.Core.Models.User
{
    using Refit;

    public class SaveProCustomerRequestData
    {
        [AliasAs("proCustomer")]
        public ProCustomerData ProCustomer { get; set; }
    }
}
