/*
 * Supplies fixed payout bank-account responses for IPayoutAPI, with each method waiting one second
 * and ignoring its arguments. Both methods parse the same business bank-account JSON, but they
 * differ in the runtime type left in Message.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Rest.Interfaces;
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Mock.Rest
{
    public class MockPayoutAPI : IPayoutAPI
    {
        public MockPayoutAPI()
        {
        }

        public async Task<DefaultResponseData<object>> GetBankAccount([Header("X-Auth-Token")] string authToken,
            string proId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Deserialized straight into DefaultResponseData<object>, so Message holds a JObject
            // whose fields callers look up by name.
            return JsonConvert.DeserializeObject<DefaultResponseData<object>>("{\"status\" : \"ok\",\"message\" : {\"businessName\" :\"This is a Test businesss 1549437322486\",\"type\":\"BANK_ACCOUNT\",\"transferMethodCountry\":\"US\",\"transferMethodCurrency\":\"USD\",\"bankAccountId\":\"51234567890123\",\"bankAccountPurpose\":\"SAVINGS\",\"branchId\":\"021000021\",\"profileType\":\"BUSINESS\",\"token\":\"trm-3860276d-e7e2-4e52-b21a-8fc2f133f20e\",\"status\":\"ACTIVATED\",}}");            
        }

        public async Task<DefaultResponseData<object>> SaveBankAccount([Header("X-Auth-Token")] string authToken, [Body] SaveBankAccountRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            // This parse targets the typed BusinessPayoutAccountData model, so the fields are
            // bound to its properties before being rewrapped.
            var bankAccount = JsonConvert.DeserializeObject<DefaultResponseData<BusinessPayoutAccountData>>("{\"status\" : \"ok\",\"message\" : {\"businessName\" :\"This is a Test businesss 1549437322486\",\"type\":\"BANK_ACCOUNT\",\"transferMethodCountry\":\"US\",\"transferMethodCurrency\":\"USD\",\"bankAccountId\":\"51234567890123\",\"bankAccountPurpose\":\"SAVINGS\",\"branchId\":\"021000021\",\"profileType\":\"BUSINESS\",\"token\":\"trm-3860276d-e7e2-4e52-b21a-8fc2f133f20e\",\"status\":\"ACTIVATED\",}}");
            // Copies Status and Message into an object-typed wrapper to match the interface
            // signature. Message keeps its runtime type BusinessPayoutAccountData, so a cast back
            // to that type succeeds, unlike with the JObject from GetBankAccount.
            return new DefaultResponseData<object>()
            {
                Status = bankAccount.Status,
                Message = bankAccount.Message
            };
        }
    }
}
