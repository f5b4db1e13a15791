#pragma warning disable 1591

namespace TalbeTo.Droid {
	
	
	public partial class Resource {
		
		public partial class Id {
			
			public const int ALT = 2131361903;
			
			public const int CTRL = 2131361904;
			
			public const int CalculationsLabel = 2131362619;
			
			public const int CameraIcon = 2131362059;
			
			public const int CameraLayout = 2131362058;
			
			public const int CameraText = 2131362060;
			
			public const int CloseLargeImageButton = 2131362035;
			
			public const int CreateTaskButton = 2131362669;
			
			public const int DecriptionCounterLabel = 2131362674;
			
			public const int EditDecriptionCounterLabel = 2131362618;
			
			public const int EditTaskButton = 2131362696;
			
			public const int FUNCTION = 2131361905;
			
			public const int GalleryIcon = 2131362056;
			
			public const int GalleryLayout = 2131362055;
			
			public const int GalleryText = 2131362057;
			
			public const int InvoiceCreateLabel = 2131362218;
			
			public const int META = 2131361906;
			
			public const int MessageCounterLabel = 2131362336;
			
			public const int MvvmCrossTagId = 2131361826;
			
			public const int MvxBindingTagUnique = 2131361827;
			
			public const int NavBarRightActionButton = 2131362001;
			
			public const int NotesCounterLabel = 2131362216;
			
			public const int ProviderTypes = 2131362469;
			
			public const int QuantityLabel = 2131362620;
			
			public const int SHIFT = 2131361907;
			
			public const int SYM = 2131361908;
			
			public const int SampleVideoView = 2131362037;
			
			public const int SaveEditTaskButton = 2131362681;
			
			public const int TaskCreateLabel = 2131362224;
			
			public const int TaskEditLabel = 2131362680;
			
			public const int TaskViewLabel = 2131362695;
			
			public const int TotalLabel = 2131362627;
			
			public const int UnitPriceLabel = 2131362623;
			
			public const int acceptedBorder = 2131362604;
			
			public const int acceptedCount = 2131362602;
			
			public const int acceptedLabel = 2131362603;
			
			public const int accountInfoLabel = 2131362644;
			
			public const int account_number = 2131362029;
			
			public const int account_number_heading = 2131362027;
			
			public const int account_number_layout = 2131362028;
			
			public const int account_purpose_heading = 2131362025;
			
			public const int account_purpose_template = 2131361999;
			
			public const int action0 = 2131362508;
			
			public const int actionBar = 2131362425;
			
			public const int action_bar = 2131361983;
			
			public const int action_bar_activity_content = 2131361798;
			
			public const int action_bar_container = 2131361982;
			
			public const int action_bar_root = 2131361978;
			
			public const int action_bar_spinner = 2131361799;
			
			public const int action_bar_subtitle = 2131361950;
			
			public const int action_bar_title = 2131361949;
			
			public const int action_container = 2131362505;
			
			public const int action_context_bar = 2131361984;
			
			public const int action_divider = 2131362512;
			
			public const int action_image = 2131362506;
			
			public const int action_menu_divider = 2131361800;
			
			public const int action_menu_presenter = 2131361801;
			
			public const int action_mode_bar = 2131361980;
			
			public const int action_mode_bar_stub = 2131361979;
			
			public const int action_mode_close_button = 2131361951;
			
			public const int action_text = 2131362507;
			
			public const int actions = 2131362521;
			
			public const int activity_chooser_view_content = 2131361952;
			
			public const int add = 2131361893;
			
			public const int addCustomerLabel = 2131362195;
			
			public const int addInvoiceLabel = 2131362309;
			
			public const int addInvoiceLabelView = 2131362386;
			
			public const int addNewServiceButton = 2131362299;
			
			public const int addServiceLabel = 2131362612;
			
			public const int addTaskButton = 2131362320;
			
			public const int addToExistingInvoiceButton = 2131362710;
			
			public const int addToInvoice = 2131362435;
			
			public const int add_appointment_time_below_label = 2131362563;
			
			public const int add_invoice_button_description = 2131362294;
			
			public const int add_invoice_button_label = 2131362295;
			
			public const int add_invoice_task = 2131362298;
			
			public const int add_new_task = 2131362415;
			
			public const int add_service_button = 2131362322;
			
			public const int add_task_button_description = 2131362290;
			
			public const int add_task_button_label = 2131362291;
			
			public const int add_task_button_layout = 2131362319;
			
			public const int add_to_invoice_button = 2131362641;
			
			public const int address_layout = 2131362039;
			
			public const int adjust_height = 2131361863;
			
			public const int adjust_width = 2131361864;
			
			public const int alertTitle = 2131361971;
			
			public const int all = 2131361929;
			
			public const int always = 2131361909;
			
			public const int amountHeadingView = 2131362393;
			
			public const int amount_due_description_label = 2131362164;
			
			public const int amount_due_label = 2131362165;
			
			public const int android_pay = 2131361858;
			
			public const int android_pay_dark = 2131361849;
			
			public const int android_pay_light = 2131361850;
			
			public const int android_pay_light_with_border = 2131361851;
			
			public const int appbar = 2131362418;
			
			public const int appointment_date_control = 2131362006;
			
			public const int appointment_date_label = 2131362008;
			
			public const int appointment_date_layout = 2131362005;
			
			public const int appointment_selected_date_label = 2131362560;
			
			public const int appointment_selected_title = 2131362591;
			
			public const int appointment_selected_title_edit = 2131362559;
			
			public const int arrow_back_icon_view = 2131362385;
			
			public const int async = 2131361945;
			
			public const int auto = 2131361868;
			
			public const int automatic = 2131361869;
			
			public const int avatarImage = 2131362426;
			
			public const int avatar_image = 2131362691;
			
			public const int badge_frame = 2131362351;
			
			public const int bank_account_holder_type_heading = 2131362014;
			
			public const int bank_account_holder_type_template = 2131362009;
			
			public const int bank_account_name_heading = 2131362016;
			
			public const int barrier = 2131361941;
			
			public const int beginning = 2131361900;
			
			public const int benefitDescription = 2131362156;
			
			public const int billingAddressLabel = 2131362043;
			
			public const int billingStreetAddressLayout = 2131362047;
			
			public const int billing_address_close_button = 2131362042;
			
			public const int blocking = 2131361946;
			
			public const int book_now = 2131361842;
			
			public const int bottom = 2131361879;
			
