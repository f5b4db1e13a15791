using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using SendBird;
using sendbirdconnect.Models;
using jalretor.Core.Services;

namespace jalretor.Core.ViewModels
{
    /// <summary>The connected user's channels, latest first, narrowed by SearchText.</summary>
    public class ChatListViewModel : MvxViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private List<ChannelInfo> _allChannels = new List<ChannelInfo>();
        private string _searchText;

        public ChatListViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
            OpenChannelCommand = new MvxAsyncCommand<ChannelInfo>(channel => _navigationService.Navigate<ChattingViewModel, string>(channel.ChannelUrl));
        }

        public MvxObservableCollection<ChannelInfo> Channels { get; } = new MvxObservableCollection<ChannelInfo>();

        public IMvxAsyncCommand<ChannelInfo> OpenChannelCommand { get; }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (SetProperty(ref _searchText, value))
                {
                    ApplySearch();
                }
            }
        }

        public override Task Initialize()
        {
            SendBirdClient.AddChannelHandler(nameof(ChatListViewModel), new SendBirdClient.ChannelHandler { OnChannelChanged = channel => LoadChannels() });
            LoadChannels();
            return base.Initialize();
        }

        private void LoadChannels()
        {
            var query = GroupChannel.CreateMyGroupChannelListQuery();
            query.IncludeEmpty = true;
            query.Limit = 100;
            query.Next((channels, e) =>
            {
                if (e == null)
                {
                    _allChannels = channels.Select(ToChannelInfo).ToList();
                    ApplySearch();
                }
            });
        }

        private void ApplySearch()
        {
            Channels.Clear();
            Channels.AddRange(_allChannels.Where(c => string.IsNullOrEmpty(SearchText)
                || (c.Topic ?? "").IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0
                || (c.LastMessage ?? "").IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        private static ChannelInfo ToChannelInfo(GroupChannel channel)
        {
            var others = channel.Members.Where(m => m.UserId != LocalCache.Instance.CurrentUserId).Select(m => m.Nickname);
            var last = channel.LastMessage;
            return new ChannelInfo
            {
                ChannelUrl = channel.Url,
                Topic = string.IsNullOrEmpty(channel.Name) ? string.Join(", ", others) : channel.Name,
                LastMessage = (last as UserMessage)?.Message ?? (last as FileMessage)?.Name,
                Date = last == null ? "" : DateTimeOffset.FromUnixTimeMilliseconds(last.CreatedAt).LocalDateTime.ToString("MMM dd HH:mm"),
                MemberCount = channel.MemberCount.ToString(),
                UnreadMessageCount = channel.UnreadMessageCount.ToString()
            };
        }
    }
}
