/*
 * Reads and saves a professional's payout bank account through the payout API, which answers with
 * an untyped dynamic payload. Both public methods require a non-empty auth token. On success they
 * hand the response to ConvertToTypedResponse, which picks a business or individual account class
 * from the payload's profileType and rebuilds the payload as that type. A non-ok status is handled
 * differently by each method: reading returns an empty response carrying the status, while saving
 * throws.
 */
using LanlaRia.Core.Constants;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Payment;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace LanlaRia.Core.Services
{
    public class PayoutService : IPayoutService
    {
        private readonly IPayoutAPI payoutAPI;
        private readonly IAuthenticationService _authenticationService;
        public PayoutService(IAuthenticationService authenticationService)
        {
            payoutAPI = ApiClient.Instance.PayoutApi();
            _authenticationService = authenticationService;
        }
        public async Task<DefaultResponseData<PayoutAccountData>> GetBankAccount(string proId)
        {
            try
            {
                if (string.IsNullOrEmpty(_authenticationService.GetAuthToken()))
                {
                    throw new Exception("Cannot Get Payout Bank Account. Not Authorised.");
                }
                DefaultResponseData<dynamic> response = await payoutAPI.GetBankAccount(_authenticationService.GetAuthToken(), proId);
                // Only an exact "ok" status is converted. Any other status returns a response with
                // a null Message and the server's status. Callers get no exception here and must
                // check Status themselves.
                if (response.Status == "ok")
                {
                    return ConvertToTypedResponse(response);
                }
                else
                {
                    return new DefaultResponseData<PayoutAccountData>()
                    {
                        Message = null,
                        Status = response.Status
                    };
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Serializes Message.payoutAccount back to JSON and deserializes it into the chosen
        /// concrete class. The returned Message therefore holds a BusinessPayoutAccountData or
        /// IndividualPayoutAccountData typed as PayoutAccountData. If Message is null, the dynamic
        /// member access throws.
        /// </summary>
        private static DefaultResponseData<PayoutAccountData> ConvertToTypedResponse(DefaultResponseData<dynamic> response)
        {
            PayoutAccountData account;
            string profileType = response.Message.payoutAccount.profileType;
            // The match is exact and case-sensitive: "BUSINESS" selects the business class, and
            // any other value, including null or "business", falls to the individual class.
            if ("BUSINESS".Equals(profileType))
            {
                BusinessPayoutAccountData data = Newtonsoft.Json.JsonConvert.DeserializeObject<BusinessPayoutAccountData>(Newtonsoft.Json.JsonConvert.SerializeObject(response.Message.payoutAccount));
                account = data;
            }
            else
            {
                IndividualPayoutAccountData data = Newtonsoft.Json.JsonConvert.DeserializeObject<IndividualPayoutAccountData>(Newtonsoft.Json.JsonConvert.SerializeObject(response.Message.payoutAccount));
                account = data;
            }
            var newResponse = new DefaultResponseData<PayoutAccountData>
            {
                Status = response.Status,
                Message = account
            };
            return newResponse;
        }

        public async Task<DefaultResponseData<PayoutAccountData>> SaveBankAccount(SaveBankAccountRequestData data)
        {
            try
            {
                if (string.IsNullOrEmpty(_authenticationService.GetAuthToken()))
                {
                    throw new Exception("Cannot save Payout Bank Account. Not Authorised.");
                }
                // The conversion runs only for an "ok" status; any other status throws, so the
                // caller's catch reports the failure.
                DefaultResponseData<dynamic> response = await payoutAPI.SaveBankAccount(_authenticationService.GetAuthToken(), data);
                if (response.Status != "ok")
                {
                    throw new Exception("Cannot save Payout Bank Account. Invalid response status " + response.Status);
                }
                return ConvertToTypedResponse(response);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
