using System;
using System.Threading.Tasks;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Quotes;
using Newtonsoft.Json;

namespace LanlaRia.Core.Mock.Rest
{
    public partial class MockQuoteAPI
    {
        public async Task<DefaultResponseData<SaveQuoteSelectedTimeResponse>> SaveSelectedTime([Refit.Header("X-Auth-Token")] string authToken, [Refit.Body] SaveQuoteSelectedTimeRequest data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<SaveQuoteSelectedTimeResponse>>(@"{""status"":""ok"",""message"":{""updated"":true}}");
        }

        public async Task<DefaultResponseData<GetQuotesForTaskResponseData>> GetQuotesForTask([Refit.Header("X-Auth-Token")] string authToken, string taskId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetQuotesForTaskResponseData>>(@"{""status"":""ok"",""message"":{""quotesAndPros"":[]}}");
        }

        public async Task<DefaultResponseData<GetQuotesResponseData>> RequestProToQuote([Refit.Header("X-Auth-Token")] string authToken, RequestProToQuoteRequest quoteRequest)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetQuotesResponseData>>(@"{""status"":""ok"",""message"":{""quotes"":[]}}");
        }

        public async Task<DefaultResponseData<GetConsumerUnreadQuoteCountResponseData>> GetConsumerUnreadQuoteCount([Refit.Header("X-Auth-Token")] string authToken, string propertyId)
        {
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<GetConsumerUnreadQuoteCountResponseData>>(@"{""status"":""ok"",""message"":{""unreadQuotes"":0}}");
        }
    }
}