			public const int box_count = 2131361877;
			
			public const int branch_code = 2131362032;
			
			public const int branch_code_heading = 2131362030;
			
			public const int branch_code_layout = 2131362031;
			
			public const int bt_add_card_view = 2131362066;
			
			public const int bt_animated_button_loading_indicator = 2131362071;
			
			public const int bt_animated_button_view = 2131362063;
			
			public const int bt_button = 2131362070;
			
			public const int bt_card_form = 2131362061;
			
			public const int bt_card_form_card_number = 2131362073;
			
			public const int bt_card_form_card_number_icon = 2131362072;
			
			public const int bt_card_form_country_code = 2131362079;
			
			public const int bt_card_form_cvv = 2131362075;
			
			public const int bt_card_form_expiration = 2131362074;
			
			public const int bt_card_form_mobile_number = 2131362080;
			
			public const int bt_card_form_mobile_number_explanation = 2131362081;
			
			public const int bt_card_form_mobile_number_icon = 2131362078;
			
			public const int bt_card_form_postal_code = 2131362077;
			
			public const int bt_card_form_postal_code_icon = 2131362076;
			
			public const int bt_card_io_button = 2131362731;
			
			public const int bt_dropin_bottom_sheet = 2131362082;
			
			public const int bt_edit_card_view = 2131362067;
			
			public const int bt_enrollment_card_view = 2131362068;
			
			public const int bt_expiration_date_sheet = 2131362091;
			
			public const int bt_expiration_month_grid_view = 2131362092;
			
			public const int bt_expiration_year_grid_view = 2131362093;
			
			public const int bt_loading_view_switcher = 2131362065;
			
			public const int bt_payment_method_description = 2131362097;
			
			public const int bt_payment_method_icon = 2131362094;
			
			public const int bt_payment_method_title = 2131362096;
			
			public const int bt_payment_method_type = 2131362095;
			
			public const int bt_sms_code = 2131362088;
			
			public const int bt_sms_code_icon = 2131362087;
			
			public const int bt_sms_help_button = 2131362090;
			
			public const int bt_sms_sent_text = 2131362089;
			
			public const int bt_supported_card_types = 2131362062;
			
			public const int bt_supported_payment_methods = 2131362086;
			
			public const int bt_supported_payment_methods_header = 2131362085;
			
			public const int bt_toolbar = 2131362064;
			
			public const int bt_vaulted_payment_methods = 2131362084;
			
			public const int bt_vaulted_payment_methods_wrapper = 2131362083;
			
			public const int bt_view_animator = 2131362069;
			
			public const int btnRemoveMedia = 2131362439;
			
			public const int business_bank_account_name = 2131362018;
			
			public const int business_bank_account_name_layout = 2131362017;
			
			public const int busy_text = 2131362416;
			
			public const int button = 2131361878;
			
			public const int buttonJoin = 2131362654;
			
			public const int buttonPanel = 2131361958;
			
			public const int buttonSelectPlan = 2131362529;
			
			public const int buttonSignIn = 2131362450;
			
			public const int button_group_chat_send = 2131362135;
			
			public const int button_group_chat_upload = 2131362133;
			
			public const int button_login_connect = 2131362459;
			
			public const int buyButton = 2131361838;
			
			public const int buy_now = 2131361843;
			
			public const int buy_with = 2131361844;
			
			public const int buy_with_google = 2131361845;
			
			public const int cameraIcon = 2131362677;
			
			public const int cameraIconEdit = 2131362688;
			
			public const int cancelInvoiceButton = 2131362308;
			
			public const int cancelInvoiceSelectButton = 2131362194;
			
			public const int cancelServiceButton = 2131362611;
			
			public const int cancelTaskEditButton = 2131362679;
			
			public const int cancel_action = 2131362509;
			
			public const int cancel_button = 2131362177;
			
			public const int cardHolderNameLayout = 2131362045;
			
			public const int card_group_chat_message = 2131362145;
			
			public const int card_view = 2131362188;
			
			public const int cash_icon = 2131362170;
			
			public const int categories_title = 2131362110;
			
			public const int category_close_button = 2131362109;
			
			public const int category_list_recycler_view = 2131362112;
			
			public const int center = 2131361882;
			
			public const int center_horizontal = 2131361919;
			
			public const int center_vertical = 2131361920;
			
			public const int chains = 2131361942;
			
			public const int chatButton = 2131362270;
			
			public const int chatLayout = 2131362703;
			
			public const int chat_avatar_image = 2131362121;
			
			public const int chat_toolbar = 2131362129;
			
			public const int chats_recycler_view = 2131362120;
			
			public const int check_box = 2131362108;
			
			public const int check_icon = 2131362172;
			
			public const int checkbox = 2131361974;
			
			public const int chooseCustomerStateLayout = 2131362206;
			
			public const int choosePlanLabel = 2131362157;
			
			public const int chooseProviderLayout = 2131362662;
			
			public const int chooseStateLayout = 2131362052;
			
			public const int choose_plan_benefits = 2131362530;
			
			public const int chronometer = 2131362517;
			
			public const int cityLayout = 2131362049;
			
			public const int classic = 2131361852;
			
			public const int clip_horizontal = 2131361925;
			
			public const int clip_vertical = 2131361926;
			
			public const int closeChangePasswordViewButton = 2131362098;
			
			public const int closeCustomerViewButton = 2131362227;
			
			public const int closeInvoiceViewButton = 2131362217;
			
			public const int closeTaskViewButton = 2131362223;
			
			public const int close_pdf_invoice = 2131362380;
			
			public const int coLayoutId = 2131362220;
			
			public const int collapseActionView = 2131361910;
			
			public const int collect_payment_cancel = 2131362160;
			
			public const int collect_payment_title = 2131362161;
			
			public const int com_facebook_body_frame = 2131362181;
			
			public const int com_facebook_button_xout = 2131362183;
			
			public const int com_facebook_device_auth_instructions = 2131362176;
			
			public const int com_facebook_fragment_container = 2131362173;
			
			public const int com_facebook_login_fragment_progress_bar = 2131362178;
			
			public const int com_facebook_smart_instructions_0 = 2131362179;
			
			public const int com_facebook_smart_instructions_or = 2131362180;
			
			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131362185;
			
			public const int com_facebook_tooltip_bubble_view_text_body = 2131362184;
			
			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131362182;
			
			public const int companyNameLayout = 2131362659;
			
