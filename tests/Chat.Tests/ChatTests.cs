using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using jalretor.Core.Services.Interfaces;
using jalretor.Core.ViewModels;
using jalretor.Core.ViewModels.Messages;
using LanlaRia.Core.Constants;
using LanlaRia.Core.Mock.Services;
using LanlaRia.Core.Models.User;
using LanlaRia.Core.Services;
using Microsoft.AspNetCore.Builder;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using ralveza.Android;
using ralveza.Android.Views;
using SendBird;
using Xunit;

namespace Chat.Tests
{
    /// <summary>
    /// The chat as the Droid views drive it (SendBirdViewSupport), on the API and SendBird stand-ins.
    /// </summary>
    public class ChatTests : IAsyncLifetime
    {
        private readonly WebApplication _server = ApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
        private readonly Presenter _presenter = new Presenter();
        private readonly Dialogs _dialogs = new Dialogs();

        public async Task InitializeAsync()
        {
            await _server.StartAsync();
            ConfigurationConstants.ApiServerUrl = _server.Urls.First() + "/api";
            new ChatSetup(_presenter, _server.Urls.First() + "/api/v1").Initialize();
            Mvx.IoCProvider.RegisterSingleton<IDialogService>(_dialogs);
        }

        public Task DisposeAsync() => _server.StopAsync();

        [Fact]
        public async Task ProChatsWithACustomerWhoSeesTextAndImageUnread()
        {
            var (proId, proToken) = await SignUpAsync((users, email) => users.SignUp(new SignUpRequestData { FirstName = "Pat", LastName = "Lee", Email = email, Password = "Secret123", BusinessName = "Lee Repairs", ProviderTypeId = "pt-plumbing", PrimaryPhone = "5550100199" }));
            var (customerId, customerToken) = await SignUpAsync((users, email) => users.SignUp(new ConsumerSignUpRequestData { FirstName = "Dana", LastName = "Wells", Email = email, Password = "Secret123" }));
            var connected = new List<string>();
            SendBirdViewSupport.Instance.AddConnectionEventHandler(new ConnectionDelegate(connected));

            SendBirdViewSupport.Instance.LoginConnect(proId, proToken);
            SendBirdViewSupport.Instance.StartNewChat(customerId);
            var chat = await _presenter.WaitForAsync<ChattingViewModel>();
            await chat.SendTextMessageCommand.ExecuteAsync("Hello Dana");
            await chat.UploadSelectedImage(new byte[] { 0xFF, 0xD8, 0xFF });

            Assert.Equal(new string[] { null }, connected);
            Assert.Empty(_dialogs.Shown);
            Assert.IsType<OutgoingFileMessage>(chat.Messages[0]);
            Assert.Equal("Hello Dana", Assert.IsType<OutgoingUserMessage>(chat.Messages[1]).Text);
            var proRow = Assert.Single(((ChatListViewModel)SendBirdViewSupport.Instance.viewModel).Channels);
            Assert.Equal("0", proRow.UnreadMessageCount);

            SendBirdViewSupport.Instance.LoginConnect(customerId, customerToken);
            SendBirdViewSupport.Instance.ShowChatList();
            var customerRow = Assert.Single(((ChatListViewModel)SendBirdViewSupport.Instance.viewModel).Channels);
            Assert.Equal(proId, customerRow.Topic);
            Assert.Equal("2", customerRow.UnreadMessageCount);
            await ((ChatListViewModel)SendBirdViewSupport.Instance.viewModel).OpenChannelCommand.ExecuteAsync(customerRow);
            var customerChat = await _presenter.WaitForAsync<ChattingViewModel>();
            Assert.IsType<IncomingFileMessage>(customerChat.Messages[0]);
            Assert.Equal("Hello Dana", Assert.IsType<IncomingUserMessage>(customerChat.Messages[1]).Text);
            Assert.Equal("0", Assert.Single(((ChatListViewModel)SendBirdViewSupport.Instance.viewModel).Channels).UnreadMessageCount);
        }

        [Fact]
        public async Task OlderMessagesComeByPagesNewestFirst()
        {
            var chat = await OpenChatWithMessagesAsync(Enumerable.Range(0, ChattingViewModel.PageSize + 5).Select(i => "m" + i).ToArray());
            Assert.Equal(ChattingViewModel.PageSize, chat.Messages.Count);
            Assert.Equal("m34", ((UserMessageBase)chat.Messages[0]).Text);

            chat.LoadMoreCommand.Execute();
            chat.LoadMoreCommand.Execute();

            Assert.Equal(ChattingViewModel.PageSize + 5, chat.Messages.Count);
            Assert.Equal("m0", ((UserMessageBase)chat.Messages.Last()).Text);
        }

