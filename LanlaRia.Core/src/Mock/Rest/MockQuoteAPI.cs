/*
 * Stands in for the quote REST service. Each IQuoteAPI method waits briefly, then deserializes a
 * fixed JSON payload into the same response type the real client would return. No network call is
 * made, and the result does not depend on the token, body or ids passed in. Every call therefore
 * yields an equal but newly built object graph. The one-second or one-millisecond delays before
 * each return keep callers on their asynchronous path, so loading states in the calling code still
 * run.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Quotes;
using LanlaRia.Core.Rest.Interfaces;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace LanlaRia.Core.Mock.Rest
{
    public partial class MockQuoteAPI : IQuoteAPI
    {
        /// <summary>
        /// Returns a single entry that pairs a QUOTED quote with the task it belongs to. The
        /// quote's taskId matches the task's taskId, so code that joins the two by id finds a
        /// match. The status requested in data does not filter the result.
        /// </summary>
        public async Task<DefaultResponseData<GetQuotesResponseData>> GetQuotesForStatus([Refit.Header("X-Auth-Token")] string authToken, [Refit.Body] GetQuotesForStatusRequestData data)
        {
            // The one-second wait makes the await complete later rather than at once, so screens
            // that list quotes show a visible pause before data arrives.
            await Task.Delay(TimeSpan.FromSeconds(1));
            // In this verbatim string each doubled quote stands for one JSON quote character.
            // Parsing on every call gives each caller its own objects, so changing a returned
            // result cannot alter what later calls return.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetQuotesResponseData>>(
                @"{""status"":""ok"",""message"":{""quotes"":[{""quote"":{""quoteId"":""28135bab-dcf7-11e8-916a-0f30d3573611"",""taskId"":""2d3044b0-b7aa-11e6-9b52-515e39f307c6"",""proId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""status"":""QUOTED"",""quoteSend"":1486392835711,""quoteRequested"":1486392835711,""description"":""Just a quick description"",""timesAvailable"":[1486392835711,1486392835715],""selectedTime"":1486392835711,""estimatedCosT"":""$20""},""task"":{""taskId"":""2d3044b0-b7aa-11e6-9b52-515e39f307c6"",""propertyId"":""7395c6fc-b63b-11e6-a3b9-936ea622e425"",""name"":""Test Existing Quote"",""description"":""Change electric lightbulb"",""categoryId"":""15f20bd7-e6fc-11e6-b2a7-21a006c93b41"",""status"":""REQUEST_QUOTE"",""quoteRequested"":1540888596621,""created"":1540888596620,""createdBy"":"" "",""lastUpdated"":1540888596621,""lastUpdatedBy"":"" "",""taskType"":""CONSUMER_TASK""}}]}}"
            );
        }

        /// <summary>
        /// The reply does not reflect the fields of the Quote argument. Every call yields the same
        /// placeholder values, whatever is being saved.
        /// </summary>
        public async Task<DefaultResponseData<SaveQuoteRequestData>> SaveQuote([Refit.Header("X-Auth-Token")] string authToken, [Refit.Body] Quote data)
        {
            // Same one-second pause as GetQuotesForStatus, so save actions pass through their
            // waiting state before the reply arrives.
            await Task.Delay(TimeSpan.FromSeconds(1));
            // Values are placeholders: text fields hold the word string, and the numeric times are
            // zero, with a single zero in the times list.
            return JsonConvert.DeserializeObject<DefaultResponseData<SaveQuoteRequestData>>(
                @"{""quoteId"": ""string"",""taskId"": ""string"",""proId"": ""string"",""statu"": ""NOT_ACTIONED"",""quoteSend"": 0,""quoteRequested"": 0,""description"": ""string"",""availableTimes"": [0],""selectedTime"": 0,""estimatedCos"": ""string""}"
            );
        }

        /// <summary>
        /// Reports success for any quoteId, with message.quote set to true; no stored state
        /// changes.
        /// </summary>
        public async Task<DefaultResponseData<UpdateQuoteViewedResponseData>> UpdateQuoteViewedStatus([Refit.Header("X-Auth-Token")] string authToken, string quoteId)
        {
            // A one-millisecond delay still returns an unfinished task, so the await completes
            // asynchronously while marking a quote as viewed stays near instant.
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<UpdateQuoteViewedResponseData>>(
                @"{""status"": ""ok"",""message"": { ""quote"" : true } }"
            );
        }

        /// <summary>
        /// Reports success with an empty message for any quoteId. Nothing is removed, so a later
        /// GetAllReceivedQuotes still returns the same quotes.
        /// </summary>
        public async Task<DefaultResponseData<DeleteQuoteResponseData>> DeleteQuote([Refit.Header("X-Auth-Token")] string authToken, string quoteId)
        {
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            return JsonConvert.DeserializeObject<DefaultResponseData<DeleteQuoteResponseData>>(
                @"{""status"": ""ok"",""message"": """" }"
            );
        }


        /// <summary>
        /// Returns two tasks under the same propertyId: the first carries two quotes from different
        /// pros, the second carries one. Each quote entry bundles the quote with a pro profile and
        /// an employee record, and each quote's taskId matches its enclosing task. The propertyId
        /// argument does not select among them.
        /// </summary>
        public async Task<DefaultResponseData<GetTasksAndQuotesResponseData>> GetAllReceivedQuotes([Refit.Header("X-Auth-Token")] string authToken, string propertyId)
        {
            // Same one-millisecond pause as UpdateQuoteViewedStatus, keeping completion
            // asynchronous.
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            // The quote entries differ in shape on purpose for consumers: one has selectedTime
            // without timesAvailable, while the other two list two timesAvailable values and no
            // selectedTime. Likewise, two pros carry an empty promotion object while one has a
            // title and description, so both optional-field cases reach the calling code.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetTasksAndQuotesResponseData>>(
                @"{""status"":""ok"",""message"":{""tasks"":[{""task"":{""lastUpdated"":1537177641002,""lastUpdatedBy"":""282e91ce-67f1-11e8-a273-7f1c394907d2"",""taskType"":""CONSUMER_TASK"",""createdBy"":""282e91ce-67f1-11e8-a273-7f1c394907d2"",""created"":1537177641001,""name"":""Plumbers"",""description"":""Install toilet"",""quoteRequested"":1537177641001,""propertyId"":""5b72f591-67f1-11e8-a273-a3cf85937011"",""taskId"":""abfd5b22-ba5e-11e8-ad5e-1127c628d38f"",""categoryId"":""15f20bd7-e6fc-11e6-b2a7-21a006c93b42"",""status"":""REQUEST_QUOTE""},""quotes"":[{""quote"":{""quoteId"":""e929e8b3-ba5e-11e8-ad5e-9b2c27a9d363"",""taskId"":""abfd5b22-ba5e-11e8-ad5e-1127c628d38f"",""proId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""status"":""QUOTED"",""quoteSend"":1537177943961,""quoteRequested"":1537177743633,""description"":""Install toilet according to customer specs."",""selectedTime"":1543968000000,""estimatedCost"":""$1600"",""viewed"":true},""pro"":{""address"":{""street"":""7263 Hall Court"",""city"":""North Canton"",""state"":""OH"",""zip"":""44720"",""countryCode"":""US"",""countryName"":""United States""},""contactInfo"":{""countryCode"":""US"",""phonePrimary"":""+1 202-555-0100""},""avatarURL"":""03385766-b5a7-11e8-96d9-317412e3aba0"",""businessName"":""XYZ Business"",""coordinates"":{""latitude"":40.9093869,""longitude"":-81.4075711},""profileType"":""PREMIUM_MONTHLY"",""proId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""additionalInfo"":{""hours"":{""closedOnHolidays"":false}},""avatarURLFormatted"":""https://media-thumbnails.example/profile-avatar/03385766-b5a7-11e8-96d9-317412e3aba0/03385766-b5a7-11e8-96d9-317412e3aba0?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20190128T090602Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=YOUR_ACCESS_KEY_ID%2F20190128%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=YOUR_SIGNATURE"",""shareUrl"":""http://localhost:8080/share/pro/e023924b-b6fc-11e6-a234-876e66a4b4dc"",""providerTypeIds"":[""34c28316-b551-11e6-b7f0-5907ed2d2eb0""],""accolades"":{""consumerRating"":0},""avatarURLIsInternal"":""true"",""promotion"":{},""status"":""AWAITING_PREMIUM_COMPLETION""},""employee"":{""proId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""role"":""ADMINISTRATOR"",""firstName"":""First"",""lastName"":""Last"",""userId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""userType"":""EMPLOYEE"",""avatarURL"":""158131a2-41be-11e8-8a4f-b328b0f90187"",""status"":""ACTIVATED"",""createdDate"":1523613453987,""source"":""Test Data Seed"",""lastChanged"":1531213752658}},{""quote"":{""quoteId"":""e47c0660-ba85-11e8-ad5e-ebfd94305eb1"",""taskId"":""abfd5b22-ba5e-11e8-ad5e-1127c628d38f"",""proId"":""e023924b-104f-11e6-a234-876e66a4b499"",""status"":""QUOTED"",""quoteSend"":1537194557798,""quoteRequested"":1537194486155,""description"":""16m2 to be done."",""timesAvailable"":[1537279200000,1537365600000],""estimatedCost"":""$2100"",""viewed"":true},""pro"":{""address"":{""street"":""addressline1"",""city"":""Paarl"",""state"":""state"",""zip"":""7620"",""countryCode"":""ZA"",""countryName"":""South Africa""},""contactInfo"":{""countryCode"":""US"",""phonePrimary"":""232-945392929""},""businessName"":""Cast and Iron"",""coordinates"":{""latitude"":-33.92999,""longitude"":18.42411},""profileType"":""NOT_SELECTED"",""proId"":""e023924b-104f-11e6-a234-876e66a4b499"",""additionalInfo"":{""hours"":{""notes"":""8:00 - 17:00""}},""avatarURLFormatted"":"""",""shareUrl"":""http://localhost:8080/share/pro/e023924b-104f-11e6-a234-876e66a4b499"",""providerTypeIds"":[],""accolades"":{""consumerRating"":0},""avatarURLIsInternal"":""true"",""promotion"":{""title"":""10% Off some product"",""description"":""This is just a test for description of the title before.  Some more text about the promo etc.""},""status"":""UNCLAIMED""},""employee"":{""proId"":""e023924b-104f-11e6-a234-876e66a4b499"",""role"":""ADMINISTRATOR"",""firstName"":""Iron"",""lastName"":""Bru"",""userId"":""e023924b-104f-11e6-a234-876e66a4b499"",""userType"":""EMPLOYEE"",""avatarURL"":""avatarImg_1"",""status"":""ACTIVATED"",""createdDate"":1523613453987,""source"":""Test Data Seed"",""lastChanged"":1531213752658}}]},{""task"":{""lastUpdated"":1548322281380,""lastUpdatedBy"":""282e91ce-67f1-11e8-a273-7f1c394907d2"",""taskType"":""CONSUMER_TASK"",""createdBy"":""282e91ce-67f1-11e8-a273-7f1c394907d2"",""created"":1548322281379,""name"":""Build Water Plant"",""description"":""ACCORDING TO SPECS"",""quoteRequested"":1548322281379,""propertyId"":""5b72f591-67f1-11e8-a273-a3cf85937011"",""taskId"":""cf4c8f56-1fba-11e9-8bdb-2d5212c41804"",""categoryId"":""5c4505a6-cd38-11e8-853f-319c5b7adbe1"",""status"":""REQUEST_QUOTE""},""quotes"":[{""quote"":{""quoteId"":""ede9c778-1fba-11e9-8bdb-29f7ba771ea5"",""taskId"":""cf4c8f56-1fba-11e9-8bdb-2d5212c41804"",""proId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""status"":""QUOTED"",""quoteSend"":1548322413151,""quoteRequested"":1548322332741,""description"":""DO WORDK ACCORDING TO SPECIFICATION."",""timesAvailable"":[1548406800000,1548838800000],""estimatedCost"":""$3500"",""viewed"":true},""pro"":{""address"":{""street"":""7263 Hall Court"",""city"":""North Canton"",""state"":""OH"",""zip"":""44720"",""countryCode"":""US"",""countryName"":""United States""},""contactInfo"":{""countryCode"":""US"",""phonePrimary"":""+1 202-555-0100""},""avatarURL"":""03385766-b5a7-11e8-96d9-317412e3aba0"",""businessName"":""XYZ Business"",""coordinates"":{""latitude"":40.9093869,""longitude"":-81.4075711},""profileType"":""PREMIUM_MONTHLY"",""proId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""additionalInfo"":{""hours"":{""closedOnHolidays"":false}},""avatarURLFormatted"":""https://media-thumbnails.example/profile-avatar/03385766-b5a7-11e8-96d9-317412e3aba0/03385766-b5a7-11e8-96d9-317412e3aba0?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20190128T090602Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=YOUR_ACCESS_KEY_ID%2F20190128%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=YOUR_SIGNATURE"",""shareUrl"":""http://localhost:8080/share/pro/e023924b-b6fc-11e6-a234-876e66a4b4dc"",""providerTypeIds"":[""34c28316-b551-11e6-b7f0-5907ed2d2eb0""],""accolades"":{""consumerRating"":0},""avatarURLIsInternal"":""true"",""promotion"":{},""status"":""AWAITING_PREMIUM_COMPLETION""},""employee"":{""proId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""role"":""ADMINISTRATOR"",""firstName"":""First"",""lastName"":""Last"",""userId"":""e023924b-b6fc-11e6-a234-876e66a4b4dc"",""userType"":""EMPLOYEE"",""avatarURL"":""158131a2-41be-11e8-8a4f-b328b0f90187"",""status"":""ACTIVATED"",""createdDate"":1523613453987,""source"":""Test Data Seed"",""lastChanged"":1531213752658}}]}]}}"
            );
        }
    }
}
