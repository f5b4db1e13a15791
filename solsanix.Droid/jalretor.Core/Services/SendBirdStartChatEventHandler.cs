using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Navigation;
using SendBird;
using sollalix;
using jalretor.Core.Services.Interfaces;
using jalretor.Core.ViewModels;

namespace jalretor.Core.Services
{
    public class SendBirdStartChatEventHandler
    {
        /// <summary>
        /// Gets the conversation with toUserId from the chat API, opens its 1:1 channel (made on
        /// first use, keeping the conversation id in its data) and shows it. Failures are alerted.
        /// </summary>
        public async Task StartNewChat(string toUserId)
        {
            try
            {
                var fromUserId = LocalCache.Instance.CurrentUserId;
                var chat = await Mvx.IoCProvider.Resolve<SollaLixService>().GetChat(LocalCache.Instance.GetValue(CacheKey.SendBirdLoginAuthToken), fromUserId, toUserId);
                var channelParams = new GroupChannelParams { IsDistinct = true, ChannelUrl = chat.ChatChannel, Data = chat.Id };
                channelParams.UserIds.Add(fromUserId);
                channelParams.UserIds.Add(toUserId);
                var created = new TaskCompletionSource<GroupChannel>();
                GroupChannel.CreateChannel(channelParams, (channel, e) =>
                {
                    if (e != null)
                    {
                        created.SetException(e);
                    }
                    else
                    {
                        created.SetResult(channel);
                    }
                });
                var groupChannel = await created.Task;
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ChattingViewModel, string>(groupChannel.Url);
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<IDialogService>().Alert("Chat", e.Message, "OK");
            }
        }
    }
}
