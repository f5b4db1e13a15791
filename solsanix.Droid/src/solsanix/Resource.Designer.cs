// Resource ids that solsanix.Droid uses (no resource build here); the values are those of the app's merged designer
// (TalbeTo.Droid/src/Resource*.Designer.cs).
namespace solsanix
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int CameraLayout = 2131362058;
            public const int GalleryLayout = 2131362055;
            public const int button_group_chat_send = 2131362135;
            public const int chats_recycler_view = 2131362120;
            public const int edittext_group_chat_message = 2131362134;
            public const int focusLayout = 2131362118;
            public const int recycler_group_chat = 2131362136;
            public const int scroll_down_with_message_count_view = 2131362137;
            public const int searchView = 2131362119;
            public const int text_group_channel_list_date = 2131362127;
            public const int text_group_channel_list_message = 2131362126;
            public const int text_group_channel_list_topic = 2131362123;
            public const int text_group_channel_list_unread_count = 2131362128;
            public const int typing_indicator_dot_1 = 2131362422;
            public const int typing_indicator_dot_2 = 2131362423;
            public const int typing_indicator_dot_3 = 2131362424;
            public const int video_view = 2131362421;
        }

        public partial class Layout
        {
            public const int ChatsView = 2130968634;
            public const int ChattingView = 2130968636;
            public const int FirstView = 2130968674;
            public const int LoginView = 2130968718;
            public const int chat_bottom_sheet_layout = 2130968631;
            public const int chattingview_item_incoming_filemessage = 2130968637;
            public const int chattingview_item_incoming_urlpreviewmessage = 2130968638;
            public const int chattingview_item_incoming_usermessage = 2130968639;
            public const int chattingview_item_outgoing_filemessage = 2130968640;
            public const int chattingview_item_outgoing_urlpreviewmessage = 2130968641;
            public const int chattingview_item_outgoing_usermessage = 2130968642;
            public const int large_media_view = 2130968699;
        }
    }
}