			public const int completeCount = 2131362714;
			
			public const int completeIcon = 2131362715;
			
			public const int completeLabel = 2131362716;
			
			public const int completedBorder = 2131362717;
			
			public const int confirmPasswordLayout = 2131362648;
			
			public const int confirmation_code = 2131362174;
			
			public const int constraint_layout = 2131362575;
			
			public const int constraint_layout_edit = 2131362159;
			
			public const int container = 2131362248;
			
			public const int container_group_channel_list_message = 2131362124;
			
			public const int container_group_channel_list_topic = 2131362122;
			
			public const int container_group_channel_list_typing_indicator = 2131362125;
			
			public const int contentPanel = 2131361961;
			
			public const int content_frame = 2131362130;
			
			public const int continueButton = 2131362645;
			
			public const int continue_button = 2131362526;
			
			public const int coordinator = 2131362249;
			
			public const int couponLabel = 2131362104;
			
			public const int createInvoiceFromCustomerButton = 2131362243;
			
			public const int createNewInvoiceButton = 2131362709;
			
			public const int create_for_layout = 2131362313;
			
			public const int create_task_close_button = 2131362668;
			
			public const int credit_card_icon = 2131362168;
			
			public const int current_plan_description = 2131362482;
			
			public const int currentpasswordLayout = 2131362113;
			
			public const int custmerAskQuestionIcon = 2131362433;
			
			public const int custmerAskQuestionIconFiltered = 2131362267;
			
			public const int custom = 2131361968;
			
			public const int customPanel = 2131361967;
			
			public const int customerChatIcon = 2131362234;
			
			public const int customerCityLayout = 2131362203;
			
			public const int customerCount = 2131362280;
			
			public const int customerCreateNotesHeading = 2131362213;
			
			public const int customerEmailLayout = 2131362209;
			
			public const int customerIcon = 2131362281;
			
			public const int customerInvoiceListHeading = 2131362238;
			
			public const int customerInvoicesListHeading = 2131362219;
			
			public const int customerLabel = 2131362282;
			
			public const int customerLastNameLayout = 2131362199;
			
			public const int customerListFrame = 2131362428;
			
			public const int customerMobileNumberLayout = 2131362211;
			
			public const int customerName = 2131362431;
			
			public const int customerNameLabel = 2131362228;
			
			public const int customerNameLayout = 2131362197;
			
			public const int customerNotesHeading = 2131362241;
			
			public const int customerNotesText = 2131362242;
			
			public const int customerRefresher = 2131362244;
			
			public const int customerStreet = 2131362432;
			
			public const int customerStreetLayout = 2131362201;
			
			public const int customerTaskListHeading = 2131362235;
			
			public const int customerTasksListHeading = 2131362225;
			
			public const int customerZipCodeLayout = 2131362207;
			
			public const int customer_image = 2131362430;
			
			public const int customer_image_filtered = 2131362264;
			
			public const int customer_invoice_landing_view = 2131362239;
			
			public const int customer_invoice_recycler_view = 2131362222;
			
			public const int customers_list = 2131362245;
			
			public const int dark = 2131361830;
			
			public const int decor_content_parent = 2131361981;
			
			public const int default_activity_button = 2131361955;
			
			public const int deleteMaterialIcon = 2131362362;
			
			public const int deleteServiceButton = 2131362640;
			
			public const int deleteServiceIcon = 2131362369;
			
			public const int deleteTaskIcon = 2131362377;
			
			public const int deleteTaskMediaIcon = 2131362693;
			
			public const int design_bottom_sheet = 2131362251;
			
			public const int design_menu_item_action_area = 2131362258;
			
			public const int design_menu_item_action_area_stub = 2131362257;
			
			public const int design_menu_item_text = 2131362256;
			
			public const int design_navigation_view = 2131362255;
			
			public const int dimensions = 2131361943;
			
			public const int direct = 2131361944;
			
			public const int disableHome = 2131361887;
			
			public const int discountCashButton = 2131362332;
			
			public const int discountCashLayout = 2131362329;
			
			public const int discountHeading = 2131362326;
			
			public const int discountHeadingView = 2131362398;
			
			public const int discountPercentButton = 2131362333;
			
			public const int discountPercentLayout = 2131362327;
			
			public const int discount_dollar_label = 2131362331;
			
			public const int display_always = 2131361870;
			
			public const int donate_with = 2131361846;
			
			public const int donate_with_google = 2131361847;
			
			public const int doneButton = 2131362111;
			
			public const int draftBorder = 2131362405;
			
			public const int draftCount = 2131362403;
			
			public const int draftLabel = 2131362404;
			
			public const int drawer_layout = 2131362010;
			
			public const int editCurrentPassword = 2131362114;
			
			public const int editCustomerButton = 2131362229;
			
			public const int editEditTextTaskDescription = 2131362685;
			
			public const int editEditTextTaskName = 2131362683;
			
			public const int editInvoiceBadgeIcon = 2131362312;
			
			public const int editInvoiceBadgeIconView = 2131362389;
			
			public const int editNewPassword = 2131362116;
			
			public const int editServiceButton = 2131362632;
			
			public const int editServiceListDescription = 2131362617;
			
			public const int editServiceListName = 2131362615;
			
			public const int editTaskDescriptionLayout = 2131362684;
			
			public const int editTaskNameLayout = 2131362682;
			
			public const int editTextAddress = 2131362040;
			
			public const int editTextAddressCity = 2131362473;
			
			public const int editTextAddressStreet = 2131362471;
			
			public const int editTextAddressSuburb = 2131362472;
			
			public const int editTextAddressZip = 2131362475;
			
			public const int editTextBillingStreetAddress = 2131362048;
			
			public const int editTextBusinessName = 2131362468;
			
			public const int editTextCardHolderName = 2131362046;
			
			public const int editTextCategory = 2131362470;
			
			public const int editTextChangePassword = 2131362466;
			
			public const int editTextCity = 2131362050;
			
			public const int editTextCompanyName = 2131362660;
			
			public const int editTextConfirmPassword = 2131362649;
			
			public const int editTextCustomerCity = 2131362204;
			
			public const int editTextCustomerEmail = 2131362210;
			
			public const int editTextCustomerLastName = 2131362200;
			
			public const int editTextCustomerMobileNumber = 2131362212;
			
			public const int editTextCustomerName = 2131362198;
			
			public const int editTextCustomerStreet = 2131362202;
			
