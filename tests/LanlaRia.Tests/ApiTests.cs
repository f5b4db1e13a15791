using System;
using System.Text;
using System.Threading.Tasks;
using LanlaRia.Core.Mock.Services;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Rest;
using LanlaRia.Core.Services;
using LanlaRia.Core.Services.Interfaces;
using sollalix;
using Xunit;

namespace LanlaRia.Tests
{
    public class ApiTests
    {
        private readonly MockSecureStorageService _storage = new MockSecureStorageService();

        public ApiTests()
        {
            _storage.RemoveValue(Keys.HkAuthToken);
            _storage.RemoveValue(Keys.HkAuthTokenExpiry);
        }

        [Fact]
        public async Task SignInStoresTheTokenOfTheResponse()
        {
            LoopbackServer.Reply(200, @"{""status"":""ok"",""message"":{""authInfo"":{""token"":""T-1"",""expiresOn"":1667375830484},""userProfile"":{}}}");

            await new AuthenticationService(_storage).AuthenticateAsync("pro@test.com", "Secret123");

            Assert.Equal("/api/v1/user/signin", LoopbackServer.Last.Path);
            Assert.Contains(@"""password"":""Secret123""", LoopbackServer.Last.Body);
            Assert.Equal("T-1", _storage.GetValue(Keys.HkAuthToken));
            Assert.Equal("1667375830484", _storage.GetValue(Keys.HkAuthTokenExpiry));
        }

        [Fact]
        public async Task RejectedSignInGivesTheMessageOfTheErrorBodyAndStoresNothing()
        {
            LoopbackServer.Reply(400, @"{""status"":""fail"",""error"":{""email"":[""Unknown email""]}}");

            var exception = await Assert.ThrowsAnyAsync<Exception>(() => new AuthenticationService(_storage).AuthenticateAsync("x@test.com", "Secret123"));

            Assert.Equal("Unknown email", ApiClient.Instance.HandleApiException(exception).GetFormattedString());
            Assert.Equal("", _storage.GetValue(Keys.HkAuthToken));
        }

        [Fact]
        public async Task TaskDatesTravelAsEpochMilliseconds()
        {
            _storage.SetValue(Keys.HkAuthToken, "T-2");
            LoopbackServer.Reply(body => (200, @"{""status"":""ok"",""message"":" + body + "}"));
            var created = DateTimeOffset.FromUnixTimeMilliseconds(1486392835711).LocalDateTime;

            var result = await new TaskService(new AuthenticationService(_storage)).SaveTaskForPro(new ElsaRiaTask { Name = "Fix tap", Created = created });

            Assert.Equal("T-2", LoopbackServer.Last.Headers["X-Auth-Token"]);
            Assert.Contains(@"""created"":1486392835711", LoopbackServer.Last.Body);
            Assert.Equal(created, result.Message.Created);
        }

        [Fact]
        public async Task TaskSaveWithNonOkStatusThrows()
        {
            LoopbackServer.Reply(200, @"{""status"":""fail""}");

            var exception = await Assert.ThrowsAsync<Exception>(() => new TaskService(new AuthenticationService(_storage)).SaveTaskForPro(new ElsaRiaTask()));

            Assert.Equal("Invalid response status fail", exception.Message);
        }

        [Fact]
        public async Task UploadSendsTheSignedCookiesAsCookieHeader()
        {
            LoopbackServer.Reply(200, "");
            var url = new SignedCookieUrl { RawUrl = LoopbackServer.BaseUrl + "upload/a1", Cookies = { "k=1", "s=2" } };

            await new UploadService(new AuthenticationService(_storage)).PerformUploadAsync(url.Url, "image/jpeg", Encoding.UTF8.GetBytes("jpeg"));

            Assert.Equal("PUT", LoopbackServer.Last.Method);
            Assert.Equal("/upload/a1", LoopbackServer.Last.Path);
            Assert.Equal("k=1; s=2", LoopbackServer.Last.Headers["Cookie"]);
            Assert.Equal("jpeg", LoopbackServer.Last.Body);
        }

        [Fact]
        public async Task ChatConversationIsRead()
        {
            LoopbackServer.Reply(200, @"{""status"":""ok"",""message"":{""conversation"":{""id"":""c-1"",""chatChannel"":""ch-1""}}}");

            var chat = await new SollaLixService(LoopbackServer.BaseUrl).GetChat("T-3", "u-1", "u-2");

            Assert.Equal("/chat/conversation/get", LoopbackServer.Last.Path);
            Assert.Equal("T-3", LoopbackServer.Last.Headers["X-Auth-Token"]);
            Assert.Equal("c-1", chat.Id);
        }

        [Fact]
        public void UsernameMustBeAnEmail()
        {
            var validation = new ValidationService();

            Assert.False(validation.IsValidUsername("", out var empty));
            Assert.False(validation.IsValidUsername("pro.test.com", out var invalid));
            Assert.True(validation.IsValidUsername("pro@test.com", out _));
            Assert.Equal(ValidationErrorEnum.EmailEmpty, empty);
            Assert.Equal(ValidationErrorEnum.EmailInvalid, invalid);
        }
    }
}
