/*
 * Stands in for the property REST client by implementing its interface with canned answers. Each
 * method that returns data waits one second with Task.Delay and then parses a fixed JSON literal
 * with Json.NET into the same DefaultResponseData envelope the real client yields. No method reads
 * its arguments, and the class keeps no fields, so results never depend on input, on earlier calls
 * or on call order. Parsing runs on every call, so each call hands back a new object graph that
 * the caller may change freely. Some ids repeat across literals: the property id in the spaces
 * list also appears in the added and updated space.
 */
using System;
using System.Threading.Tasks;
using Refit;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Property;
using LanlaRia.Core.Rest.Interfaces;
using Newtonsoft.Json;

namespace LanlaRia.Core.Mock.Rest
{
    /// <summary>
    /// Implements the interface without any network access. The Refit Header and Body attributes on
    /// parameters only mirror the interface signatures, and nothing in this class reads them.
    /// </summary>
    public class MockPropertyAPI : IPropertyAPI
    {
        /// <summary>
        /// Empty because the mock holds no state, so nothing is carried from one call to the next.
        /// </summary>
        public MockPropertyAPI()
        {
        }

        /// <summary>
        /// Returns one fixed property whatever user id or token is passed. Its property id is the
        /// same one the SaveConsumerSpaceTypes reply uses.
        /// </summary>
        public async Task<DefaultResponseData<GetPropertiesResponseData>> GetConsumerProperties(string authToken, string userId)
        {
            // Awaiting the delay yields the calling thread instead of blocking it, so awaiting
            // code behaves as it would across a slow network call.
            await Task.Delay(TimeSpan.FromSeconds(1));

            // In a verbatim string each doubled quote becomes one quote in the JSON.
            // propertyTypeId, estimatedValue and mortgageBalance arrive as JSON null. The
            // coordinates are JSON numbers, not strings, and properties is an array holding a
            // single entry.
            string data =
@"{""status"": ""ok"",""message"": { ""properties"": [{ ""propertyId"": ""5b72f591-67f1-11e8-a273-a3cf85937011"", ""propertyTypeId"": null, ""estimatedValue"": null, ""mortgageBalance"": null, ""address"": {  ""street"": ""Sample St NW"",     ""city"": ""Sampleton"",     ""state"": ""OH"", ""zip"": ""44720"", ""countryCode"": ""US"", ""countryName"": ""United States"" }, ""coordinates"": { ""latitude"": 40.5, ""longitude"": -81.5 }, ""consumerId"": ""282e91ce-67f1-11e8-a273-7f1c394907d2"", ""mediaURL"": ""https://media-dev.example/home-cover/%2F?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20180821T134138Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604799&X-Amz-Credential=YOUR_ACCESS_KEY_ID%2F20180821%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=YOUR_SIGNATURE"" }]}}";

            // Json.NET ignores keys that have no matching member and falls back to
            // case-insensitive name matching, so camelCase keys can bind to PascalCase members.
            // Every literal in this class shares the outer shape of status plus message, with the
            // typed payload under message.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetPropertiesResponseData>>(data);
        }