			public const int editTextCustomerZipCode = 2131362208;
			
			public const int editTextDiscountCash = 2131362330;
			
			public const int editTextDiscountPercent = 2131362328;
			
			public const int editTextEmail = 2131362465;
			
			public const int editTextFirstName = 2131362463;
			
			public const int editTextInvoiceCustomerName = 2131362314;
			
			public const int editTextInvoiceDate = 2131362316;
			
			public const int editTextInvoiceTotal = 2131362355;
			
			public const int editTextLastName = 2131362464;
			
			public const int editTextMaterialName = 2131362358;
			
			public const int editTextMaterialPrice = 2131362360;
			
			public const int editTextMessages = 2131362335;
			
			public const int editTextMobileNumber = 2131362664;
			
			public const int editTextNotes = 2131362215;
			
			public const int editTextPassword = 2131362449;
			
			public const int editTextTaskDescription = 2131362673;
			
			public const int editTextTaskName = 2131362671;
			
			public const int editTextUsername = 2131362274;
			
			public const int editTextZipCode = 2131362054;
			
			public const int edit_query = 2131361985;
			
			public const int edittext_group_chat_message = 2131362134;
			
			public const int edittext_login_user_id = 2131362457;
			
			public const int edittext_login_user_nickname = 2131362458;
			
			public const int eighty_percent_layout_holder = 2131362106;
			
			public const int emailLayout = 2131362447;
			
			public const int embedded_chats_frame = 2131362117;
			
			public const int encrypt_description_label = 2131362163;
			
			public const int encrypt_icon = 2131362162;
			
			public const int end = 2131361901;
			
			public const int end_padder = 2131362523;
			
			public const int enterAlways = 2131361914;
			
			public const int enterAlwaysCollapsed = 2131361915;
			
			public const int estimated_cost_description_label = 2131362566;
			
			public const int estimated_cost_description_label_view = 2131362595;
			
			public const int estimated_cost_text_layout = 2131362567;
			
			public const int estimated_cost_textfield = 2131362568;
			
			public const int estimated_cost_title = 2131362594;
			
			public const int estimated_cost_title_edit = 2131362565;
			
			public const int exitUntilCollapsed = 2131361916;
			
			public const int expand_activities_button = 2131361953;
			
			public const int expanded_menu = 2131361973;
			
			public const int fill = 2131361927;
			
			public const int fill_horizontal = 2131361928;
			
			public const int fill_vertical = 2131361921;
			
			public const int firstNameLayout = 2131362646;
			
			public const int first_name = 2131362021;
			
			public const int first_name_heading = 2131362019;
			
			public const int first_name_layout = 2131362020;
			
			public const int @fixed = 2131361931;
			
			public const int flayout = 2131362501;
			
			public const int focusLayout = 2131362118;
			
			public const int focus_layout = 2131362193;
			
			public const int focus_linear_layout = 2131362012;
			
			public const int footer = 2131362307;
			
			public const int forever = 2131361947;
			
			public const int forgot_frame = 2131362279;
			
			public const int forgot_password_send_close_button = 2131362271;
			
			public const int forgot_text = 2131362273;
			
			public const int frameLayout = 2131362441;
			
			public const int freemium_label = 2131362542;
			
			public const int future_plan_label = 2131362483;
			
			public const int ghost_view = 2131361807;
			
			public const int gone = 2131361933;
			
			public const int google_wallet_classic = 2131361853;
			
			public const int google_wallet_grayscale = 2131361854;
			
			public const int google_wallet_monochrome = 2131361855;
			
			public const int grayscale = 2131361856;
			
			public const int group1 = 2131362733;
			
			public const int group2 = 2131362735;
			
			public const int group3 = 2131362737;
			
			public const int group4 = 2131362739;
			
			public const int group5 = 2131362743;
			
			public const int group6 = 2131362745;
			
			public const int group7 = 2131362747;
			
			public const int group8 = 2131362749;
			
			public const int group9 = 2131362751;
			
			public const int group_chat_message_container = 2131362146;
			
			public const int haveAccount = 2131362651;
			
			public const int history_amount = 2131362478;
			
			public const int history_pdf_button = 2131362479;
			
			public const int hk_action_text = 2131362263;
			
			public const int hk_cardHolderName = 2131362524;
			
			public const int hk_description = 2131362260;
			
			public const int hk_expired_description = 2131362262;
			
			public const int hk_maskedNumber = 2131362525;
			
			public const int hk_price = 2131362261;
			
			public const int hk_tip_image = 2131362187;
			
			public const int hk_tip_title = 2131362189;
			
			public const int holo_dark = 2131361832;
			
			public const int holo_light = 2131361833;
			
			public const int home = 2131361802;
			
			public const int homeAsUp = 2131361888;
			
			public const int hybrid = 2131361859;
			
			public const int icon = 2131361957;
			
			public const int icon_group = 2131362522;
			
			public const int icon_only = 2131361865;
			
			public const int ifRoom = 2131361911;
			
			public const int image = 2131361954;
			
			public const int imageView1 = 2131362446;
			
			public const int image_group_chat_file_thumbnail = 2131362147;
			
			public const int image_group_chat_profile = 2131362144;
			
			public const int image_login_logo = 2131362456;
			
			public const int imgMedia = 2131362437;
			
			public const int imgPlayVideo = 2131362438;
			
			public const int info = 2131362518;
			
			public const int inline = 2131361880;
			
			public const int invisible = 2131361934;
			
			public const int invoiceAddCustomerButton = 2131362343;
			
			public const int invoiceAddTaskCustomerTasksSectionSeparator = 2131362302;
			
			public const int invoiceAddTaskFocusLayout = 2131362297;
			
			public const int invoiceAddTaskRecyclerView = 2131362303;
			
			public const int invoiceAddTaskServiceRecyclerView = 2131362306;
			
			public const int invoiceAddTaskServiceSectionSeparator = 2131362305;
			
			public const int invoiceAddTaskServicesView = 2131362304;
			
			public const int invoiceAddTaskTasksView = 2131362301;
			
			public const int invoiceCoLayoutId = 2131362412;
			
			public const int invoiceCustomerImage = 2131362339;
			
			public const int invoiceCustomerListFrame = 2131362337;
			
			public const int invoiceCustomerName = 2131362340;
			
			public const int invoiceCustomerRefresher = 2131362345;
			
			public const int invoiceCustomerSearchView = 2131362344;
			