        [Fact]
        public async Task ATextWithALinkIsAUrlPreview()
        {
            var chat = await OpenChatWithMessagesAsync("The tap: https://shop.test/tap?id=7 ok");

            Assert.Equal("https://shop.test/tap?id=7", Assert.IsType<IncomingUrlPreviewMessage>(Assert.Single(chat.Messages)).Url);
        }

        [Fact]
        public async Task AVideoOverTheSizeLimitIsRefused()
        {
            var chat = await OpenChatWithMessagesAsync();

            await chat.UploadVideo(new byte[ChattingViewModel.MaxFileSizeBytes + 1]);

            Assert.Empty(chat.Messages);
            Assert.Equal("Files up to 25 MB can be sent.", Assert.Single(_dialogs.Shown));
        }

        /// <summary>A new user's chat with a new other user, who sent these texts first.</summary>
        private async Task<ChattingViewModel> OpenChatWithMessagesAsync(params string[] texts)
        {
            var me = Guid.NewGuid().ToString("N");
            var other = Guid.NewGuid().ToString("N");
            GroupChannel channel = null;
            SendBirdViewSupport.Instance.LoginConnect(other);
            GroupChannel.CreateChannel(new GroupChannelParams { IsDistinct = true, UserIds = { me, other } }, (created, e) => channel = created);
            foreach (var text in texts)
            {
                channel.SendUserMessage(text, null);
            }
            SendBirdViewSupport.Instance.LoginConnect(me);
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ChattingViewModel, string>(channel.Url);
            return await _presenter.WaitForAsync<ChattingViewModel>();
        }

        private static async Task<(string UserId, string Token)> SignUpAsync(Func<UserService, string, Task> signUp)
        {
            var storage = new MockSecureStorageService();
            var auth = new AuthenticationService(storage);
            var email = Guid.NewGuid().ToString("N") + "@chat.test";
            await signUp(new UserService(auth, storage), email);
            var login = await auth.AuthenticateAsync(email, "Secret123");
            return (login.Message.UserProfile.UserId, login.Message.AuthInfo.AuthToken);
        }

        /// <summary>What the app's Setup does for the chat: ChatContext.Initialize first, the chat views last.</summary>
        private class ChatSetup : MvxSetup<MvxApplication>
        {
            private readonly Presenter _presenter;
            private readonly string _apiUrl;

            public ChatSetup(Presenter presenter, string apiUrl)
            {
                _presenter = presenter;
                _apiUrl = apiUrl;
            }

            protected override void InitializeFirstChance()
            {
                ChatContext.Instance.Initialize("", "chat-app", _apiUrl, "HK_Pro_Droid", "1.0", true);
            }

            protected override IMvxViewPresenter CreateViewPresenter() => _presenter;

            protected override void InitializeViewLookup()
            {
                ChatContext.Instance.InitializeViewLookup(Mvx.IoCProvider.Resolve<MvvmCross.Views.IMvxViewsContainer>(), null);
            }
        }

        private class Presenter : IMvxViewPresenter
        {
            private readonly List<IMvxViewModel> _shown = new List<IMvxViewModel>();

            public Task<bool> Show(MvxViewModelRequest request)
            {
                lock (_shown)
                {
                    _shown.Add(((MvxViewModelInstanceRequest)request).ViewModelInstance);
                }
                return Task.FromResult(true);
            }

            public Task<bool> Close(IMvxViewModel viewModel) => Task.FromResult(true);

            /// <summary>The next shown view model of that type (StartNewChat runs on without being awaited).</summary>
            public async Task<T> WaitForAsync<T>() where T : class, IMvxViewModel
            {
                for (var i = 0; i < 100; i++)
                {
                    lock (_shown)
                    {
                        var shown = _shown.OfType<T>().FirstOrDefault();
                        if (shown != null)
                        {
                            _shown.Remove(shown);
                            return shown;
                        }
                    }
                    await Task.Delay(50);
                }
                throw new TimeoutException(typeof(T).Name + " was not shown");
            }
        }

        private class Dialogs : IDialogService
        {
            public List<string> Shown { get; } = new List<string>();

            public void Alert(string title, string message, string okButtonText) => Shown.Add(message);

            public void AlertWithCallback(string title, string message, string okButtonText, Action callback = null) => Shown.Add(message);
        }

        private class ConnectionDelegate : ISendBirdConnectionEventDelegate
        {
            private readonly List<string> _results;

            public ConnectionDelegate(List<string> results)
            {
                _results = results;
            }

            public void HandleConnectionResult(string errorMessage = null) => _results.Add(errorMessage);
        }
    }
}
