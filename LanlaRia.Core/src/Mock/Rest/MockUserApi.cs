/*
 * Implements IUserAPI without any network traffic, so it can be used anywhere an IUserAPI is
 * expected. Each implemented call awaits a fixed delay, then deserializes a hard-coded JSON reply
 * with Newtonsoft.Json into the interface's response type. Where a call can fail, it compares one
 * request field with fixed strings to pick success or failure. A failure is raised as a plain
 * Exception whose message is the failure JSON. Nothing is kept between calls, so calls can come in
 * any order and give the same result for the same input.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using LanlaRia.Core.Rest.Interfaces;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.User;
using Refit;
using Newtonsoft.Json;

namespace LanlaRia.Core.Mock.Rest
{
    /// <summary>
    /// The class has no fields, so one instance can serve any number of callers, including
    /// concurrent calls, without them affecting each other.
    /// </summary>
    public class MockUserApi : IUserAPI
    {
        public MockUserApi()
        {
        }

        /// <summary>
        /// The data argument is not read, so every call succeeds with the same consumer reply. The
        /// reply matches AttemptLoginAsync's success reply except for its fullName value.
        /// </summary>
        public async Task<SocialAuthResponseData> AttemptFacebookAuthentication([Body(BodySerializationMethod.UrlEncoded)] SocialAuthData data)
        {
            // The three-second delay mimics network latency so loading states stay visible.
            await Task.Delay(TimeSpan.FromSeconds(3));
            // Members in the JSON that SocialAuthResponseData lacks are skipped by Newtonsoft's
            // default settings. The avatarURLIsInternal value is the string "true", not a JSON
            // boolean, so the model's property type decides how it is read.
            string json = "{\"status\":\"ok\",\"message\":{\"authInfo\":{\"token\":\"<AUTH_TOKEN>\",\"expiresOn\":1667375830484},\"userProfile\":{\"consumerId\":\"82b0d57c-c06b-11e7-8804-4980dcbe87e1\",\"userId\":\"82a3b61a-c06b-11e7-8804-210631b58e7e\",\"userType\":\"CONSUMER\",\"firstName\":\"Jordan\",\"lastName\":\"Test\",\"fullName\":\"Jordan TestFacebook\",\"avatarURL\":null,\"email\":\"jordan+m1@mail.example\",\"phone\":null,\"status\":\"REGISTERED\",\"createdDate\":1509695364284,\"source\":\"\",\"claimDate\":null,\"isNewUser\":null,\"avatarURLFormatted\":\"\",\"avatarURLIsInternal\":\"true\"}}}";
            return JsonConvert.DeserializeObject<SocialAuthResponseData>(json);
        }

        public async Task<SignUpResponseData> Signup([Body(BodySerializationMethod.UrlEncoded)] SignUpRequestData data)
        {
            // The delay runs before the name check, so failing input also waits the full three
            // seconds before its exception.
            await Task.Delay(TimeSpan.FromSeconds(3));
            // Unlike the consumer replies elsewhere in this class, this profile is an EMPLOYEE
            // with a role and a loginInfo block, and it has no consumerId.
            string json = "{\"status\":\"ok\",\"message\":{\"authInfo\":{\"token\":\"<AUTH_TOKEN>\",\"expiresOn\":1674995873939},\"userProfile\":{\"proId\":\"63dca2c0-05ba-11e8-ba18-31cd1b9c7e57\",\"role\":\"ADMINISTRATOR\",\"firstName\":\"First\",\"lastName\":\"ProAppUser\",\"email\":\"jordan+m10@mail.example\",\"userId\":\"63dca2c1-05ba-11e8-ba18-81d3303e35ac\",\"userType\":\"EMPLOYEE\",\"loginInfo\":{\"providerID\":\"credentials\",\"providerKey\":\"jordan+m10@mail.example\"},\"status\":\"REGISTERED\",\"createdDate\":1517315873225,\"source\":\"Professional Invite\"}}}";
            if (data.FirstName == "test" || data.FirstName == "valid@test.com")
            {
                return JsonConvert.DeserializeObject<SignUpResponseData>(json);
            }
            else
            {
                // In this failure shape, "error" is an object that maps each field name to an
                // array of error codes.
                json = "{\"status\":\"fail\",\"error\":{\"password\":[\"com.elsaria.password.invalid\"],\"otherPhone\":[\"com.elsaria.phone.invalid\"]}}";
                // The message carries the field-keyed error JSON, so anything that inspects
                // failures must parse Exception.Message rather than a typed API error.
                throw new Exception(json);
            }
        }
        /// <summary>
        /// Same rule and same employee-shaped reply as Signup, deserialized into the consumer
        /// response type.
        /// </summary>
        public async Task<ConsumerSignUpResponseData> ConsumerSignup([Body(BodySerializationMethod.UrlEncoded)] ConsumerSignUpRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(3));
            string json = "{\"status\":\"ok\",\"message\":{\"authInfo\":{\"token\":\"<AUTH_TOKEN>\",\"expiresOn\":1674995873939},\"userProfile\":{\"proId\":\"63dca2c0-05ba-11e8-ba18-31cd1b9c7e57\",\"role\":\"ADMINISTRATOR\",\"firstName\":\"First\",\"lastName\":\"ProAppUser\",\"email\":\"jordan+m10@mail.example\",\"userId\":\"63dca2c1-05ba-11e8-ba18-81d3303e35ac\",\"userType\":\"EMPLOYEE\",\"loginInfo\":{\"providerID\":\"credentials\",\"providerKey\":\"jordan+m10@mail.example\"},\"status\":\"REGISTERED\",\"createdDate\":1517315873225,\"source\":\"Professional Invite\"}}}";
            if (data.FirstName == "test" || data.FirstName == "valid@test.com")
            {
                return JsonConvert.DeserializeObject<ConsumerSignUpResponseData>(json);
            }
            else
            {
                json = "{\"status\":\"fail\",\"error\":{\"password\":[\"com.elsaria.password.invalid\"],\"otherPhone\":[\"com.elsaria.phone.invalid\"]}}";
                // The throw comes after an await, so the caller sees a faulted task rather than an
                // exception from the call itself.
                throw new Exception(json);
            }
        }

        public async Task<LoginResponseData> AttemptLoginAsync([Body(BodySerializationMethod.UrlEncoded)] LoginRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(3));
            string json = "{\"status\":\"ok\",\"message\":{\"authInfo\":{\"token\":\"<AUTH_TOKEN>\",\"expiresOn\":1667375830484},\"userProfile\":{\"consumerId\":\"82b0d57c-c06b-11e7-8804-4980dcbe87e1\",\"userId\":\"82a3b61a-c06b-11e7-8804-210631b58e7e\",\"userType\":\"CONSUMER\",\"firstName\":\"Jordan\",\"lastName\":\"Test\",\"fullName\":\"Jordan Test\",\"avatarURL\":null,\"email\":\"jordan+m1@mail.example\",\"phone\":null,\"status\":\"REGISTERED\",\"createdDate\":1509695364284,\"source\":\"\",\"claimDate\":null,\"isNewUser\":null,\"avatarURLFormatted\":\"\",\"avatarURLIsInternal\":\"true\"}}}";
            if (data.Email == "valid@test.com")
            {
                return JsonConvert.DeserializeObject<LoginResponseData>(json);
            }
            else
            {
                if (data.Email == "invalid@test.com")
                {
                    // Both listed fields report the same required-field code, each inside its own
                    // array.
                    json = "{\"status\":\"fail\",\"error\":{\"password\":[\"com.elsaria.field.required\"],\"email\":[\"com.elsaria.field.required\"]}}";
                }

                else
                {
                    // Here "error" is a plain string, not an object keyed by field, so failure
                    // parsing has to handle both shapes.
                    json = "{\"status\":\"fail\",\"error\":\"com.elsaria.auth.failed\"}";
                }

                // One throw serves both failure branches, so the exception type is the same
                // whichever shape the message holds.
                throw new Exception(json);
            }
        }

        /// <summary>
        /// Throws synchronously when called instead of returning a faulted task.
        /// </summary>
        public Task<DefaultResponseData<string>> AttemptSignOut([Body(BodySerializationMethod.UrlEncoded)] SignOutRequestData data, [Header("X-Auth-Token")] string authToken)
        {
            throw new NotImplementedException();
        }

        public async Task<DefaultResponseData<string>> ResetPassword([Body(BodySerializationMethod.UrlEncoded)] ResetPasswordRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(3));
            string json = "{\"status\":\"ok\",\"message\":\"com.elsaria.reset.email.sent\"}";
            if (data.Email == "valid@test.com")
            {
                return JsonConvert.DeserializeObject<DefaultResponseData<string>>(json);
            }
            else
            {
                // This failure uses the string form of "error" rather than the field-keyed object.
                json = "{\"status\":\"fail\",\"error\":\"com.elsaria.user.not.found\"}";
                throw new Exception(json);
            }
        }

        public async Task<DefaultResponseData<GetUserIdResponseData>> GetUserIdForConsumer([Header("X-Auth-Token")] string authToken, [Body] string data)
        {
            // A one-millisecond delay keeps the call asynchronous while returning almost at once.
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            // Both user-id lookups return the same fixed userId whatever the token or body.
            string json = "{\"status\":\"ok\",\"message\":{\"userId\":\"7133a7cc-e95d-4fd4-9cd4-5cf7dbc50547\"}}";
            // The message object fills GetUserIdResponseData, and DefaultResponseData wraps it
            // together with the status.
            return JsonConvert.DeserializeObject<DefaultResponseData<GetUserIdResponseData>>(json);
        }

        /// <summary>
        /// Same short delay and same reply as GetUserIdForConsumer, so a caller cannot tell the two
        /// lookups apart by their result.
        /// </summary>
        public async Task<DefaultResponseData<GetUserIdResponseData>> GetUserIdForPro([Header("X-Auth-Token")] string authToken, [Body] string data)
        {
            await Task.Delay(TimeSpan.FromMilliseconds(1));
            string json = "{\"status\":\"ok\",\"message\":{\"userId\":\"7133a7cc-e95d-4fd4-9cd4-5cf7dbc50547\"}}";
            return JsonConvert.DeserializeObject<DefaultResponseData<GetUserIdResponseData>>(json);
        }

        public Task<LoginResponseData> GetUserProfile([Header("X-Auth-Token")] string authToken)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ignores the input and always returns the same fixed consumer profile.
        /// </summary>
        public async Task<DefaultResponseData<UpdateConsumerProfileResponseData>> UpdateUserProfile([Header("X-Auth-Token")] string authToken, UpdateConsumerProfileRequestData userProfile)
        {
            // Unlike the user-id lookups, this call uses the full three-second delay.
            await Task.Delay(TimeSpan.FromSeconds(3));
            // The profile carries both a raw avatarURL identifier and a fully formed
            // avatarURLFormatted link. As in the other consumer replies, avatarURLIsInternal is a
            // string rather than a boolean.
            string json = "{\"status\":\"ok\",\"message\":{\"userProfile\":{\"consumerId\":\"2e72cd36-9a40-11e8-afdc-bf9a341836c7\",\"userId\":\"2e6e1244-9a40-11e8-afdc-47d49a9dec90\",\"userType\":\"CONSUMER\",\"firstName\":\"Chris\",\"lastName\":\"Sample\",\"fullName\":\"Chris Sample\",\"avatarURL\":\"6ff0d1fc-dde6-11e8-9eee-61837cf3e2ad\",\"email\":\"chris.sample@mail.example\",\"phone\":\"+1 555-010-0100\",\"status\":\"REGISTERED\",\"createdDate\":1533646108133,\"source\":\"\",\"claimDate\":null,\"isNewUser\":null,\"avatarURLFormatted\":\"https://thumbnails.example/profile-avatar/6ff0d1fc-dde6-11e8-9eee-61837cf3e2ad/6ff0d1fc-dde6-11e8-9eee-61837cf3e2ad?X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Date=20181214T083814Z&X-Amz-SignedHeaders=host&X-Amz-Expires=604800&X-Amz-Credential=<AWS_ACCESS_KEY_ID>%2F20181214%2Fus-west-2%2Fs3%2Faws4_request&X-Amz-Signature=<AWS_SIGNATURE>\",\"avatarURLIsInternal\":\"true\"}}}";
            return JsonConvert.DeserializeObject<DefaultResponseData<UpdateConsumerProfileResponseData>>(json);
        }

        public Task<SavePlatformDeviceInfoResponseData> RegisterDevice([Header("X-Auth-Token")] string authToken, [Body] PlatformDeviceInfo data)
        {
            throw new NotImplementedException();
        }

        public Task<SocialAuthResponseData> AttemptSocialAuthentication([Body] SocialAuthData data, string socialAuthType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Invite and resend return identical canned invites, so a test cannot tell them apart by
        /// the reply.
        /// </summary>
        public async Task<DefaultResponseData<InviteUserResponseData>> ConsumerInvite([Header("X-Auth-Token")] string authToken, [Body] InviteUserData data, string propertyId)
        {
            await Task.Delay(TimeSpan.FromSeconds(3));
            // Besides the invite record, the message holds a sibling "isNew" string. The invited
            // user's status is "INVITED", not "REGISTERED". The propertyId, data and token
            // arguments are not read.
            string json = "{\"status\":\"ok\",\"message\":{\"invite\":{\"consumerId\":\"64dce7de-ac50-11e8-8cf4-a58e0a313490\",\"firstName\":\"Pat\",\"lastName\":\"Doe\",\"fullName\":\"Pat Doe\",\"phone\":\"+1 555-010-0199\",\"email\":\"pat@mail.example\",\"userId\":\"64d6582d-ac50-11e8-8cf4-4fadc61aa54e\",\"userType\":\"CONSUMER\",\"status\":\"INVITED\",\"createdDate\":1535632192374,\"source\":\"Family Invite\",\"invitedBy\":\"323c3e1f-ac50-11e8-8cf4-911399fe4b11\",\"lastChanged\":1535632192374},\"isNew\":\"NEW\"}}";
            return JsonConvert.DeserializeObject<DefaultResponseData<InviteUserResponseData>>(json);
        }

        /// <summary>
        /// All arguments are ignored here too, and the reply string matches ConsumerInvite's
        /// character for character.
        /// </summary>
        public async Task<DefaultResponseData<InviteUserResponseData>> ResendConsumerInvite([Header("X-Auth-Token")] string authToken, [Body] InviteUserData data, string propertyId)
        {
            await Task.Delay(TimeSpan.FromSeconds(3));
            string json = "{\"status\":\"ok\",\"message\":{\"invite\":{\"consumerId\":\"64dce7de-ac50-11e8-8cf4-a58e0a313490\",\"firstName\":\"Pat\",\"lastName\":\"Doe\",\"fullName\":\"Pat Doe\",\"phone\":\"+1 555-010-0199\",\"email\":\"pat@mail.example\",\"userId\":\"64d6582d-ac50-11e8-8cf4-4fadc61aa54e\",\"userType\":\"CONSUMER\",\"status\":\"INVITED\",\"createdDate\":1535632192374,\"source\":\"Family Invite\",\"invitedBy\":\"323c3e1f-ac50-11e8-8cf4-911399fe4b11\",\"lastChanged\":1535632192374},\"isNew\":\"NEW\"}}";
            return JsonConvert.DeserializeObject<DefaultResponseData<InviteUserResponseData>>(json);
        }

        /// <summary>
        /// Always succeeds after the delay. The token and the password data are never checked, so
        /// no input leads to a failure.
        /// </summary>
        public async Task<DefaultResponseData<string>> ChangePassword([Header("X-Auth-Token")] string authToken, [Body] ChangePasswordRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(3));
            string json = "{\"status\":\"ok\",\"message\":\"ok\"}";
            return JsonConvert.DeserializeObject<DefaultResponseData<string>>(json);
        }

        /// <summary>
        /// The message is the JSON string "ok". Deserialized into object, Newtonsoft.Json turns it
        /// into a string value.
        /// </summary>
        public async Task<DefaultResponseData<object>> UpdateEmployee([Header("X-Auth-Token")] string authToken, [Body] EmployeeUpdateRequestData data)
        {
            await Task.Delay(TimeSpan.FromSeconds(3));
            // The reply is the same one ChangePassword uses, differing only in the generic type it
            // is read into.
            string json = "{\"status\":\"ok\",\"message\":\"ok\"}";
            return JsonConvert.DeserializeObject<DefaultResponseData<object>>(json);
        }

        public Task<UserPreferencesResponseData> GetUserPreferences([Header("X-Auth-Token")] string authToken, string userId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The reply carries an empty "message" object, so the result's Status and Message (the
        /// preferences) are null.
        /// </summary>
        public async Task<DefaultResponseData<UserPreferencesResponseData>> UpdateUserPreferences([Header("X-Auth-Token")] string authToken, [Body] UserPreferencesData data)
        {
            // The delay and the success status do not depend on the preferences passed in, since
            // data is not read.
            await Task.Delay(TimeSpan.FromSeconds(3));
            string json = "{\"status\":\"ok\",\"message\":{}}";
            return JsonConvert.DeserializeObject<DefaultResponseData<UserPreferencesResponseData>>(json);
        }
    }
}