			public const int invoiceCustomerSectionSeparator = 2131362338;
			
			public const int invoiceCustomerStreet = 2131362341;
			
			public const int invoiceCustomerfocusLayout = 2131362342;
			
			public const int invoiceLandingCount = 2131362286;
			
			public const int invoiceLandingIcon = 2131362287;
			
			public const int invoiceLandingLabel = 2131362288;
			
			public const int invoiceListHeading = 2131362293;
			
			public const int invoiceRefresher = 2131362413;
			
			public const int invoice_Landing_recycler_view = 2131362296;
			
			public const int invoice_amount = 2131362349;
			
			public const int invoice_customers_list = 2131362346;
			
			public const int invoice_date = 2131362350;
			
			public const int invoice_date_layout = 2131362315;
			
			public const int invoice_date_view = 2131362391;
			
			public const int invoice_desciption = 2131362348;
			
			public const int invoice_discount_view = 2131362399;
			
			public const int invoice_focus_layout = 2131362352;
			
			public const int invoice_focus_layout_view = 2131362384;
			
			public const int invoice_material_item = 2131362356;
			
			public const int invoice_material_item_view_top = 2131362363;
			
			public const int invoice_material_price_view = 2131362365;
			
			public const int invoice_material_recycler_view = 2131362325;
			
			public const int invoice_material_view = 2131362364;
			
			public const int invoice_message_view = 2131362400;
			
			public const int invoice_name = 2131362347;
			
			public const int invoice_name_view = 2131362390;
			
			public const int invoice_number = 2131362311;
			
			public const int invoice_number_view = 2131362388;
			
			public const int invoice_recycler_view = 2131362414;
			
			public const int invoice_service_amount = 2131362368;
			
			public const int invoice_service_amount_view = 2131362372;
			
			public const int invoice_service_desciption = 2131362367;
			
			public const int invoice_service_desciption_view = 2131362371;
			
			public const int invoice_service_name = 2131362366;
			
			public const int invoice_service_name_view = 2131362370;
			
			public const int invoice_service_recycler_view = 2131362321;
			
			public const int invoice_task_amount_view = 2131362379;
			
			public const int invoice_task_name = 2131362373;
			
			public const int invoice_task_name_view = 2131362378;
			
			public const int invoice_task_price = 2131362374;
			
			public const int invoice_task_price_edit_text = 2131362375;
			
			public const int invoice_total_layout = 2131362354;
			
			public const int invoice_view_material_recycler_view = 2131362397;
			
			public const int invoice_view_scrollview = 2131362383;
			
			public const int invoice_view_service_recycler_view = 2131362394;
			
			public const int italic = 2131361948;
			
			public const int item_touch_helper_previous_elevation = 2131361797;
			
			public const int large = 2131361872;
			
			public const int largeLabel = 2131362247;
			
			public const int lastNameLayout = 2131362647;
			
			public const int last_name = 2131362024;
			
			public const int last_name_heading = 2131362022;
			
			public const int last_name_layout = 2131362023;
			
			public const int layout_group_chat_chatbox = 2131362132;
			
			public const int layout_group_chat_current_event = 2131362138;
			
			public const int layout_group_chat_root = 2131362131;
			
			public const int layout_login = 2131362454;
			
			public const int left = 2131361883;
			
			public const int lets_add_your_business_details = 2131362013;
			
			public const int light = 2131361831;
			
			public const int line1 = 2131361820;
			
			public const int line3 = 2131361821;
			
			public const int linearLayout1 = 2131362650;
			
			public const int listHeading = 2131362718;
			
			public const int listMode = 2131361885;
			
			public const int listServiceRefresher = 2131362443;
			
			public const int list_item = 2131361956;
			
			public const int logo_only = 2131361848;
			
			public const int main_content = 2131362417;
			
			public const int main_frame = 2131361998;
			
			public const int main_list_services_view = 2131362442;
			
			public const int mapIcon = 2131362233;
			
			public const int map_linear_layout = 2131362658;
			
			public const int maplayout = 2131362230;
			
			public const int markAsCompleteButton = 2131362708;
			
			public const int masked = 2131362730;
			
			public const int match_parent = 2131361840;
			
			public const int materialAmountHeading = 2131362324;
			
			public const int materialAmountHeadingView = 2131362396;
			
			public const int materialHeading = 2131362323;
			
			public const int materialHeadingView = 2131362395;
			
			public const int materialNameLayout = 2131362357;
			
			public const int materialPriceLayout = 2131362359;
			
			public const int material_dollar_label = 2131362361;
			
			public const int media_actions = 2131362511;
			
			public const int message = 2131362719;
			
			public const int messageLayout = 2131362334;
			
			public const int message_layout = 2131362143;
			
			public const int message_layout1 = 2131362154;
			
			public const int messenger_send_button = 2131362461;
			
			public const int middle = 2131361902;
			
			public const int mini = 2131361930;
			
			public const int mobileNumberLayout = 2131362663;
			
			public const int monochrome = 2131361857;
			
			public const int monthly_yearly_label = 2131362484;
			
			public const int multiply = 2131361894;
			
			public const int myImageViewText = 2131362503;
			
			public const int my_account_account_info_heading = 2131362462;
			
			public const int my_account_pro_info_heading = 2131362467;
			
			public const int my_plan_cancel_plan_button_label = 2131362488;
			
			public const int my_plan_card_info_heading = 2131362491;
			
			public const int my_plan_card_info_view = 2131362490;
			
			public const int my_plan_cardholder_name = 2131362492;
			
			public const int my_plan_change_card_button = 2131362494;
			
			public const int my_plan_history_list_view = 2131362497;
			
			public const int my_plan_main_frame = 2131362480;
			
			public const int my_plan_masked_card_nr = 2131362493;
			
			public const int my_plan_plan_description = 2131362487;
			
			public const int my_plan_subscription_history_heading = 2131362496;
			
			public const int my_plan_subscription_history_view = 2131362495;
			
			public const int my_plan_your_plan_heading = 2131362481;
			
			public const int my_pro_badge = 2131362540;
			
			public const int navAvatar = 2131362502;
			
			public const int navIcon = 2131362500;
			
			public const int nav_banking_info = 2131362740;
			
			public const int nav_dashboard = 2131362744;
			
			public const int nav_header_relative = 2131362499;
			
			public const int nav_header_topbar = 2131362498;
			
			public const int nav_log_out = 2131362752;
			