        /// <summary>
        /// Lists the spaces of one fixed property, regardless of the property id or token passed.
        /// </summary>
        public async Task<DefaultResponseData<GetSpacesForPropertyResponseData>> GetSpacesForProperty([Header("X-Auth-Token")] string authToken, string propertyId)
        {
            // Every canned reply arrives after the same fixed second, so timing never varies with
            // payload size. For example, these eight spaces take exactly as long as the one-line
            // delete reply.
            await Task.Delay(TimeSpan.FromSeconds(1));

            // An ordinary string with backslash-escaped quotes, unlike the verbatim literals
            // elsewhere; both forms yield the same kind of JSON text. It holds eight spaces: three
            // bedrooms, three bathrooms, a kitchen and a dining room, all under one property id.
            // Rooms of one kind share a spaceTypeId, and each mediaURL is an empty array rather
            // than a string.
            string body = "{\"status\":\"ok\",\"message\":{\"spaces\":[{\"spaceId\":\"05b529de-04f8-11e9-ae5f-6587a3167aeb\",\"propertyId\":\"0306abac-04f8-11e9-ae5f-3b3a49d176ee\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a9\",\"description\":\"Bedroom\",\"mediaURL\":[]},{\"spaceId\":\"05b773d3-04f8-11e9-ae5f-bb3315dd2781\",\"propertyId\":\"0306abac-04f8-11e9-ae5f-3b3a49d176ee\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a9\",\"description\":\"Bedroom 2\",\"mediaURL\":[]},{\"spaceId\":\"05b81015-04f8-11e9-ae5f-c9c8337e4330\",\"propertyId\":\"0306abac-04f8-11e9-ae5f-3b3a49d176ee\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a9\",\"description\":\"Bedroom 3\",\"mediaURL\":[]},{\"spaceId\":\"05b550ef-04f8-11e9-ae5f-c95bb93397b4\",\"propertyId\":\"0306abac-04f8-11e9-ae5f-3b3a49d176ee\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a3\",\"description\":\"Bathroom\",\"mediaURL\":[]},{\"spaceId\":\"05b59f11-04f8-11e9-ae5f-8b5cb6b6aa02\",\"propertyId\":\"0306abac-04f8-11e9-ae5f-3b3a49d176ee\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a3\",\"description\":\"Bathroom 2\",\"mediaURL\":[]},{\"spaceId\":\"05b5c622-04f8-11e9-ae5f-8f1a86a4c893\",\"propertyId\":\"0306abac-04f8-11e9-ae5f-3b3a49d176ee\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a3\",\"description\":\"Bathroom 3\",\"mediaURL\":[]},{\"spaceId\":\"05b57800-04f8-11e9-ae5f-c931f4fd3561\",\"propertyId\":\"0306abac-04f8-11e9-ae5f-3b3a49d176ee\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41820a5\",\"description\":\"Kitchen\",\"mediaURL\":[]},{\"spaceId\":\"05b79ae4-04f8-11e9-ae5f-27f897d691b0\",\"propertyId\":\"0306abac-04f8-11e9-ae5f-3b3a49d176ee\",\"spaceTypeId\":\"8532513f-ae66-4761-9773-ffd0a41821a0\",\"description\":\"Dining room\",\"mediaURL\":[]}]}}";

            // If the JSON and the response type disagree in shape, for example an array where an
            // object is expected, Json.NET throws here. The async method then stores the exception
            // in the returned task, and it surfaces when the caller awaits, after the delay has
            // already passed.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetSpacesForPropertyResponseData>>(body);
        }

