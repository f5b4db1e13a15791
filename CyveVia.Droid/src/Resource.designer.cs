#pragma warning disable 1591
// Resource ids of this library, as the app's build would generate them: the values are the app's
// (TalbeTo.Droid's designer files); the drawables, which those files lack, are numbered here.

namespace CyveVia.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int clear_icon_dark = 2130837504;
            public const int close_icon_white = 2130837505;
            public const int marker_icon = 2130837506;
            public const int search_icon = 2130837507;
        }

        public partial class Id
        {
            public const int CameraLayout = 2131362058;
            public const int GalleryLayout = 2131362055;
            public const int SampleVideoView = 2131362037;
            public const int address_layout = 2131362039;
            public const int busy_text = 2131362416;
            public const int cancel_button = 2131362177;
            public const int continue_button = 2131362526;
            public const int drawer_layout = 2131362010;
            public const int hk_action_text = 2131362263;
            public const int hk_cardHolderName = 2131362524;
            public const int hk_description = 2131362260;
            public const int hk_expired_description = 2131362262;
            public const int hk_maskedNumber = 2131362525;
            public const int hk_price = 2131362261;
            public const int hk_tip_title = 2131362189;
            public const int task_media_image_enlarged = 2131362036;
            public const int tip_close = 2131362192;
            public const int tip_description = 2131362191;
            public const int tip_name = 2131362190;
            public const int toolbar = 2131362269;
        }

        public partial class Layout
        {
            public const int base_large_media_view = 2130968609;
            public const int bottom_sheet_layout = 2130968612;
            public const int custom_tip_layout = 2130968651;
            public const int expired_dialog_layout = 2130968671;
            public const int list_item_media = 2130968711;
            public const int list_item_media_stream = 2130968712;
            public const int list_item_removable_media = 2130968713;
            public const int list_item_removable_media_stream = 2130968714;
            public const int payment_dialog_layout = 2130968747;
            public const int task_media_item = 2130968785;
            public const int task_media_stream_item = 2130968786;
        }

        public partial class String
        {
            public const int drawer_close = 2131296407;
            public const int drawer_open = 2131296406;
        }
    }
}