			public const int nav_myaccountinfo = 2131362734;
			
			public const int nav_myplan = 2131362736;
			
			public const int nav_privacy_policy = 2131362750;
			
			public const int nav_quote = 2131362742;
			
			public const int nav_services = 2131362738;
			
			public const int nav_space = 2131362746;
			
			public const int nav_terms_of_service = 2131362748;
			
			public const int navigation_frame = 2131362445;
			
			public const int navigation_header_container = 2131362254;
			
			public const int navigation_view = 2131362642;
			
			public const int never = 2131361912;
			
			public const int never_display = 2131361871;
			
			public const int newLeads = 2131362653;
			
			public const int new_badge_icon = 2131362569;
			
			public const int newpasswordLayout = 2131362115;
			
			public const int none = 2131361828;
			
			public const int normal = 2131361860;
			
			public const int notesLayout = 2131362214;
			
			public const int notification_background = 2131362520;
			
			public const int notification_main_column = 2131362514;
			
			public const int notification_main_column_container = 2131362513;
			
			public const int open_graph = 2131361874;
			
			public const int orderLabel = 2131362099;
			
			public const int packed = 2131361939;
			
			public const int page = 2131361875;
			
			public const int paidBorder = 2131362411;
			
			public const int paidCount = 2131362409;
			
			public const int paidLabel = 2131362410;
			
			public const int parallax = 2131361923;
			
			public const int parent = 2131361935;
			
			public const int parentPanel = 2131361960;
			
			public const int parent_matrix = 2131361808;
			
			public const int passwordLayout = 2131362448;
			
			public const int passwordReminderTxt = 2131362276;
			
			public const int pay_with_cash_label = 2131362169;
			
			public const int pay_with_check_label = 2131362171;
			
			public const int pay_with_credit_card_label = 2131362167;
			
			public const int pdfWebView = 2131362382;
			
			public const int pdf_preview_title = 2131362381;
			
			public const int pending_cancel_plan_label = 2131362486;
			
			public const int percent = 2131361936;
			
			public const int phone_filtered = 2131362266;
			
			public const int pictureIcon = 2131362676;
			
			public const int pictureIconEdit = 2131362687;
			
			public const int picture_progressBar = 2131362038;
			
			public const int pin = 2131361924;
			
			public const int placeOrderButton = 2131362044;
			
			public const int place_autocomplete_clear_button = 2131362533;
			
			public const int place_autocomplete_powered_by_google = 2131362535;
			
			public const int place_autocomplete_prediction_primary_text = 2131362537;
			
			public const int place_autocomplete_prediction_secondary_text = 2131362538;
			
			public const int place_autocomplete_progress = 2131362536;
			
			public const int place_autocomplete_search_button = 2131362531;
			
			public const int place_autocomplete_search_input = 2131362532;
			
			public const int place_autocomplete_separator = 2131362534;
			
			public const int plan_history_date = 2131362477;
			
			public const int plan_history_item = 2131362476;
			
			public const int plan_pager = 2131362158;
			
			public const int preferred_payment_label = 2131362166;
			
			public const int premiumPlanDescriptionLabel = 2131362102;
			
			public const int premiumPlanLabel = 2131362101;
			
			public const int premium_label = 2131362541;
			
			public const int previewPdfInvoiceButton = 2131362401;
			
			public const int proBadge = 2131362100;
			
			public const int production = 2131361834;
			
			public const int professionalInfoLabel = 2131362656;
			
			public const int profile_linear_layout = 2131362539;
			
			public const int progressBar = 2131362034;
			
			public const int progressBarHolder = 2131362033;
			
			public const int progress_bar = 2131362175;
			
			public const int progress_bar_login = 2131362460;
			
			public const int progress_circular = 2131361803;
			
			public const int progress_horizontal = 2131361804;
			
			public const int quoteListHeading = 2131362605;
			
			public const int quoteRefresher = 2131362606;
			
			public const int quote_appointment_times_recyclerview = 2131362593;
			
			public const int quote_appointment_times_recyclerview_edit = 2131362564;
			
			public const int quote_ask_a_question_icon = 2131362582;
			
			public const int quote_ask_a_question_icon_edit = 2131362549;
			
			public const int quote_ask_a_question_label = 2131362583;
			
			public const int quote_ask_a_question_label_edit = 2131362550;
			
			public const int quote_avatar_image = 2131362570;
			
			public const int quote_back_button = 2131362576;
			
			public const int quote_back_button_edit = 2131362543;
			
			public const int quote_badge_icon = 2131362574;
			
			public const int quote_date = 2131362573;
			
			public const int quote_description = 2131362572;
			
			public const int quote_edit_button = 2131362578;
			
			public const int quote_group = 2131362741;
			
			public const int quote_owner_name = 2131362571;
			
			public const int quote_recycler_view = 2131362607;
			
			public const int quote_request_by_owner_label = 2131362584;
			
			public const int quote_request_by_owner_label_edit = 2131362551;
			
			public const int quote_requested_on_label = 2131362581;
			
			public const int quote_requested_on_label_edit = 2131362548;
			
			public const int quote_save_button = 2131362545;
			
			public const int quote_task_description = 2131362587;
			
			public const int quote_task_description_edit = 2131362554;
			
			public const int quote_task_media_recyclerview = 2131362588;
			
			public const int quote_task_media_recyclerview_edit = 2131362555;
			
			public const int quote_task_name_label = 2131362580;
			
			public const int quote_task_name_label_edit = 2131362547;
			
			public const int quote_task_requested_label = 2131362586;
			
			public const int quote_task_requested_label_edit = 2131362553;
			
			public const int quote_task_section = 2131362579;
			
			public const int quote_task_section_edit = 2131362546;
			
			public const int quote_task_separator = 2131362585;
			
			public const int quote_task_separator_edit = 2131362552;
			
			public const int quote_view_title = 2131362577;
			
			public const int quote_view_title_edit = 2131362544;
			
			public const int quote_work_description = 2131362590;
			
			public const int quote_work_estimated_cost = 2131362596;
			
			public const int radio = 2131361976;
			
			public const int radioBtnFour = 2131362724;
			
			public const int radioBtnOne = 2131362721;
			
			public const int radioBtnThree = 2131362723;
			
			public const int radioBtnTwo = 2131362722;
			
			public const int radioGroup = 2131362720;
			
			public const int receivedBorder = 2131362601;
			
			public const int receivedCount = 2131362599;
			