        /// <summary>
        /// Reads nothing from propertyToSave. The reply always describes one fixed property, whose
        /// id differs from the one GetConsumerProperties returns, so a save never changes what the
        /// list call shows.
        /// </summary>
        public async Task<DefaultResponseData<SavePropertyResponseData>> SaveConsumerProperty(string authToken, PropertyData propertyToSave)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Here properties is a single object, not an array as in GetConsumerProperties. The
            // address has no state key, mediaURL is an empty string rather than a link, and there
            // is no coordinates block at all.
            string data = @"{    ""status"":""ok"",    ""message"":    {        ""properties"":        {            ""address"":            {                ""street"":""101 Enigma Drive"",                ""city"":""Cape Town"",                ""zip"":""8000"",                ""countryCode"":""ZA"",                ""countryName"":""South Africa""            },            ""mediaURL"":"""",            ""consumerId"":""3a895ae4-b639-11e6-a3b9-2987dc5158df"",            ""propertyId"":""ca07df39-2f60-11e9-ba70-dd66817fea2b""        }    }}";

            DefaultResponseData<SavePropertyResponseData> result = JsonConvert.DeserializeObject<DefaultResponseData<SavePropertyResponseData>>(data);
            return result;
        }

        /*
         * Consumer Spaces-types 
         */

        public async Task<DefaultResponseData<SaveConsumerProviderTypesData>> SaveConsumerProviderTypes([Header("X-Auth-Token")] string authToken, [Body] SaveConsumerProviderTypesData consumerProviderTypes)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            string data = "";
            DefaultResponseData<SaveConsumerProviderTypesData> result = JsonConvert.DeserializeObject<DefaultResponseData<SaveConsumerProviderTypesData>>(data);
            return result;
        }

        /// <summary>
        /// Returns one fixed new space whatever consumerSpaceTypes holds. Its property id matches
        /// the property listed by GetSpacesForProperty.
        /// </summary>
        public async Task<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>> AddConsumerSpaceType([Header("X-Auth-Token")] string authToken, [Body] AddConsumerSpaceTypeData consumerSpaceTypes)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The payload sits under message.space as a single object, not a list. This spaceId is
            // also the one UpdateConsumerSpaceType returns, so an add followed by an update refers
            // to the same space.
            string data = @"{""status"":""ok"",""message"":{""space"":{""spaceId"":""4497d216-1971-11e9-ba7a-0f387ea4b038"",""propertyId"":""0306abac-04f8-11e9-ae5f-3b3a49d176ee"",""spaceTypeId"":""8532513f-ae66-4761-9773-ffd0a41820a5"",""description"":""Ramsays""}}}";

            DefaultResponseData<UpdateConsumerSpaceTypeResponseData> result = JsonConvert.DeserializeObject<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>>(data);
            return result;
        }

        /// <summary>
        /// Works like AddConsumerSpaceType and returns the same space, property and space type ids.
        /// Only the description differs, by a trailing " 2", which lets a caller tell an update
        /// reply from an add reply.
        /// </summary>
        public async Task<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>> UpdateConsumerSpaceType([Header("X-Auth-Token")] string authToken, [Body] FullConsumerSpaceTypeData consumerSpaceTypes)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            string data = @"{""status"":""ok"",""message"":{""space"":{""spaceId"":""4497d216-1971-11e9-ba7a-0f387ea4b038"",""propertyId"":""0306abac-04f8-11e9-ae5f-3b3a49d176ee"",""spaceTypeId"":""8532513f-ae66-4761-9773-ffd0a41820a5"",""description"":""Ramsays 2""}}}";

            DefaultResponseData<UpdateConsumerSpaceTypeResponseData> result = JsonConvert.DeserializeObject<DefaultResponseData<UpdateConsumerSpaceTypeResponseData>>(data);
            return result;
        }

        /// <summary>
        /// Returns two fixed spaces whatever request body is sent; the request is not counted or
        /// echoed back.
        /// </summary>
        public async Task<DefaultResponseData<SaveConsumerSpaceTypesResponseData>> SaveConsumerSpaceTypes([Header("X-Auth-Token")] string authToken, [Body] SaveConsumerSpaceTypesRequestData consumerSpaceTypes)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Both spaces belong to the property that GetConsumerProperties returns, not to the
            // one GetSpacesForProperty lists. Unlike that list, they carry no mediaURL key, so
            // that member keeps whatever value the model starts with.
            string data = @"{""status"":""ok"",""message"":{""spaces"":[{""spaceId"":""679ea6d4-67f1-11e8-a273-b71f37b3b291"",""propertyId"":""5b72f591-67f1-11e8-a273-a3cf85937011"",""spaceTypeId"":""8532513f-ae66-4761-9773-ffd0a41820a2"",""description"":""Lawn & garden""},{""spaceId"":""678f1668-67f1-11e8-a273-dbe6bcf39188"",""propertyId"":""5b72f591-67f1-11e8-a273-a3cf85937011"",""spaceTypeId"":""8532513f-ae66-4761-9773-ffd0a41820a4"",""description"":""Garage & shed""}]}}";

            DefaultResponseData<SaveConsumerSpaceTypesResponseData> result = JsonConvert.DeserializeObject<DefaultResponseData<SaveConsumerSpaceTypesResponseData>>(data);
            return result;
        }

        /// <summary>
        /// Reports every delete the same way, for any space id, including one that was never
        /// listed.
        /// </summary>
        public async Task<DefaultResponseData<DeleteConsumerSpaceResponseData>> DeleteConsumerSpace([Header("X-Auth-Token")] string authToken, string spaceId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The payload nests result inside result under message, so the value 1 sits at
            // message.result.result.
            string data = @"{""status"":""ok"",""message"":{""result"":{""result"":1}}}";

            DefaultResponseData<DeleteConsumerSpaceResponseData> result = JsonConvert.DeserializeObject<DefaultResponseData<DeleteConsumerSpaceResponseData>>(data);
            return result;
        }

        /*
         * Suggested tasks
         */

        public async Task<DefaultResponseData<GetSuggestedTasksResponseData>> GetSuggestedTasks([Header("X-Auth-Token")] string authToken, [Body] GetSuggestedTasksRequestData data)
        {
            // Returns a fixed list no matter what the request body holds. GetRecommendedTasks
            // returns the same literal.
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The variable holds JSON text; parsing happens in the return. It contains eight
            // tasks, all for October. Only one task has enabled false, only the first is
            // promotional, and frequencies are either ANNUALLY or QUARTERLY. Ordering is 0 except
            // for one task at 1, forAllSpaces varies, and every spaceTypeId is an empty array.
            var result = @"{""status"":""ok"",""message"":{""suggestedTasks"":[{""suggestedTaskId"":""0875C2C26-A32A-75F0-35CB-0E95D04DB7039"",""name"":""Drain and remove sediment from Hot water heater"",""description"":""My description"",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb5"",""forAllSpaces"":true,""imageUrl"":""http://imageUrl"",""imageId"":""1234"",""videoId"":""2345"",""thumbnailUrl"":""http://thumbnailUrl"",""videoUrl"":""http://videoUrl"",""shareImageUrl"":"""",""shareVideoUrl"":""http://shareVideoUrl"",""enabled"":true,""isPromotional"":true,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""11A59CAB-0414-89FD-89F5-6826471E18BB"",""name"":""Maintain Trees & Shrubs"",""description"":""Fall is the perfect time to trim trees, branches and shrubs."",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb0"",""forAllSpaces"":false,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":false,""isPromotional"":false,""ordering"":1,""spaceTypeId"":[]},{""suggestedTaskId"":""08168A3B1-614D-6219-709F-40AF41A19DBE"",""name"":""Inspect Roof & Drain Gutters"",""description"":""Check roof conidtion and clean out gutters. "",""month"":""October"",""frequency"":""QUARTERLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb5"",""forAllSpaces"":true,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""0C9EB3118-28EF-70D9-87BF-09246B7B47A64"",""name"":""Plant Fall Trees & Lay Sod"",""description"":""Trees to plant in fall include: allder, ash, buckeye, catalpa, crabapple, hackberry, hawthorn, honey locust, elm, linden, maple, sycamore, pines, and spruces. Most deciduous shrubs can also be easily planted in fall, and it is a great time to lay new sod."",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb0"",""forAllSpaces"":false,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""0B2AFF9F2-0E6B-33DD-8D38-4090C86C6FBE"",""name"":""Clean Baseboards & Doors"",""description"":""Check all baseboards and doors. Dust or polish as needed."",""month"":""October"",""frequency"":""QUARTERLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb1"",""forAllSpaces"":true,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""0D71B58C1-A5F4-4457-5E4B-0DFA58B6E17CF"",""name"":""Winterize Windows & Screens"",""description"":""Take down window screens and wash windows. Weatherstrip doors and windows. Clean sills inside and out."",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb5"",""forAllSpaces"":true,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""0C5A48A40-80DA-3A50-8E72-0A1846A3E9CB3"",""name"":""Winterize Sprinklers & Water Hoses"",""description"":""Turn off sprinklers and disconnect water hoses before the 1st freeze."",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb0"",""forAllSpaces"":false,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""8532513f-ae66-4761-9773-ffd0a41820a2"",""name"":""Prepare Garden for Winter"",""description"":""Clean annuals out and winterize perrenials by: 1) removing flowers and dead foliage, 2) continuint to water until ground freezes"",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb0"",""forAllSpaces"":false,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]}]}}";

            // Parsed anew on each call, so changes a caller makes to these task objects never
            // reach later calls or the GetRecommendedTasks reply.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetSuggestedTasksResponseData>>(result);
        }

        /// <summary>
        /// Answers as if one contact were added, whatever data holds.
        /// </summary>
        public async Task<DefaultResponseData<AddPropertyContactResponseData>> AddPropertyContact([Header("X-Auth-Token")] string authToken, [Body] PropertyContactData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Here proIds is an array of pairs, each a two-string array holding an id and a second
            // string. In RemovePropertyContact, proIds is a flat array of ids, so the two response
            // types read different shapes under the same key.
            string body = "{\"status\":\"ok\",\"message\":{\"proIds\":[[\"d3db1cbd-d2a1-11e8-aa01-697bba036775\",\"com.elsaria.contact.save.ok\"]]}}";

            return JsonConvert.DeserializeObject<DefaultResponseData<AddPropertyContactResponseData>>(body);
        }

        /// <summary>
        /// Answers as if one contact were removed, whatever data holds.
        /// </summary>
        public async Task<DefaultResponseData<RemovePropertyContactResponseData>> RemovePropertyContact([Header("X-Auth-Token")] string authToken, [Body] PropertyContactData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Here proIds is a plain array holding one id string.
            string body = "{\"status\":\"ok\",\"message\":{\"proIds\":[\"9931719e-d1ff-11e8-910f-4751aabbfc73\"]}}";

            return JsonConvert.DeserializeObject<DefaultResponseData<RemovePropertyContactResponseData>>(body);
        }

        /// <summary>
        /// Returns two fixed contacts for any property id.
        /// </summary>
        public async Task<DefaultResponseData<GetPropertyContactsData>> GetPropertyContacts([Header("X-Auth-Token")] string authToken, string propertyId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Each contact pairs a pro object with an employee object whose proId equals that
            // pro's proId. hours and promotion are empty objects, and the pro address has empty
            // country fields. createdDate and lastChanged are JSON numbers rather than strings.
            string body = @"{""status"":""ok"",""message"":{""contacts"":[{""pro"":{""proId"":""f9b973a2-d141-11e8-96b5-219a941605d1"",""providerTypeIds"":[""34c28316-b551-11e6-b7f0-5907ed2d2eb3""],""businessName"":""Mr Snooker"",""address"":{""countryCode"":"""",""countryName"":""""},""contactInfo"":{""countryCode"":""US"",""phonePrimary"":""+1 212-555-2515""},""additionalInfo"":{""hours"":{}},""accolades"":{""consumerRating"":0},""promotion"":{},""profileType"":""NOT_SELECTED"",""status"":""UNCLAIMED"",""shareUrl"":""http://dev.web.app.example/share/pro/f9b973a2-d141-11e8-96b5-219a941605d1""},""employee"":{""proId"":""f9b973a2-d141-11e8-96b5-219a941605d1"",""role"":""ADMINISTRATOR"",""firstName"":""Mr"",""lastName"":""Snooker"",""phone"":""+1 212-555-2515"",""userId"":""f9b8fe71-d141-11e8-96b5-8f36cc39b10c"",""userType"":""EMPLOYEE"",""status"":""INVITED"",""createdDate"":1539694192753,""source"":""Professional Invite"",""invitedBy"":""6f2ed325-d13d-11e8-96b5-d9b7a391b3c2"",""lastChanged"":1539694192764}},{""pro"":{""proId"":""5d435d5f-d143-11e8-816e-378394d9f993"",""providerTypeIds"":[""34c28316-b551-11e6-b7f0-5907ed2d2cc5""],""businessName"":""Brut Willis"",""address"":{""countryCode"":"""",""countryName"":""""},""contactInfo"":{""countryCode"":""US"",""phonePrimary"":""+1 212-555-2153""},""additionalInfo"":{""hours"":{}},""accolades"":{""consumerRating"":0},""promotion"":{},""profileType"":""NOT_SELECTED"",""status"":""UNCLAIMED"",""shareUrl"":""http://dev.web.app.example/share/pro/5d435d5f-d143-11e8-816e-378394d9f993""},""employee"":{""proId"":""5d435d5f-d143-11e8-816e-378394d9f993"",""role"":""ADMINISTRATOR"",""firstName"":""Brut"",""lastName"":""Willis"",""phone"":""+1 212-555-2153"",""userId"":""5d40c54e-d143-11e8-816e-e5c0d4feb68c"",""userType"":""EMPLOYEE"",""status"":""INVITED"",""createdDate"":1539694789235,""source"":""Professional Invite"",""invitedBy"":""6f2ed325-d13d-11e8-96b5-d9b7a391b3c2"",""lastChanged"":1539694789270}}]}}";

            return JsonConvert.DeserializeObject<DefaultResponseData<GetPropertyContactsData>>(body);
        }

        /// <summary>
        /// Returns one fixed family member for any property id.
        /// </summary>
        public async Task<DefaultResponseData<GetFamilyContactsData>> GetFamilyContacts([Header("X-Auth-Token")] string authToken, string propertyId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The list sits under message.consumers and holds one consumer. source is an empty
            // string, and createdDate and lastChanged are JSON numbers, as in the contacts reply.
            var json = @"{""status"":""ok"",""message"":{""consumers"":[{""consumerId"":""2e72cd36-9a40-11e8-afdc-bf9a341836c7"",""firstName"":""Jane"",""lastName"":""Sample"",""fullName"":""Jane Sample"",""phone"":""+1 212-555-1251"",""email"":""jane.sample@mail.example"",""userId"":""2e6e1244-9a40-11e8-afdc-47d49a9dec90"",""userType"":""CONSUMER"",""avatarURL"":""6ff0d1fc-dde6-11e8-9eee-61837cf3e2ad"",""status"":""REGISTERED"",""createdDate"":1533646108133,""source"":"""",""lastChanged"":1545289904379}]}}";

            return JsonConvert.DeserializeObject<DefaultResponseData<GetFamilyContactsData>>(json);
        }

        /// <summary>
        /// Ignores both the property id and the user id, and answers with one fixed user id.
        /// </summary>
        public async Task<DefaultResponseData<RemoveFamilyContactResponseData>> RemoveFamilyContact([Header("X-Auth-Token")] string authToken, string propertyId, string userId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // Here message.user is a plain string, not an object.
            string json = @"{""status"":""ok"",""message"":{""user"":""d3b3c0b4-0448-11e9-ae5f-3d783bc7edd7""}}";

            return JsonConvert.DeserializeObject<DefaultResponseData<RemoveFamilyContactResponseData>>(json);
        }

        public async Task<DefaultResponseData<GetPropertyTasksResponseData>> GetTasksFeed([Header("X-Auth-Token")] string authToken, string propertyId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns exactly the same eight tasks as GetSuggestedTasks. The two literals are separate
        /// copies, so a change meant for both replies has to be made in both.
        /// </summary>
        public async Task<DefaultResponseData<GetSuggestedTasksResponseData>> GetRecommendedTasks([Header("X-Auth-Token")] string authToken, [Body] GetSuggestedTasksRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            string json = @"{""status"":""ok"",""message"":{""suggestedTasks"":[{""suggestedTaskId"":""0875C2C26-A32A-75F0-35CB-0E95D04DB7039"",""name"":""Drain and remove sediment from Hot water heater"",""description"":""My description"",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb5"",""forAllSpaces"":true,""imageUrl"":""http://imageUrl"",""imageId"":""1234"",""videoId"":""2345"",""thumbnailUrl"":""http://thumbnailUrl"",""videoUrl"":""http://videoUrl"",""shareImageUrl"":"""",""shareVideoUrl"":""http://shareVideoUrl"",""enabled"":true,""isPromotional"":true,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""11A59CAB-0414-89FD-89F5-6826471E18BB"",""name"":""Maintain Trees & Shrubs"",""description"":""Fall is the perfect time to trim trees, branches and shrubs."",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb0"",""forAllSpaces"":false,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":false,""isPromotional"":false,""ordering"":1,""spaceTypeId"":[]},{""suggestedTaskId"":""08168A3B1-614D-6219-709F-40AF41A19DBE"",""name"":""Inspect Roof & Drain Gutters"",""description"":""Check roof conidtion and clean out gutters. "",""month"":""October"",""frequency"":""QUARTERLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb5"",""forAllSpaces"":true,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""0C9EB3118-28EF-70D9-87BF-09246B7B47A64"",""name"":""Plant Fall Trees & Lay Sod"",""description"":""Trees to plant in fall include: allder, ash, buckeye, catalpa, crabapple, hackberry, hawthorn, honey locust, elm, linden, maple, sycamore, pines, and spruces. Most deciduous shrubs can also be easily planted in fall, and it is a great time to lay new sod."",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb0"",""forAllSpaces"":false,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""0B2AFF9F2-0E6B-33DD-8D38-4090C86C6FBE"",""name"":""Clean Baseboards & Doors"",""description"":""Check all baseboards and doors. Dust or polish as needed."",""month"":""October"",""frequency"":""QUARTERLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb1"",""forAllSpaces"":true,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""0D71B58C1-A5F4-4457-5E4B-0DFA58B6E17CF"",""name"":""Winterize Windows & Screens"",""description"":""Take down window screens and wash windows. Weatherstrip doors and windows. Clean sills inside and out."",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb5"",""forAllSpaces"":true,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""0C5A48A40-80DA-3A50-8E72-0A1846A3E9CB3"",""name"":""Winterize Sprinklers & Water Hoses"",""description"":""Turn off sprinklers and disconnect water hoses before the 1st freeze."",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb0"",""forAllSpaces"":false,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]},{""suggestedTaskId"":""8532513f-ae66-4761-9773-ffd0a41820a2"",""name"":""Prepare Garden for Winter"",""description"":""Clean annuals out and winterize perrenials by: 1) removing flowers and dead foliage, 2) continuint to water until ground freezes"",""month"":""October"",""frequency"":""ANNUALLY"",""providerTypeId"":""34c28316-b551-11e6-b7f0-5907ed2d2eb0"",""forAllSpaces"":false,""imageUrl"":"""",""imageId"":"""",""videoId"":"""",""thumbnailUrl"":"""",""videoUrl"":"""",""shareImageUrl"":"""",""shareVideoUrl"":"""",""enabled"":true,""isPromotional"":false,""ordering"":0,""spaceTypeId"":[]}]}}";

            return JsonConvert.DeserializeObject<DefaultResponseData<GetSuggestedTasksResponseData>>(json);
        }

        /// <summary>
        /// Returns fixed counts for any property id.
        /// </summary>
        public async Task<DefaultResponseData<ConsumerTotalsData>> GetTotals([Header("X-Auth-Token")] string authToken, string propertyId)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));

            // The counts are one open, none quoted, one to do and none done. Here suggestedTasks
            // is the number 0, while in the suggested-task replies that key holds an array; each
            // is read by its own response type. The extra spaces before the closing braces are
            // whitespace that Json.NET skips.
            string json = @"{""status"":""ok"",""message"":{""taskOpenCount"":1,""taskQuotedCount"":0,""taskToDoCount"":1,""taskDoneCount"":0,""suggestedTasks"":0  }}";

            return JsonConvert.DeserializeObject<DefaultResponseData<ConsumerTotalsData>>(json);
        }

        public Task<DefaultResponseData<GetConsumerTasksResponseData>> GetConsumerTasks([Header("X-Auth-Token")] string authToken, [Body] GetConsumerTasksRequestData data)
        {
            throw new NotImplementedException();
        }
    }
}
