using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using SendBird;
using sollalix;
using jalretor.Core.Services;
using jalretor.Core.Services.Interfaces;
using jalretor.Core.ViewModels.Messages;

namespace jalretor.Core.ViewModels
{
    /// <summary>
    /// One channel's conversation. Messages holds the newest first (the view lays it out reversed);
    /// older pages are appended by LoadMoreCommand.
    /// </summary>
    public class ChattingViewModel : MvxViewModel<string>
    {
        public const int PageSize = 30;
        public const int MaxFileSizeBytes = 25 * 1024 * 1024;

        private readonly IMvxNavigationService _navigationService;
        private readonly IDialogService _dialogService;
        private readonly SollaLixService _chatApi;
        private readonly string _handlerId = Guid.NewGuid().ToString();
        private string _channelUrl;
        private GroupChannel _channel;
        private PreviousMessageListQuery _query;
        private bool _isLoading;
        private bool _forceScrollToBottom;
        private int _newMessageCount;
        private string _typingText;

        public ChattingViewModel(IMvxNavigationService navigationService, IDialogService dialogService, SollaLixService chatApi)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _chatApi = chatApi;
            LoadMoreCommand = new MvxCommand(LoadMessages);
            ResetNewMessageCommand = new MvxCommand(() => NewMessageCount = 0);
            SendTextMessageCommand = new MvxAsyncCommand<string>(SendTextMessageAsync);
            OpenMediaCommand = new MvxAsyncCommand<ChatMessage>(OpenMediaAsync);
            ShowBottomSheetCommand = new MvxAsyncCommand(() => _navigationService.Navigate<BottomSheetViewModel>());
        }

        public MvxObservableCollection<ChatMessage> Messages { get; } = new MvxObservableCollection<ChatMessage>();

        public IMvxCommand LoadMoreCommand { get; }
        public IMvxCommand ResetNewMessageCommand { get; }
        public IMvxAsyncCommand<string> SendTextMessageCommand { get; }
        public IMvxAsyncCommand<ChatMessage> OpenMediaCommand { get; }
        public IMvxAsyncCommand ShowBottomSheetCommand { get; }