			public const int receivedLabel = 2131362600;
			
			public const int recycler_group_chat = 2131362136;
			
			public const int recycler_view = 2131362226;
			
			public const int refresher = 2131362221;
			
			public const int registeredUserView = 2131362231;
			
			public const int reminderSentTxt = 2131362275;
			
			public const int reminder_sign_in_btn = 2131362278;
			
			public const int remove_appointment_icon = 2131362007;
			
			public const int remove_selected_appointment_icon = 2131362561;
			
			public const int right = 2131361884;
			
			public const int right_icon = 2131362519;
			
			public const int right_side = 2131362515;
			
			public const int root_view = 2131362598;
			
			public const int sandbox = 2131361835;
			
			public const int satellite = 2131361861;
			
			public const int saveCardDetailButton = 2131362105;
			
			public const int saveCustomerButton = 2131362196;
			
			public const int saveInvoiceButton = 2131362310;
			
			public const int saveInvoiceButtonView = 2131362387;
			
			public const int saveServiceButton = 2131362613;
			
			public const int save_image_matrix = 2131361809;
			
			public const int save_non_transition_alpha = 2131361810;
			
			public const int save_scale_type = 2131361811;
			
			public const int savingsBadge = 2131362103;
			
			public const int schedule_an_appointment_title = 2131362592;
			
			public const int schedule_an_appointment_title_edit = 2131362562;
			
			public const int screen = 2131361895;
			
			public const int scroll = 2131361917;
			
			public const int scrollIndicatorDown = 2131361966;
			
			public const int scrollIndicatorUp = 2131361962;
			
			public const int scrollView = 2131361963;
			
			public const int scroll_down_with_message_count_view = 2131362137;
			
			public const int scroll_view = 2131362011;
			
			public const int scrollable = 2131361932;
			
			public const int searchView = 2131362119;
			
			public const int search_badge = 2131361987;
			
			public const int search_bar = 2131361986;
			
			public const int search_button = 2131361988;
			
			public const int search_close_btn = 2131361993;
			
			public const int search_edit_frame = 2131361989;
			
			public const int search_go_btn = 2131361995;
			
			public const int search_mag_icon = 2131361990;
			
			public const int search_plate = 2131361991;
			
			public const int search_src_text = 2131361992;
			
			public const int search_voice_btn = 2131361996;
			
			public const int section_separator = 2131362429;
			
			public const int select_dialog_listview = 2131361997;
			
			public const int selectionDetails = 2131361839;
			
			public const int send = 2131362732;
			
			public const int sendInvoiceButtonView = 2131362402;
			
			public const int send_btn = 2131362272;
			
			public const int send_quote_button = 2131362597;
			
			public const int sentBorder = 2131362408;
			
			public const int sentCount = 2131362406;
			
			public const int sentLabel = 2131362407;
			
			public const int serviceDescriptionLayout = 2131362616;
			
			public const int serviceHeading = 2131362317;
			
			public const int serviceHeadingView = 2131362392;
			
			public const int serviceListItem = 2131362434;
			
			public const int serviceNameLayout = 2131362614;
			
			public const int serviceQuantity = 2131362622;
			
			public const int serviceQuantityLayout = 2131362621;
			
			public const int serviceSearchView = 2131362300;
			
			public const int serviceTotal = 2131362629;
			
			public const int serviceTotalLayout = 2131362628;
			
			public const int serviceUnitPrice = 2131362625;
			
			public const int serviceUnitPriceLayout = 2131362624;
			
			public const int service_list_view = 2131362444;
			
			public const int service_total_dollar_label = 2131362630;
			
			public const int service_total_dollar_label_view = 2131362639;
			
			public const int services_name = 2131362440;
			
			public const int serviveAmountHeading = 2131362318;
			
			public const int shortcut = 2131361975;
			
			public const int showCustom = 2131361889;
			
			public const int showHome = 2131361890;
			
			public const int showTitle = 2131361891;
			
			public const int signinLanding = 2131362652;
			
			public const int signup_acc_info_back_button = 2131362643;
			
			public const int signup_pro_info_back_button = 2131362655;
			
			public const int slide = 2131361829;
			
			public const int smContentView = 2131361792;
			
			public const int smMenuViewBottom = 2131361793;
			
			public const int smMenuViewLeft = 2131361794;
			
			public const int smMenuViewRight = 2131361795;
			
			public const int smMenuViewTop = 2131361796;
			
			public const int small = 2131361873;
			
			public const int smallLabel = 2131362246;
			
			public const int sml = 2131362665;
			
			public const int snackbar_action = 2131362253;
			
			public const int snackbar_text = 2131362252;
			
			public const int snap = 2131361918;
			
			public const int spacer = 2131361959;
			
			public const int spinnerAddressState = 2131362474;
			
			public const int spinnerChooseProvider = 2131362661;
			
			public const int spinnerCustomerState = 2131362205;
			
			public const int spinnerStateCategory = 2131362051;
			
			public const int spinner_account_purpose = 2131362026;
			
			public const int spinner_bank_account_holder_type = 2131362015;
			
			public const int split_action_bar = 2131361805;
			
			public const int spread = 2131361937;
			
			public const int spread_inside = 2131361940;
			
			public const int src_atop = 2131361896;
			
			public const int src_in = 2131361897;
			
			public const int src_over = 2131361898;
			
			public const int standard = 2131361866;
			
			public const int start = 2131361922;
			
			public const int status_bar_latest_event_content = 2131362510;
			
			public const int street_address_error = 2131362041;
			
			public const int strict_sandbox = 2131361836;
			
			public const int submenuarrow = 2131361977;
			
			public const int submit_area = 2131361994;
			
			public const int submit_signup_button = 2131362657;
			
			public const int swipe_chat_button = 2131362608;
			
			public const int swipe_delete_button = 2131362609;
			
			public const int swipe_done_button = 2131362610;
			
			public const int tabMode = 2131361886;
			
			public const int tabs = 2131362419;
			
			public const int tag_transition_group = 2131361822;
			
			public const int taskAskQuestionIcon = 2131362705;
			
			public const int taskBadgeIcon = 2131362667;
			
			public const int taskDescriptionLayout = 2131362672;
			
			public const int taskLandingCount = 2131362283;
			
			public const int taskLandingIcon = 2131362284;
			
			public const int taskLandingLabel = 2131362285;
			
			public const int taskListHeading = 2131362289;
			
