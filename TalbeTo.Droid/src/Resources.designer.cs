namespace TalbeTo.Droid {
    
    
    public partial class Resource {
        
        public partial class Color {
            
            public const int limed_spruce_60 = 2131427561;
            
            public const int limed_spruce = 2131427560;
            
            public const int abc_input_method_navigation_guard = 2131427376;
            
            public const int abc_search_url_text_normal = 2131427377;
            
            public const int abc_search_url_text_pressed = 2131427378;
            
            public const int abc_search_url_text_selected = 2131427379;
            
            public const int accent_material_dark = 2131427380;
            
            public const int accent_material_light = 2131427381;
            
            public const int background_floating_material_dark = 2131427382;
            
            public const int background_floating_material_light = 2131427383;
            
            public const int background_material_dark = 2131427384;
            
            public const int background_material_light = 2131427385;
            
            public const int bright_foreground_disabled_material_dark = 2131427386;
            
            public const int bright_foreground_disabled_material_light = 2131427387;
            
            public const int bright_foreground_inverse_material_dark = 2131427388;
            
            public const int bright_foreground_inverse_material_light = 2131427389;
            
            public const int bright_foreground_material_dark = 2131427390;
            
            public const int bright_foreground_material_light = 2131427391;
            
            public const int button_material_dark = 2131427392;
            
            public const int button_material_light = 2131427393;
            
            public const int cardview_dark_background = 2131427372;
            
            public const int cardview_light_background = 2131427373;
            
            public const int cardview_shadow_end_color = 2131427374;
            
            public const int cardview_shadow_start_color = 2131427375;
            
            public const int dim_foreground_disabled_material_dark = 2131427394;
            
            public const int dim_foreground_disabled_material_light = 2131427395;
            
            public const int dim_foreground_material_dark = 2131427396;
            
            public const int dim_foreground_material_light = 2131427397;
            
            public const int error_color_material = 2131427398;
            
            public const int foreground_material_dark = 2131427399;
            
            public const int foreground_material_light = 2131427400;
            
            public const int highlighted_text_material_dark = 2131427401;
            
            public const int highlighted_text_material_light = 2131427402;
            
            public const int material_blue_grey_800 = 2131427403;
            
            public const int material_blue_grey_900 = 2131427404;
            
            public const int material_blue_grey_950 = 2131427405;
            
            public const int material_deep_teal_200 = 2131427406;
            
            public const int material_deep_teal_500 = 2131427407;
            
            public const int material_grey_100 = 2131427408;
            
            public const int material_grey_300 = 2131427409;
            
            public const int material_grey_50 = 2131427410;
            
            public const int material_grey_600 = 2131427411;
            
            public const int material_grey_800 = 2131427412;
            
            public const int material_grey_850 = 2131427413;
            
            public const int material_grey_900 = 2131427414;
            
            public const int primary_dark_material_dark = 2131427415;
            
            public const int primary_dark_material_light = 2131427416;
            
            public const int primary_material_dark = 2131427417;
            
            public const int primary_material_light = 2131427418;
            
            public const int primary_text_default_material_dark = 2131427419;
            
            public const int primary_text_default_material_light = 2131427420;
            
            public const int primary_text_disabled_material_dark = 2131427421;
            
            public const int primary_text_disabled_material_light = 2131427422;
            
            public const int ripple_material_dark = 2131427423;
            
            public const int ripple_material_light = 2131427424;
            
            public const int secondary_text_default_material_dark = 2131427425;
            
            public const int secondary_text_default_material_light = 2131427426;
            
            public const int secondary_text_disabled_material_dark = 2131427427;
            
            public const int secondary_text_disabled_material_light = 2131427428;
            
            public const int switch_thumb_disabled_material_dark = 2131427429;
            
            public const int switch_thumb_disabled_material_light = 2131427430;
            
            public const int switch_thumb_normal_material_dark = 2131427431;
            
            public const int switch_thumb_normal_material_light = 2131427432;
            
            public const int tooltip_background_dark = 2131427433;
            
            public const int tooltip_background_light = 2131427434;
            
            public const int notification_material_background_media_default_color = 2131427435;
            
            public const int design_bottom_navigation_shadow_color = 2131427436;
            
            public const int design_fab_shadow_end_color = 2131427437;
            
            public const int design_fab_shadow_mid_color = 2131427438;
            
            public const int design_fab_shadow_start_color = 2131427439;
            
            public const int design_fab_stroke_end_inner_color = 2131427440;
            
            public const int design_fab_stroke_end_outer_color = 2131427441;
            
            public const int design_fab_stroke_top_inner_color = 2131427442;
            
            public const int design_fab_stroke_top_outer_color = 2131427443;
            
            public const int design_snackbar_background_color = 2131427444;
            
            public const int notification_action_color_filter = 2131427445;
            
            public const int notification_icon_bg_color = 2131427446;
            
            public const int bt_base_background = 2131427447;
            
            public const int bt_blue_pressed = 2131427448;
            
            public const int bt_border_color = 2131427449;
            
            public const int bt_button_disabled_color = 2131427450;
            
            public const int bt_color_primary = 2131427451;
            
            public const int bt_color_primary_dark = 2131427452;
            
            public const int bt_error_red = 2131427453;
            
            public const int bt_paypal_monogram_button_background = 2131427454;
            
            public const int bt_paypal_monogram_button_background_pressed = 2131427455;
            
            public const int bt_text_blue = 2131427456;
            
            public const int bt_very_light_gray = 2131427457;
            
            public const int bt_white_pressed = 2131427458;
            
            public const int bt_black = 2131427459;
            
            public const int bt_black_12 = 2131427460;
            
            public const int bt_black_38 = 2131427461;
            
            public const int bt_black_54 = 2131427462;
            
            public const int bt_black_87 = 2131427463;
            
            public const int bt_blue = 2131427464;
            
            public const int bt_expiration_date_sheet_background_dark = 2131427465;
            
            public const int bt_expiration_date_sheet_background_light = 2131427466;
            
            public const int bt_light_gray = 2131427467;
            
            public const int bt_white = 2131427468;
            
            public const int bt_white_12 = 2131427469;
            
            public const int bt_white_38 = 2131427470;
            
            public const int bt_white_54 = 2131427471;
            
            public const int bt_white_87 = 2131427472;
            
            public const int primary = 2131427473;
            
            public const int primaryDark = 2131427474;
            
            public const int accent = 2131427475;
            
            public const int lightPrimary = 2131427476;
            
            public const int textIcon = 2131427477;
            
            public const int primaryText = 2131427478;
            
            public const int secondaryText = 2131427479;
            
            public const int divider = 2131427480;
            
            public const int activated_color = 2131427481;
            
            public const int white = 2131427482;
            
            public const int grey = 2131427483;
            
            public const int black = 2131427484;
            
            public const int buttonBackgroundRed = 2131427485;
            
            public const int wild_sand = 2131427486;
            
            public const int alto_1 = 2131427487;
            
            public const int white_60 = 2131427488;
            
            public const int carnation = 2131427489;
            
            public const int codGray = 2131427490;
            
            public const int limedSpruce = 2131427491;
            
            public const int limedSpruce_60 = 2131427492;
            
            public const int mercury = 2131427493;
            
            public const int mischka = 2131427494;
            
            public const int seashell = 2131427495;
            
            public const int silver = 2131427496;
            
            public const int silverSand = 2131427497;
            
            public const int silver_1 = 2131427498;
            
            public const int steel_blue = 2131427499;
            
            public const int cerulean_1 = 2131427500;
            
            public const int ebb = 2131427501;
            
            public const int blue_medium = 2131427502;
            
            public const int blue_light = 2131427503;
            
            public const int light_grey = 2131427504;
            
            public const int shark = 2131427505;
            
            public const int shark2 = 2131427506;
            
            public const int mischka3 = 2131427507;
            
            public const int limedSpruce_72 = 2131427508;
            
            public const int list_line = 2131427509;
            
            public const int maroonRed = 2131427510;
            
            public const int dark_grey = 2131427512;
            
            public const int light_spruce = 2131427511;
            
            public const int transparent = 2131427513;
            
            public const int login = 2131427514;
            
            public const int signup = 2131427515;
            
            public const int registrationBackgroundRed = 2131427516;
            
            public const int transparent_welcome = 2131427517;
            
            public const int welcome_tips_background = 2131427518;
            
            public const int colorPrimary = 2131427519;
            
            public const int colorPrimaryDark = 2131427520;
            
            public const int colorAccent = 2131427521;
            
            public const int light_gray = 2131427522;
            
            public const int med_gray = 2131427523;
            
            public const int gray = 2131427524;
            
            public const int dark_gray = 2131427525;
            
            public const int black2 = 2131427526;
            
            public const int text_gray = 2131427527;
            
            public const int textColorPrimary = 2131427528;
            
            public const int textColorLight = 2131427529;
            
            public const int colorButton = 2131427530;
            
            public const int openChatText = 2131427531;
            
            public const int openChatNicknameOther = 2131427532;
            
            public const int openChatNicknameMe = 2131427533;
            
            public const int groupChatBubbleMe = 2131427534;
            
            public const int groupChatTextMe = 2131427535;
            
            public const int groupChatBubbleOther = 2131427536;
            
            public const int groupChatTextOther = 2131427537;
            
            public const int groupChatReadReceiptMe = 2131427538;
            
            public const int groupChatReadReceiptOther = 2131427539;
            
            public const int groupChatAdminBackground = 2131427540;
            
            public const int groupChatAdminText = 2131427541;
            
            public const int groupChatDateText = 2131427542;
            
            public const int groupChatDateBackground = 2131427543;
            
            public const int groupChannelUnreadCountBackground = 2131427544;
            
            public const int groupChannelUnreadCountText = 2131427545;
            
            public const int btn_create = 2131427546;
            
            public const int btn_create_disabled = 2131427547;
            
            public const int btn_edit = 2131427548;
            
            public const int btn_edit_disabled = 2131427549;
            
            public const int btn_send = 2131427550;
            
            public const int btn_send_disabled = 2131427551;
            
            public const int chat_name_color = 2131427552;
            
            public const int chat_date_color = 2131427553;
            
            public const int chat_message_color = 2131427554;
            
            public const int chat_badge_color = 2131427555;
            
            public const int chat_background_color = 2131427556;
            
            public const int chat_line_color = 2131427557;
            
            public const int chat_outgoing_message_background = 2131427558;
            
            public const int chat_incoming_message_background = 2131427559;
            
            public const int chat_hyperlink_color = 2131427562;
            
            public const int gray6 = 2131427565;
            
            public const int darker_grey = 2131427563;
            
            public const int eelGrey = 2131427564;
            
            public const int abc_background_cache_hint_selector_material_dark = 2131427566;
            
            public const int abc_background_cache_hint_selector_material_light = 2131427567;
            
            public const int abc_btn_colored_borderless_text_material = 2131427568;
            
            public const int abc_btn_colored_text_material = 2131427569;
            
            public const int abc_color_highlight_material = 2131427570;
            
            public const int abc_hint_foreground_material_dark = 2131427571;
            
            public const int abc_hint_foreground_material_light = 2131427572;
            
            public const int abc_primary_text_disable_only_material_dark = 2131427573;
            
            public const int abc_primary_text_disable_only_material_light = 2131427574;
            
            public const int abc_primary_text_material_dark = 2131427575;
            
            public const int abc_primary_text_material_light = 2131427576;
            
            public const int abc_search_url_text = 2131427577;
            
            public const int abc_secondary_text_material_dark = 2131427578;
            
            public const int abc_secondary_text_material_light = 2131427579;
            
            public const int abc_tint_btn_checkable = 2131427580;
            
            public const int abc_tint_default = 2131427581;
            
            public const int abc_tint_edittext = 2131427582;
            
            public const int abc_tint_seek_thumb = 2131427583;
            
            public const int abc_tint_spinner = 2131427584;
            
            public const int abc_tint_switch_track = 2131427585;
            
            public const int com_facebook_blue = 2131427359;
            
            public const int com_facebook_button_background_color = 2131427360;
            
            public const int com_facebook_button_background_color_disabled = 2131427361;
            
            public const int com_facebook_button_background_color_focused = 2131427362;
            
            public const int com_facebook_button_background_color_focused_disabled = 2131427363;
            
            public const int com_facebook_button_background_color_pressed = 2131427364;
            
            public const int com_facebook_button_background_color_selected = 2131427365;
            
            public const int com_facebook_button_border_color_focused = 2131427366;
            
            public const int com_facebook_button_login_background_color = 2131427356;
            
            public const int com_facebook_button_login_silver_background_color = 2131427357;
            
            public const int com_facebook_button_login_silver_background_color_pressed = 2131427358;
            
            public const int com_facebook_button_send_background_color = 2131427353;
            
            public const int com_facebook_button_send_background_color_pressed = 2131427354;
            
            public const int com_facebook_button_text_color = 2131427586;
            
            public const int com_facebook_device_auth_text = 2131427367;
            
            public const int com_facebook_likeboxcountview_border_color = 2131427368;
            
            public const int com_facebook_likeboxcountview_text_color = 2131427369;
            
            public const int com_facebook_likeview_text_color = 2131427370;
            
            public const int com_facebook_messenger_blue = 2131427355;
            
            public const int com_facebook_send_button_text_color = 2131427587;
            
            public const int com_smart_login_code = 2131427371;
            
            public const int common_google_signin_btn_text_dark = 2131427588;
            
            public const int common_google_signin_btn_text_dark_default = 2131427345;
            
            public const int common_google_signin_btn_text_dark_disabled = 2131427346;
            
            public const int common_google_signin_btn_text_dark_focused = 2131427347;
            
            public const int common_google_signin_btn_text_dark_pressed = 2131427348;
            
            public const int common_google_signin_btn_text_light = 2131427589;
            
            public const int common_google_signin_btn_text_light_default = 2131427349;
            
            public const int common_google_signin_btn_text_light_disabled = 2131427350;
            
            public const int common_google_signin_btn_text_light_focused = 2131427351;
            
            public const int common_google_signin_btn_text_light_pressed = 2131427352;
            
            public const int common_google_signin_btn_tint = 2131427590;
            
            public const int design_error = 2131427591;
            
            public const int design_tint_password_toggle = 2131427592;
            
            public const int place_autocomplete_prediction_primary_text = 2131427339;
            
            public const int place_autocomplete_prediction_primary_text_highlight = 2131427340;
            
            public const int place_autocomplete_prediction_secondary_text = 2131427341;
            
            public const int place_autocomplete_search_hint = 2131427342;
            
            public const int place_autocomplete_search_text = 2131427343;
            
            public const int place_autocomplete_separator = 2131427344;
            
            public const int switch_thumb_material_dark = 2131427593;
            
            public const int switch_thumb_material_light = 2131427594;
            
            public const int wallet_bright_foreground_disabled_holo_light = 2131427328;
            
            public const int wallet_bright_foreground_holo_dark = 2131427329;
            
            public const int wallet_bright_foreground_holo_light = 2131427330;
            
            public const int wallet_dim_foreground_disabled_holo_dark = 2131427331;
            
            public const int wallet_dim_foreground_holo_dark = 2131427332;
            
            public const int wallet_highlighted_text_holo_dark = 2131427333;
            
            public const int wallet_highlighted_text_holo_light = 2131427334;
            
            public const int wallet_hint_foreground_holo_dark = 2131427335;
            
            public const int wallet_hint_foreground_holo_light = 2131427336;
            
            public const int wallet_holo_blue_light = 2131427337;
            
            public const int wallet_link_text_light = 2131427338;
            
            public const int wallet_primary_text_holo_light = 2131427595;
            
            public const int wallet_secondary_text_holo_dark = 2131427596;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
    }
}