        public string Title { get; private set; }

        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        /// <summary>Raised on every set: the view scrolls down on true and sets it back.</summary>
        public bool ForceScrollToBottom
        {
            get => _forceScrollToBottom;
            set
            {
                _forceScrollToBottom = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>Messages received while the list is not at the bottom.</summary>
        public int NewMessageCount
        {
            get => _newMessageCount;
            private set => SetProperty(ref _newMessageCount, value);
        }

        /// <summary>"X is typing..." while the other member types, else empty.</summary>
        public string TypingText
        {
            get => _typingText;
            private set => SetProperty(ref _typingText, value);
        }

        public override void Prepare(string parameter)
        {
            _channelUrl = parameter;
        }

        public override Task Initialize()
        {
            GroupChannel.GetChannel(_channelUrl, (channel, e) =>
            {
                if (e != null)
                {
                    _dialogService.Alert("Chat", e.Message, "OK");
                    return;
                }
                _channel = channel;
                Title = string.Join(", ", channel.Members.Where(m => m.UserId != LocalCache.Instance.CurrentUserId).Select(m => m.Nickname));
                _query = channel.CreatePreviousMessageListQuery();
                SendBirdClient.AddChannelHandler(_handlerId, new SendBirdClient.ChannelHandler
                {
                    OnMessageReceived = OnMessageReceived,
                    OnTypingStatusUpdated = OnTypingStatusUpdated
                });
                LoadMessages();
                channel.MarkAsRead();
            });
            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            SendBirdClient.RemoveChannelHandler(_handlerId);
            base.ViewDestroy(viewFinishing);
        }

        public void DoScrollToTheBottom()
        {
            NewMessageCount = 0;
            ForceScrollToBottom = true;
        }

        public void StartTyping()
        {
            _channel?.StartTyping();
        }

        public void EndTyping()
        {
            _channel?.EndTyping();
        }

        /// <summary>Alerts and answers false when the file is over MaxFileSizeBytes.</summary>
        public bool IsValidFileSize(int bytes)
        {
            if (bytes > MaxFileSizeBytes)
            {
                _dialogService.Alert("File too large", string.Format("Files up to {0} MB can be sent.", MaxFileSizeBytes / (1024 * 1024)), "OK");
                return false;
            }
            return true;
        }

        public Task UploadCameraImage(byte[] bytes)
        {
            return UploadAsync(bytes, "image/jpeg", "image.jpg");
        }

        public Task UploadSelectedImage(byte[] bytes)
        {
            return UploadAsync(bytes, "image/jpeg", "image.jpg");
        }

        public Task UploadVideo(byte[] bytes)
        {
            return UploadAsync(bytes, "video/mp4", "video.mp4");
        }

        /// <summary>Appends the next older page; nothing while a page loads or none is left.</summary>
        private void LoadMessages()
        {
            if (_query == null || IsLoading || !_query.HasMore)
            {
                return;
            }
            IsLoading = true;
            _query.Load(PageSize, true, (messages, e) =>
            {
                if (e == null)
                {
                    Messages.AddRange(messages.Select(m => ChatMessage.From(m, LocalCache.Instance.CurrentUserId)));
                }
                IsLoading = false;
            });
        }

        private async Task SendTextMessageAsync(string text)
        {
            if (_channel == null || string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            var sent = new TaskCompletionSource<BaseMessage>();
            _channel.SendUserMessage(text, (message, e) => Complete(sent, message, e));
            if (await ShowSentAsync(sent.Task))
            {
                await SendOfflineMessageIfNeededAsync(text);
            }
        }

        /// <summary>Asks the chat API for upload urls, uploads the bytes and sends them as a file message.</summary>
        private async Task UploadAsync(byte[] bytes, string contentType, string name)
        {
            if (_channel == null || !IsValidFileSize(bytes.Length))
            {
                return;
            }
            try
            {
                var token = LocalCache.Instance.GetValue(CacheKey.SendBirdLoginAuthToken);
                var request = _chatApi.GetUniqueUploadUrlRequestDataFor(contentType);
                var response = contentType.StartsWith("video", StringComparison.Ordinal)
                    ? await _chatApi.RequestVideUploadURLAsync(request, token)
                    : await _chatApi.RequestImageUploadURLAsync(request, token);
                if (response.Status != "ok")
                {
                    throw new Exception("Invalid response status " + response.Status);
                }
                var media = response.Message.Media;
                await _chatApi.PerformUploadAsync(media.Url.Url, contentType, bytes);
                var sent = new TaskCompletionSource<BaseMessage>();
                _channel.SendFileMessageWithURL(media.Url.Url, name, contentType, bytes.Length, media.ThumbnailUrl.Url, (message, e) => Complete(sent, message, e));
                await ShowSentAsync(sent.Task);
            }
            catch (Exception e)
            {
                _dialogService.Alert("Upload failed", e.Message, "OK");
            }
        }

        private static void Complete(TaskCompletionSource<BaseMessage> sent, BaseMessage message, SendBirdException e)
        {
            if (e != null)
            {
                sent.SetException(e);
            }
            else
            {
                sent.SetResult(message);
            }
        }

        private async Task<bool> ShowSentAsync(Task<BaseMessage> sending)
        {
            try
            {
                Messages.Insert(0, ChatMessage.From(await sending, LocalCache.Instance.CurrentUserId));
                DoScrollToTheBottom();
                return true;
            }
            catch (SendBirdException e)
            {
                _dialogService.Alert("Chat", e.Message, "OK");
                return false;
            }
        }

        /// <summary>A member who is not online gets the text through the chat API's offline message.</summary>
        private async Task SendOfflineMessageIfNeededAsync(string text)
        {
            var me = LocalCache.Instance.CurrentUserId;
            foreach (var member in _channel.Members.Where(m => m.UserId != me && m.ConnectionStatus != User.ConnectionStatusType.ONLINE))
            {
                try
                {
                    await _chatApi.SendOfflineMessage(LocalCache.Instance.GetValue(CacheKey.SendBirdLoginAuthToken), me, member.UserId, _channel.Data, text);
                }
                catch (Exception e)
                {
                    _dialogService.Alert("Chat", e.Message, "OK");
                }
            }
        }

        private void OnMessageReceived(BaseChannel channel, BaseMessage message)
        {
            if (channel.Url != _channelUrl)
            {
                return;
            }
            Messages.Insert(0, ChatMessage.From(message, LocalCache.Instance.CurrentUserId));
            NewMessageCount++;
            _channel.MarkAsRead();
        }

        private void OnTypingStatusUpdated(GroupChannel channel)
        {
            if (channel.Url != _channelUrl)
            {
                return;
            }
            var typing = channel.GetTypingMembers();
            TypingText = typing.Count == 0 ? "" : string.Join(", ", typing.Select(u => u.Nickname)) + " is typing...";
        }

        private async Task OpenMediaAsync(ChatMessage message)
        {
            if (message is FileMessageBase file)
            {
                await _navigationService.Navigate<LargeMediaViewModel, FileMessageBase>(file);
            }
        }
    }
}