			public const int taskListItem = 2131362436;
			
			public const int taskNameLayout = 2131362670;
			
			public const int task_Customer_recycler_view = 2131362236;
			
			public const int task_badge_name = 2131362666;
			
			public const int task_dollar_label = 2131362376;
			
			public const int task_media_image = 2131362692;
			
			public const int task_media_image_enlarged = 2131362036;
			
			public const int task_media_image_view = 2131362694;
			
			public const int task_media_recycler_view = 2131362675;
			
			public const int task_media_recycler_view_edit = 2131362686;
			
			public const int task_media_recycler_view_view = 2131362707;
			
			public const int tasks_list = 2131362292;
			
			public const int terrain = 2131361862;
			
			public const int test = 2131361837;
			
			public const int text = 2131361823;
			
			public const int text2 = 2131361824;
			
			public const int textSpacerNoButtons = 2131361965;
			
			public const int textSpacerNoTitle = 2131361964;
			
			public const int textViewExtraAvatars = 2131362427;
			
			public const int textViewForgotPassword = 2131362451;
			
			public const int textViewNewHere = 2131362452;
			
			public const int textViewPlanName = 2131362527;
			
			public const int textViewPlanPrice = 2131362528;
			
			public const int textViewSignup = 2131362453;
			
			public const int textViewTaskAskAQuestion = 2131362704;
			
			public const int textViewTaskCreated = 2131362699;
			
			public const int textViewTaskDescription = 2131362706;
			
			public const int textViewTaskName = 2131362697;
			
			public const int textViewTaskRequestBy = 2131362701;
			
			public const int textViewTaskRequestDate = 2131362700;
			
			public const int textViewTaskRequestName = 2131362702;
			
			public const int textViewTaskRequested = 2131362698;
			
			public const int text_group_channel_list_date = 2131362127;
			
			public const int text_group_channel_list_message = 2131362126;
			
			public const int text_group_channel_list_topic = 2131362123;
			
			public const int text_group_channel_list_unread_count = 2131362128;
			
			public const int text_group_chat_current_event = 2131362140;
			
			public const int text_group_chat_date = 2131362142;
			
			public const int text_group_chat_message = 2131362150;
			
			public const int text_group_chat_sending_status = 2131362155;
			
			public const int text_group_chat_time = 2131362148;
			
			public const int text_input_password_toggle = 2131362259;
			
			public const int text_login_versions = 2131362455;
			
			public const int text_url_preview_description = 2131362153;
			
			public const int text_url_preview_site_name = 2131362151;
			
			public const int text_url_preview_title = 2131362152;
			
			public const int textinput_counter = 2131361817;
			
			public const int textinput_error = 2131361818;
			
			public const int textview_unread_count = 2131362003;
			
			public const int time = 2131362516;
			
			public const int tip_close = 2131362192;
			
			public const int tip_description = 2131362191;
			
			public const int tip_name = 2131362190;
			
			public const int title = 2131361825;
			
			public const int titleDividerNoCustom = 2131361972;
			
			public const int title_filtered = 2131362265;
			
			public const int title_template = 2131361970;
			
			public const int toDOBorder = 2131362713;
			
			public const int toDoCount = 2131362711;
			
			public const int toDoIcon = 2131362712;
			
			public const int toDoLabel = 2131362504;
			
			public const int toolbar = 2131362269;
			
			public const int toolbar_layout = 2131362268;
			
			public const int toolbar_right_icon = 2131362002;
			
			public const int toolbar_title = 2131362000;
			
			public const int top = 2131361881;
			
			public const int topPanel = 2131361969;
			
			public const int top_view = 2131362186;
			
			public const int totalHeading = 2131362353;
			
			public const int touch_outside = 2131362250;
			
			public const int transition_current_scene = 2131361812;
			
			public const int transition_layout_save = 2131361813;
			
			public const int transition_position = 2131361814;
			
			public const int transition_scene_layoutid_cache = 2131361815;
			
			public const int transition_transform = 2131361816;
			
			public const int txt_name = 2131362107;
			
			public const int txt_ownername = 2131362690;
			
			public const int typing_indicator_dot_1 = 2131362422;
			
			public const int typing_indicator_dot_2 = 2131362423;
			
			public const int typing_indicator_dot_3 = 2131362424;
			
			public const int typing_indicator_images = 2131362139;
			
			public const int uniform = 2131361899;
			
			public const int unit_price_dollar_label = 2131362626;
			
			public const int unit_price_dollar_label_view = 2131362637;
			
			public const int unknown = 2131361876;
			
			public const int up = 2131361806;
			
			public const int upgradeToPremiumButton = 2131362489;
			
			public const int upgrade_plan_label = 2131362485;
			
			public const int url_preview_container = 2131362149;
			
			public const int useLogo = 2131361892;
			
			public const int userEmailTxt = 2131362277;
			
			public const int videoIcon = 2131362678;
			
			public const int videoIconEdit = 2131362689;
			
			public const int video_view = 2131362421;
			
			public const int viewCustomerAddressLabel = 2131362232;
			
			public const int viewMoreInvoices = 2131362240;
			
			public const int viewMoreTasks = 2131362237;
			
			public const int viewServiceLabel = 2131362631;
			
			public const int viewServiceListDescription = 2131362634;
			
			public const int viewServiceListName = 2131362633;
			
			public const int view_group_chat_padding = 2131362141;
			
			public const int view_offset_helper = 2131361819;
			
			public const int viewpager = 2131362420;
			
			public const int viewserviceQuantity = 2131362635;
			
			public const int viewserviceTotal = 2131362638;
			
			public const int viewserviceUnitPrice = 2131362636;
			
			public const int visible = 2131362729;
			
			public const int walkthroughDescription = 2131362728;
			
			public const int walkthroughImg = 2131362726;
			
			public const int walkthroughSkip = 2131362725;
			
			public const int walkthroughTitle = 2131362727;
			
			public const int webview = 2131362004;
			
			public const int wide = 2131361867;
			
			public const int withText = 2131361913;
			
			public const int work_description_text_layout = 2131362557;
			
			public const int work_description_textfield = 2131362558;
			
			public const int work_description_title = 2131362589;
			
			public const int work_description_title_edit = 2131362556;
			
			public const int wrap = 2131361938;
			
			public const int wrap_content = 2131361841;
			
			public const int zipCodeLayout = 2131362053;
		}
	}
}
#pragma warning restore 1591
