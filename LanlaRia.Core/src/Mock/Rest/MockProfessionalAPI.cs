using System;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Rest.Interfaces;
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Mock.Rest
{
    /// <summary>
    /// Offline professional client: every call ignores its arguments and returns the same sample
    /// pro (or an empty list) after a short delay.
    /// </summary>
    public class MockProfessionalAPI : IProfessionalAPI
    {
        private const string SamplePro = @"{""pro"":{""proId"":""f9b973a2-d141-11e8-96b5-219a941605d1"",""providerTypeIds"":[""34c28316-b551-11e6-b7f0-5907ed2d2eb3""],""businessName"":""Mr Snooker"",""address"":{""countryCode"":""US"",""countryName"":""United States""},""contactInfo"":{""countryCode"":""US"",""phonePrimary"":""+1 212-555-2515""},""additionalInfo"":{""hours"":{}},""accolades"":{""consumerRating"":0},""promotion"":{},""profileType"":""FREEMIUM"",""status"":""ACTIVE""},""categories"":[],""media"":[],""employee"":{""proId"":""f9b973a2-d141-11e8-96b5-219a941605d1"",""email"":""valid@test.com"",""userId"":""f9b8fe71-d141-11e8-96b5-8f36cc39b10c""}}";

        public async Task<DefaultResponseData<GetProListResponseData>> GetProAds([Header("X-Auth-Token")] string authToken, [Body] GetProAdsData data)
        {
            return await GetProList();
        }

        public async Task<DefaultResponseData<GetProListResponseData>> SearchPros([Header("X-Auth-Token")] string authToken, [Body] SearchProData data)
        {
            return await GetProList();
        }

        public async Task<DefaultResponseData<GetProListResponseData>> FindSimilarPros([Header("X-Auth-Token")] string authToken, [Body] FindSimilarProsRequestData data)
        {
            return await GetProList();
        }

        public async Task<DefaultResponseData<GetProfessionalResponseData>> GetProfessional(string proId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetProfessionalResponseData>>(@"{""status"":""ok"",""message"":" + SamplePro + "}");
        }

        public async Task<DefaultResponseData<GetProfessionalResponseData>> GetConsumerProfessional(string proId, string consumerId)
        {
            return await GetProfessional(proId);
        }

        public async Task<DefaultResponseData<GetProReviewsResponseData>> GetReviewsList(string proId, [Body] PagingInfoRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetProReviewsResponseData>>(@"{""status"":""ok"",""message"":{""reviews"":[],""total"":0}}");
        }

        public async Task<DefaultResponseData<AddProReviewResponseData>> AddReview([Header("X-Auth-Token")] string authToken, [Body] AddProReviewRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<AddProReviewResponseData>>(@"{""status"":""ok"",""message"":{""review"":{}}}");
        }

        /// <summary>
        /// The pro passed in is echoed back as saved.
        /// </summary>
        public async Task<DefaultResponseData<GetProfessionalResponseData>> SavePro([Header("X-Auth-Token")] string authToken, [Body] GetProfessionalResponseData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return new DefaultResponseData<GetProfessionalResponseData>() { Status = "ok", Message = data };
        }

        public async Task<DefaultResponseData<InviteProfessionalResponseData>> InvitePro([Header("X-Auth-Token")] string authToken, string propertyId, [Body] InviteProfessionalData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<InviteProfessionalResponseData>>(@"{""status"":""ok"",""message"":{""isNew"":""true""}}");
        }

        public async Task<DefaultResponseData<ProTotalsData>> GetTotals([Header("X-Auth-Token")] string authToken, string professionalId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<ProTotalsData>>(@"{""status"":""ok"",""message"":{""customerCount"":3,""taskOpenCount"":2,""taskDoneCount"":1,""invoiceDraftCount"":1,""invoiceSendCount"":1,""invoicePaidCount"":0,""quoteReceivedCount"":1,""quoteQuotedCount"":0,""quoteAcceptedCount"":0,""quoteReceivedNotViewedCount"":1}}");
        }

        public async Task<DefaultResponseData<SearchCategoriesResponseData>> SearchCategories([Header("X-Auth-Token")] string authToken, SearchCategoriesRequestData searchData)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<SearchCategoriesResponseData>>(@"{""status"":""ok"",""message"":{""categories"":[]}}");
        }

        public async Task<DefaultResponseData<GetProClientsResponseData>> GetProClients([Header("X-Auth-Token")] string authToken, [Body] GetProClientsRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetProClientsResponseData>>(@"{""status"":""ok"",""message"":{""users"":[],""total"":0}}");
        }

        private async Task<DefaultResponseData<GetProListResponseData>> GetProList()
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetProListResponseData>>(@"{""status"":""ok"",""message"":{""pros"":[" + SamplePro + "]}}");
        }
    }
}
