/*
 * Stands in for the customer REST interface with canned replies. Each method waits one second,
 * ignores its auth token and request body, and deserializes a fixed JSON string into the response
 * wrapper type the interface declares. Nothing is stored between calls, so the methods can be
 * called in any order and every call returns identical data.
 */
using System;
using LanlaRia.Core.Rest.Interfaces;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Ideas;
using Newtonsoft.Json;
using LanlaRia.Core.Models.User;
using Refit;

namespace LanlaRia.Core.Mock.Rest
{
    /// <summary>
    /// Implements ICustomerAPI so code written against that interface can run without a server. It
    /// holds no fields.
    /// </summary>
    public class MockCustomerAPI : ICustomerAPI
    {
        /// <summary>
        /// The constructor is empty because there is no state to set up.
        /// </summary>
        public MockCustomerAPI()
        {
        }

        /// <summary>
        /// Returns a single customer whose ids and contact details match the first entry of
        /// GetProCustomers, so list and detail views agree with each other. Any customer id in the
        /// request body has no effect on the result.
        /// </summary>
        public async Task<DefaultResponseData<GetProCustomerResponseData>> GetProCustomer([Header("X-Auth-Token")]string authToken, [Body] GetProCustomerRequestData data)
        {
            // A one-second delay imitates network latency before each fixed reply.
            await Task.Delay(TimeSpan.FromSeconds(1));
            // The sample JSON has a trailing comma after the customer object, which
            // Newtonsoft.Json accepts.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetProCustomerResponseData>>(@"{""status"":""ok"",""message"":{""customer"":{""proCustomerId"":""1767950d-6e30-11e8-9390-4ba18bc4ad94"",""proId"":""e023924b-b6fc-11e6-a234-876e66a4b499"",""consumerId"": ""d444614c-6a4c-11e8-97c4-219259c0fc3b"",""firstName"":""ProCustomer_Name"",""lastName"":""ProCustomer_LastName"",""email"":""ProCustomer@mail.example"",""countryCode"":""ZA"",""phone"":""(555) 010-0199"",""street"":""1 Somewhere"",""city"":""Cape Town"",""state"":""WC"",""zip"":""8000"",""avatarURLFormatted"":""https://thumbnails.example/profile-avatar/fakeImage1/fakeImage1?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20180607T130859Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=YOUR_ACCESS_KEY_ID%2F20180607%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=YOUR_SIGNATURE"",""avatarURLIsInternal"":""true""},}}");
        }

        /// <summary>
        /// Returns the same list whatever the request body contains, so no value in data changes
        /// which customers come back.
        /// </summary>
        public async Task<DefaultResponseData<GetProCustomersResponseData>> GetProCustomers([Header("X-Auth-Token")]string authToken, [Body] GetProCustomersRequestData data)
        {
            // Same one-second latency as the other methods; without it the reply would return as
            // soon as JSON parsing finishes.
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Two fixed customers; the second has an empty avatar URL and no state.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetProCustomersResponseData>>
                (@"{""status"":""ok"",""message"":{""customers"":[{""proCustomerId"":""1767950d-6e30-11e8-9390-4ba18bc4ad94"",""proId"":""e023924b-b6fc-11e6-a234-876e66a4b499"",""consumerId"": ""d444614c-6a4c-11e8-97c4-219259c0fc3b"",""firstName"":""ProCustomer_Name"",""lastName"":""ProCustomer_LastName"",""email"":""ProCustomer@mail.example"",""countryCode"":""ZA"",""phone"":""(555) 010-0199"",""street"":""1 Somewhere"",""city"":""Cape Town"",""state"":""WC"",""zip"":""8000"",""avatarURLFormatted"":""https://thumbnails.example/profile-avatar/fakeImage1/fakeImage1?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20180607T130859Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=YOUR_ACCESS_KEY_ID%2F20180607%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=YOUR_SIGNATURE"",""avatarURLIsInternal"":""true""},{""proCustomerId"":""175ebb67-6e30-11e8-9390-afb6e798ac7f"",""proId"":""e023924b-b6fc-11e6-a234-876e66a4b499"",""consumerId"": ""3a895ae4-b639-11e6-a3b9-2987dc5158df"",""firstName"":""Tester3"",""lastName"":""Three"",""email"":""Tester3@mail.example"",""countryCode"":""ZA"",""phone"":""(555) 010-0123"",""street"":""1 Nowhere Street "",""city"":""Bellville"",""zip"":""7530"",""avatarURLFormatted"":"""",""avatarURLIsInternal"":""true""}]}}");
        }

        /// <summary>
        /// Returns a saved record whose ids and country code differ from those of the customer the
        /// get methods return, so fetching after saving will not show the saved record.
        /// </summary>
        public async Task<DefaultResponseData<SaveProCustomerResponseData>> SaveProCustomer([Header("X-Auth-Token")]string authToken, [Body] ProCustomerData data)
        {
            // The delay comes before parsing, so the awaiting caller resumes after about a second
            // even though the reply is fixed.
            await Task.Delay(TimeSpan.FromSeconds(1));
            // The reply never reflects the posted data.
            return JsonConvert.DeserializeObject<DefaultResponseData<SaveProCustomerResponseData>>(@"{""status"": ""ok"",""message"": {""proCustomer"": {""proCustomerId"":""dcafdc16-417d-11e8-bb1f-113e7e53308e"",""proId"": ""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""consumerId"": ""f15290f6-6a53-11e8-97c4-638e91f9f1ab"",""firstName"":""ProCustomer_Name"",""lastName"":""ProCustomer_LastName"",""email"":""ProCustomer@mail.example"",""countryCode"":""US"",""phone"":""(555) 010-0199"",""street"":""1 Somewhere"",""city"":""Cape Town"",""zip"":""8000""}}}");
        }
    }
}
