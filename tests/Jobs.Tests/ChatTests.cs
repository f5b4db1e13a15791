using System.IO;
using System.Linq;
using System.Net.Http;
using jalretor.Core.ViewModels;
using jalretor.Core.ViewModels.Messages;
using Xunit;

namespace Jobs.Tests
{
    /// <summary>The pro chats with a registered customer from its screen; the chat tab lists the conversation.</summary>
    public class ChatTests
    {
        [Fact]
        public void ChatIconOpensTheConversationAndTheChatTabListsIt()
        {
            var pro = Backend.NewPro();
            Backend.Call(pro.Token, HttpMethod.Put, "/v1/pro/customer/save", new
            {
                firstName = "Casey", lastName = "Cole", email = "consumer@talbeto.test",
                address = new { street = "2 Oak Road", city = "Springfield", state = "IL", zip = "62701" },
            });
            var device = JobHost.SignIn(pro.Email);
            device.Execute("run OpenCustomersCommand");
            device.Execute("run ViewCustomerCommand #Customers.1");
            Assert.Contains("== ChattingViewModel", device.Execute("tap view_customer_chat"));
            var chat = (ChattingViewModel)JobHost.TopViewModel;
            device.Execute("run SendTextMessageCommand Hello Casey");
            device.Execute("run ShowBottomSheetCommand");
            device.Execute("press GalleryLayout");
            var picture = Path.Combine(Directory.CreateTempSubdirectory().FullName, "leak.png");
            File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            device.Execute("pick " + picture);
            Assert.Equal(new[] { "image.jpg", "Hello Casey" }, chat.Messages.Select(m => (m as FileMessageBase)?.Name ?? ((UserMessageBase)m).Text));

            device.Execute("back");
            device.Execute("back");
            Assert.Contains("LastMessage=\"image.jpg\"", device.Execute("set SelectedTabIndex 4").Split("== ChatListViewModel").Last());
            device.Execute("run OpenChannelCommand #Channels.1");
            Assert.Equal(2, ((ChattingViewModel)JobHost.TopViewModel).Messages.Count);
        }
    }
}
