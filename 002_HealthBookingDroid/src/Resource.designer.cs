#pragma warning disable 1591

namespace HealthBooking.Droid {
	public partial class Resource {
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2131558400;
			
			public const int abc_action_bar_up_container = 2131558401;
			
			public const int abc_action_menu_item_layout = 2131558402;
			
			public const int abc_action_menu_layout = 2131558403;
			
			public const int abc_action_mode_bar = 2131558404;
			
			public const int abc_action_mode_close_item_material = 2131558405;
			
			public const int abc_activity_chooser_view = 2131558406;
			
			public const int abc_activity_chooser_view_list_item = 2131558407;
			
			public const int abc_alert_dialog_button_bar_material = 2131558408;
			
			public const int abc_alert_dialog_material = 2131558409;
			
			public const int abc_alert_dialog_title_material = 2131558410;
			
			public const int abc_cascading_menu_item_layout = 2131558411;
			
			public const int abc_dialog_title_material = 2131558412;
			
			public const int abc_expanded_menu_layout = 2131558413;
			
			public const int abc_list_menu_item_checkbox = 2131558414;
			
			public const int abc_list_menu_item_icon = 2131558415;
			
			public const int abc_list_menu_item_layout = 2131558416;
			
			public const int abc_list_menu_item_radio = 2131558417;
			
			public const int abc_popup_menu_header_item_layout = 2131558418;
			
			public const int abc_popup_menu_item_layout = 2131558419;
			
			public const int abc_screen_content_include = 2131558420;
			
			public const int abc_screen_simple = 2131558421;
			
			public const int abc_screen_simple_overlay_action_mode = 2131558422;
			
			public const int abc_screen_toolbar = 2131558423;
			
			public const int abc_search_dropdown_item_icons_2line = 2131558424;
			
			public const int abc_search_view = 2131558425;
			
			public const int abc_select_dialog_material = 2131558426;
			
			public const int abc_tooltip = 2131558427;
			
			public const int activity_about = 2131558428;
			
			public const int activity_address_appointment = 2131558430;
			
			public const int activity_add_source = 2131558429;
			
			public const int activity_appointment = 2131558431;
			
			public const int activity_availability = 2131558432;
			
			public const int activity_completed_appointment = 2131558433;
			
			public const int activity_contact = 2131558434;
			
			public const int activity_disclaimer = 2131558435;
			
			public const int activity_doctor_profile = 2131558436;
			
			public const int activity_doctor_profile_detail = 2131558437;
			
			public const int activity_edit_profile = 2131558438;
			
			public const int activity_enter_shipping_info = 2131558439;
			
			public const int activity_find_service_location = 2131558440;
			
			public const int activity_forgot_password = 2131558441;
			
			public const int activity_history = 2131558442;
			
			public const int activity_home = 2131558443;
			
			public const int activity_home_appointment = 2131558444;
			
			public const int activity_notification = 2131558445;
			
			public const int activity_payment = 2131558446;
			
			public const int activity_payment_methods = 2131558447;
			
			public const int activity_privacy = 2131558448;
			
			public const int activity_profile = 2131558449;
			
			public const int activity_select_shipping_method = 2131558450;
			
			public const int activity_service = 2131558451;
			
			public const int activity_shipping_flow = 2131558452;
			
			public const int activity_sos = 2131558453;
			
			public const int activity_stripe = 2131558454;
			
			public const int add_address_widget = 2131558455;
			
			public const int alert_cancel_appointment = 2131558456;
			
			public const int alert_confirmation_appointment = 2131558457;
			
			public const int browser_actions_context_menu_page = 2131558458;
			
			public const int browser_actions_context_menu_row = 2131558459;
			
			public const int Calender = 2131558460;
			
			public const int card_input_widget = 2131558461;
			
			public const int card_multiline_widget = 2131558462;
			
			public const int cardview_child_doc_profile = 2131558463;
			
			public const int cardview_child_doctors = 2131558464;
			
			public const int cardview_child_favourites = 2131558465;
			
			public const int cardview_child_service = 2131558466;
			
			public const int cardview_doc_comment_list = 2131558467;
			
			public const int cardview_doc_experience_list = 2131558468;
			
			public const int cardview_find_services_searchbar = 2131558469;
			
			public const int cardview_history = 2131558470;
			
			public const int cardview_map_appointment = 2131558471;
			
			public const int cardview_map_service = 2131558472;
			
			public const int cardview_notification = 2131558473;
			
			public const int cardview_parent_doc_comment_list = 2131558474;
			
			public const int cardview_parent_doc_experience_list = 2131558475;
			
			public const int cardview_parent_doc_profile = 2131558476;
			
			public const int cardview_parent_doctors = 2131558477;
			
			public const int cardview_parent_favourites = 2131558478;
			
			public const int cardview_parent_notification = 2131558479;
			
			public const int cardview_parent_service = 2131558480;
			
			public const int ChangePassword = 2131558481;
			
			public const int com_facebook_activity_layout = 2131558482;
			
			public const int com_facebook_device_auth_dialog_fragment = 2131558483;
			
			public const int com_facebook_login_fragment = 2131558484;
			
			public const int com_facebook_smart_device_dialog_fragment = 2131558485;
			
			public const int com_facebook_tooltip_bubble = 2131558486;
			
			public const int CommonListview = 2131558487;
			
			public const int country_autocomplete_textview = 2131558488;
			
			public const int CustomBack = 2131558489;
			
			public const int CustomBackground = 2131558490;
			
			public const int design_bottom_navigation_item = 2131558491;
			
			public const int design_bottom_sheet_dialog = 2131558492;
			
			public const int design_layout_snackbar = 2131558493;
			
			public const int design_layout_snackbar_include = 2131558494;
			
			public const int design_layout_tab_icon = 2131558495;
			
			public const int design_layout_tab_text = 2131558496;
			
			public const int design_menu_item_action_area = 2131558497;
			
			public const int design_navigation_item = 2131558498;
			
			public const int design_navigation_item_header = 2131558499;
			
			public const int design_navigation_item_separator = 2131558500;
			
			public const int design_navigation_item_subheader = 2131558501;
			
			public const int design_navigation_menu = 2131558502;
			
			public const int design_navigation_menu_item = 2131558503;
			
			public const int design_text_input_password_icon = 2131558504;
			
			public const int favouriteActivity = 2131558505;
			
			public const int FindADoctor = 2131558506;
			
			public const int ListItem = 2131558507;
			
			public const int loading = 2131558508;
			
			public const int Map = 2131558509;
			
			public const int masked_card_row = 2131558510;
			
			public const int masked_card_view = 2131558511;
			
			public const int menu_text_view = 2131558512;
			
			public const int messenger_button_send_blue_large = 2131558513;
			
			public const int messenger_button_send_blue_round = 2131558514;
			
			public const int messenger_button_send_blue_small = 2131558515;
			
			public const int messenger_button_send_white_large = 2131558516;
			
			public const int messenger_button_send_white_round = 2131558517;
			
			public const int messenger_button_send_white_small = 2131558518;
			
			public const int mtrl_layout_snackbar = 2131558519;
			
			public const int mtrl_layout_snackbar_include = 2131558520;
			
			public const int nav_header = 2131558521;
			
			public const int notification_action = 2131558522;
			
			public const int notification_action_tombstone = 2131558523;
			
			public const int notification_media_action = 2131558524;
			
			public const int notification_media_cancel_action = 2131558525;
			
			public const int notification_template_big_media = 2131558526;
			
			public const int notification_template_big_media_custom = 2131558527;
			
			public const int notification_template_big_media_narrow = 2131558528;
			
			public const int notification_template_big_media_narrow_custom = 2131558529;
			
			public const int notification_template_custom_big = 2131558530;
			
			public const int notification_template_icon_group = 2131558531;
			
			public const int notification_template_lines_media = 2131558532;
			
			public const int notification_template_media = 2131558533;
			
			public const int notification_template_media_custom = 2131558534;
			
			public const int notification_template_part_chronometer = 2131558535;
			
			public const int notification_template_part_time = 2131558536;
			
			public const int RegisterOtherDetail = 2131558537;
			
			public const int RegisterPersonalDetail = 2131558538;
			
			public const int SectionHeader = 2131558539;
			
			public const int select_dialog_item_material = 2131558540;
			
			public const int select_dialog_multichoice_material = 2131558541;
			
			public const int select_dialog_singlechoice_material = 2131558542;
			
			public const int select_shipping_method_widget = 2131558543;
			
			public const int shipping_method_view = 2131558544;
			
			public const int SignIn = 2131558545;
			
			public const int signin_profile_photo = 2131558546;
			
			public const int SignInHome = 2131558547;
			
			public const int sliding_list = 2131558548;
			
			public const int support_simple_spinner_dropdown_item = 2131558549;
			
			public const int toolbar = 2131558550;
			
			public const int toolbar_no_menu = 2131558551;
			
			public const int toolbar_transparent = 2131558552;
			
			public const int view_custom_marker = 2131558553;
			
			public const int ViewPager = 2131558554;
			
			public const int WarningDetail = 2131558555;
			
			public const int Warningrow_group = 2131558556;
			
			public const int warnings_child = 2131558557;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu {
			
			public const int add_source_menu = 2131623936;
			
			public const int bottom_navigation_dashboard = 2131623937;
			
			public const int drawer = 2131623938;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class Mipmap {
			
			public const int bg_emergency = 2131689472;
			
			public const int bg_principal = 2131689473;
			
			public const int bg_search = 2131689474;
			
			public const int cancel = 2131689475;
			
			public const int crossbutton = 2131689476;
			
			public const int ic_about = 2131689477;
			
			public const int ic_arrow_down = 2131689478;
			
			public const int ic_arrow_down_disabled = 2131689479;
			
			public const int ic_arrow_left = 2131689480;
			
			public const int ic_arrow_right = 2131689481;
			
			public const int ic_arrow_right_withoutbg = 2131689482;
			
			public const int ic_arrow_up = 2131689483;
			
			public const int ic_back = 2131689484;
			
			public const int ic_badge = 2131689485;
			
			public const int ic_cancel = 2131689486;
			
			public const int ic_cc = 2131689487;
			
			public const int ic_circle_unselected = 2131689488;
			
			public const int ic_civil = 2131689489;
			
			public const int ic_close = 2131689490;
			
			public const int ic_comment = 2131689491;
			
			public const int ic_comment_button = 2131689492;
			
			public const int ic_comments_alt = 2131689493;
			
			public const int ic_contact = 2131689494;
			
			public const int ic_date = 2131689495;
			
			public const int ic_date_alt = 2131689496;
			
			public const int ic_date_color = 2131689497;
			
			public const int ic_delete = 2131689498;
			
			public const int ic_disclaimer = 2131689499;
			
			public const int ic_doctorathome = 2131689500;
			
			public const int ic_edit = 2131689501;
			
			public const int ic_error = 2131689502;
			
			public const int ic_experience = 2131689503;
			
			public const int ic_facebook = 2131689504;
			
			public const int ic_fav = 2131689505;
			
			public const int ic_favorite = 2131689506;
			
			public const int ic_favorite_empty = 2131689507;
			
			public const int ic_favorites = 2131689508;
			
			public const int ic_fb = 2131689509;
			
			public const int ic_filter = 2131689510;
			
			public const int ic_finddoctor = 2131689511;
			
			public const int ic_findservice = 2131689512;
			
			public const int ic_google = 2131689513;
			
			public const int ic_hb = 2131689514;
			
			public const int ic_hb_icon = 2131689515;
			
			public const int ic_health = 2131689516;
			
			public const int ic_history = 2131689517;
			
			public const int ic_indicator = 2131689518;
			
			public const int ic_language = 2131689519;
			
			public const int ic_launcher = 2131689520;
			
			public const int ic_list = 2131689521;
			
			public const int ic_list_disabled = 2131689522;
			
			public const int ic_local_hospital = 2131689523;
			
			public const int ic_local_pharmacy = 2131689524;
			
			public const int ic_location = 2131689525;
			
			public const int ic_location_color = 2131689526;
			
			public const int ic_location_hb = 2131689527;
			
			public const int ic_logo = 2131689528;
			
			public const int ic_map = 2131689529;
			
			public const int ic_map_disabled = 2131689530;
			
			public const int ic_mapicon = 2131689531;
			
			public const int ic_menu = 2131689532;
			
			public const int ic_menu_favorites = 2131689533;
			
			public const int ic_menu_history = 2131689534;
			
			public const int ic_menu_notifications = 2131689535;
			
			public const int ic_menu_profile = 2131689536;
			
			public const int ic_nearme = 2131689537;
			
			public const int ic_next = 2131689538;
			
			public const int ic_next_disabled = 2131689539;
			
			public const int ic_notification = 2131689540;
			
			public const int ic_notifications = 2131689541;
			
			public const int ic_password = 2131689542;
			
			public const int ic_path = 2131689543;
			
			public const int ic_PathRight = 2131689544;
			
			public const int ic_paypal = 2131689545;
			
			public const int ic_photo_button = 2131689546;
			
			public const int ic_picture = 2131689547;
			
			public const int ic_picture_overlay = 2131689548;
			
			public const int ic_privacy = 2131689549;
			
			public const int ic_profile = 2131689550;
			
			public const int ic_radio = 2131689551;
			
			public const int ic_right_arrow_enabled = 2131689552;
			
			public const int ic_roundarrow_right_disabled = 2131689553;
			
			public const int ic_rounded_button = 2131689554;
			
			public const int ic_search = 2131689555;
			
			public const int ic_security = 2131689556;
			
			public const int ic_selection = 2131689557;
			
			public const int ic_share = 2131689558;
			
			public const int ic_slider = 2131689559;
			
			public const int ic_sos = 2131689560;
			
			public const int ic_specialization = 2131689561;
			
			public const int ic_star = 2131689562;
			
			public const int ic_star_empty = 2131689563;
			
			public const int ic_switch_camera = 2131689564;
			
			public const int ic_terrorism = 2131689565;
			
			public const int ic_time = 2131689566;
			
			public const int ic_time_alt = 2131689567;
			
			public const int ic_time_color = 2131689568;
			
			public const int ic_timeline_marker = 2131689569;
			
			public const int ic_travel = 2131689570;
			
			public const int ic_warning_alt = 2131689571;
			
			public const int ic_warnings = 2131689572;
			
			public const int ic_warnings_alt = 2131689573;
			
			public const int img_landing = 2131689574;
			
			public const int map_Image = 2131689575;
			
			public const int splash = 2131689576;
			
			public const int style = 2131689577;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public partial class String {
			
			public const int abc_action_bar_home_description = 2131755011;
			
			public const int abc_action_bar_up_description = 2131755012;
			
			public const int abc_action_menu_overflow_description = 2131755013;
			
			public const int abc_action_mode_done = 2131755014;
			
			public const int abc_activity_chooser_view_see_all = 2131755015;
			
			public const int abc_activitychooserview_choose_application = 2131755016;
			
			public const int abc_capital_off = 2131755017;
			
			public const int abc_capital_on = 2131755018;
			
			public const int abc_font_family_body_1_material = 2131755019;
			
			public const int abc_font_family_body_2_material = 2131755020;
			
			public const int abc_font_family_button_material = 2131755021;
			
			public const int abc_font_family_caption_material = 2131755022;
			
			public const int abc_font_family_display_1_material = 2131755023;
			
			public const int abc_font_family_display_2_material = 2131755024;
			
			public const int abc_font_family_display_3_material = 2131755025;
			
			public const int abc_font_family_display_4_material = 2131755026;
			
			public const int abc_font_family_headline_material = 2131755027;
			
			public const int abc_font_family_menu_material = 2131755028;
			
			public const int abc_font_family_subhead_material = 2131755029;
			
			public const int abc_font_family_title_material = 2131755030;
			
			public const int abc_menu_alt_shortcut_label = 2131755031;
			
			public const int abc_menu_ctrl_shortcut_label = 2131755032;
			
			public const int abc_menu_delete_shortcut_label = 2131755033;
			
			public const int abc_menu_enter_shortcut_label = 2131755034;
			
			public const int abc_menu_function_shortcut_label = 2131755035;
			
			public const int abc_menu_meta_shortcut_label = 2131755036;
			
			public const int abc_menu_shift_shortcut_label = 2131755037;
			
			public const int abc_menu_space_shortcut_label = 2131755038;
			
			public const int abc_menu_sym_shortcut_label = 2131755039;
			
			public const int abc_prepend_shortcut_label = 2131755040;
			
			public const int abc_search_hint = 2131755041;
			
			public const int abc_searchview_description_clear = 2131755042;
			
			public const int abc_searchview_description_query = 2131755043;
			
			public const int abc_searchview_description_search = 2131755044;
			
			public const int abc_searchview_description_submit = 2131755045;
			
			public const int abc_searchview_description_voice = 2131755046;
			
			public const int abc_shareactionprovider_share_with = 2131755047;
			
			public const int abc_shareactionprovider_share_with_application = 2131755048;
			
			public const int abc_toolbar_collapse_description = 2131755049;
			
			public const int about_full = 2131755050;
			
			public const int acc_label_card_number = 2131755051;
			
			public const int acc_label_expiry_date = 2131755052;
			
			public const int acc_label_zip = 2131755053;
			
			public const int acc_label_zip_short = 2131755054;
			
			public const int add_card = 2131755055;
			
			public const int address_city_required = 2131755056;
			
			public const int address_county_required = 2131755057;
			
			public const int address_label_address = 2131755058;
			
			public const int address_label_address_line1 = 2131755059;
			
			public const int address_label_address_line1_optional = 2131755060;
			
			public const int address_label_address_line2 = 2131755061;
			
			public const int address_label_address_line2_optional = 2131755062;
			
			public const int address_label_address_optional = 2131755063;
			
			public const int address_label_apt = 2131755064;
			
			public const int address_label_apt_optional = 2131755065;
			
			public const int address_label_city = 2131755066;
			
			public const int address_label_city_optional = 2131755067;
			
			public const int address_label_country = 2131755068;
			
			public const int address_label_county = 2131755069;
			
			public const int address_label_county_optional = 2131755070;
			
			public const int address_label_name = 2131755071;
			
			public const int address_label_name_optional = 2131755072;
			
			public const int address_label_phone_number = 2131755073;
			
			public const int address_label_phone_number_optional = 2131755074;
			
			public const int address_label_postal_code = 2131755075;
			
			public const int address_label_postal_code_optional = 2131755076;
			
			public const int address_label_postcode = 2131755077;
			
			public const int address_label_postcode_optional = 2131755078;
			
			public const int address_label_province = 2131755079;
			
			public const int address_label_province_optional = 2131755080;
			
			public const int address_label_region_generic = 2131755081;
			
			public const int address_label_region_generic_optional = 2131755082;
			
			public const int address_label_state = 2131755083;
			
			public const int address_label_state_optional = 2131755084;
			
			public const int address_label_zip_code = 2131755085;
			
			public const int address_label_zip_code_optional = 2131755086;
			
			public const int address_label_zip_postal_code = 2131755087;
			
			public const int address_label_zip_postal_code_optional = 2131755088;
			
			public const int address_name_required = 2131755089;
			
			public const int address_phone_number_required = 2131755090;
			
			public const int address_postal_code_invalid = 2131755091;
			
			public const int address_postcode_invalid = 2131755092;
			
			public const int address_province_required = 2131755093;
			
			public const int address_region_generic_required = 2131755094;
			
			public const int address_required = 2131755095;
			
			public const int address_shipping_address = 2131755096;
			
			public const int address_state_required = 2131755097;
			
			public const int address_zip_invalid = 2131755098;
			
			public const int address_zip_postal_invalid = 2131755099;
			
			public const int alerts_civil_warnings = 2131755100;
			
			public const int alerts_error = 2131755101;
			
			public const int alerts_medical_warnings = 2131755102;
			
			public const int alerts_pre_travel_warnings = 2131755103;
			
			public const int alerts_security_warnings = 2131755104;
			
			public const int alerts_terrorism_warnings = 2131755105;
			
			public const int alerts_travel_warnings = 2131755106;
			
			public const int alerts_warnings = 2131755107;
			
			public const int amex_short = 2131755108;
			
			public const int app_name = 2131755109;
			
			public const int app_name_text = 2131755110;
			
			public const int app_version = 2131755111;
			
			public const int appbar_scrolling_view_behavior = 2131755112;
			
			public const int ApplicationName = 2131755008;
			
			public const int appointment_cost = 2131755113;
			
			public const int appointment_disclaimer = 2131755114;
			
			public const int appointment_payment_ending = 2131755115;
			
			public const int appointment_payment_method = 2131755116;
			
			public const int appointments_cancel = 2131755117;
			
			public const int appointments_cancel_message = 2131755118;
			
			public const int appointments_card = 2131755119;
			
			public const int appointments_confirm = 2131755120;
			
			public const int appointments_confirm_message = 2131755121;
			
			public const int appointments_payment_error = 2131755122;
			
			public const int appointments_payment_ok = 2131755123;
			
			public const int appointments_payment_status = 2131755124;
			
			public const int appointments_payment_title = 2131755125;
			
			public const int appointments_policy = 2131755126;
			
			public const int birthday_text = 2131755127;
			
			public const int booking_address_confirmation_subtitle = 2131755128;
			
			public const int booking_address_confirmation_title = 2131755129;
			
			public const int booking_cost_unknown = 2131755130;
			
			public const int booking_search = 2131755131;
			
			public const int booking_unknown_street = 2131755132;
			
			public const int bottom_sheet_behavior = 2131755133;
			
			public const int branch_key = 2131755134;
			
			public const int button_call = 2131755135;
			
			public const int button_cancel = 2131755136;
			
			public const int button_clean = 2131755137;
			
			public const int button_confirm = 2131755138;
			
			public const int button_continue = 2131755139;
			
			public const int button_logout = 2131755140;
			
			public const int button_no = 2131755141;
			
			public const int button_save = 2131755142;
			
			public const int button_see_more = 2131755143;
			
			public const int button_send = 2131755144;
			
			public const int button_text = 2131755145;
			
			public const int button_yes = 2131755146;
			
			public const int calendar = 2131755147;
			
			public const int card_number_hint = 2131755148;
			
			public const int character_counter_content_description = 2131755149;
			
			public const int character_counter_pattern = 2131755150;
			
			public const int clean_text = 2131755151;
			
			public const int com_crashlytics_android_build_id = 2131755152;
			
			public const int com_facebook_device_auth_instructions = 2131755153;
			
			public const int com_facebook_image_download_unknown_error = 2131755154;
			
			public const int com_facebook_internet_permission_error_message = 2131755155;
			
			public const int com_facebook_internet_permission_error_title = 2131755156;
			
			public const int com_facebook_like_button_liked = 2131755157;
			
			public const int com_facebook_like_button_not_liked = 2131755158;
			
			public const int com_facebook_loading = 2131755159;
			
			public const int com_facebook_loginview_cancel_action = 2131755160;
			
			public const int com_facebook_loginview_log_in_button = 2131755161;
			
			public const int com_facebook_loginview_log_in_button_continue = 2131755162;
			
			public const int com_facebook_loginview_log_in_button_long = 2131755163;
			
			public const int com_facebook_loginview_log_out_action = 2131755164;
			
			public const int com_facebook_loginview_log_out_button = 2131755165;
			
			public const int com_facebook_loginview_logged_in_as = 2131755166;
			
			public const int com_facebook_loginview_logged_in_using_facebook = 2131755167;
			
			public const int com_facebook_send_button_text = 2131755168;
			
			public const int com_facebook_share_button_text = 2131755169;
			
			public const int com_facebook_smart_device_instructions = 2131755170;
			
			public const int com_facebook_smart_device_instructions_or = 2131755171;
			
			public const int com_facebook_smart_login_confirmation_cancel = 2131755172;
			
			public const int com_facebook_smart_login_confirmation_continue_as = 2131755173;
			
			public const int com_facebook_smart_login_confirmation_title = 2131755174;
			
			public const int com_facebook_tooltip_default = 2131755175;
			
			public const int common_google_play_services_enable_button = 2131755176;
			
			public const int common_google_play_services_enable_text = 2131755177;
			
			public const int common_google_play_services_enable_title = 2131755178;
			
			public const int common_google_play_services_install_button = 2131755179;
			
			public const int common_google_play_services_install_text = 2131755180;
			
			public const int common_google_play_services_install_title = 2131755181;
			
			public const int common_google_play_services_notification_channel_name = 2131755182;
			
			public const int common_google_play_services_notification_ticker = 2131755183;
			
			public const int common_google_play_services_unknown_issue = 2131755184;
			
			public const int common_google_play_services_unsupported_text = 2131755185;
			
			public const int common_google_play_services_update_button = 2131755186;
			
			public const int common_google_play_services_update_text = 2131755187;
			
			public const int common_google_play_services_update_title = 2131755188;
			
			public const int common_google_play_services_updating_text = 2131755189;
			
			public const int common_google_play_services_wear_update_text = 2131755190;
			
			public const int common_open_on_phone = 2131755191;
			
			public const int common_signin_button_text = 2131755192;
			
			public const int common_signin_button_text_long = 2131755193;
			
			public const int contact_message = 2131755194;
			
			public const int contact_subject = 2131755195;
			
			public const int country_text = 2131755196;
			
			public const int cvc_amex_hint = 2131755197;
			
			public const int cvc_multiline_helper = 2131755198;
			
			public const int cvc_multiline_helper_amex = 2131755199;
			
			public const int cvc_number_hint = 2131755200;
			
			public const int date_hint = 2131755201;
			
			public const int demo_max_label = 2131755202;
			
			public const int demo_min_label = 2131755203;
			
			public const int disclaimer_full = 2131755204;
			
			public const int doctor_comments = 2131755205;
			
			public const int doctor_experience = 2131755206;
			
			public const int doctor_profile_book = 2131755207;
			
			public const int doctor_profile_book_lowercase = 2131755208;
			
			public const int doctor_profile_comment = 2131755209;
			
			public const int doctor_profile_comment_button = 2131755210;
			
			public const int doctor_profile_home = 2131755211;
			
			public const int doctor_profile_languages_unknown = 2131755212;
			
			public const int doctor_profile_name_unknown = 2131755213;
			
			public const int doctor_profile_rate = 2131755214;
			
			public const int doctor_profile_specialty_all = 2131755215;
			
			public const int doctor_profile_specialty_unknown = 2131755216;
			
			public const int doctor_profile_unavailable = 2131755217;
			
			public const int doctor_profile_unavailable_short = 2131755218;
			
			public const int doctor_profile_wait_time = 2131755219;
			
			public const int doctor_profile_wait_time_unknown = 2131755220;
			
			public const int doctor_see_profile = 2131755221;
			
			public const int edit_user_profile_title = 2131755222;
			
			public const int email_text = 2131755223;
			
			public const int ending_in = 2131755224;
			
			public const int enter_text = 2131755225;
			
			public const int error_DAH_not_available_location = 2131755226;
			
			public const int error_FAD_not_available_location = 2131755227;
			
			public const int error_general_location = 2131755228;
			
			public const int error_login_text = 2131755229;
			
			public const int error_login_title = 2131755230;
			
			public const int error_no_user_text = 2131755231;
			
			public const int error_no_user_title = 2131755232;
			
			public const int error_permissions = 2131755233;
			
			public const int expiry_date_hint = 2131755234;
			
			public const int expiry_label_short = 2131755235;
			
			public const int fab_transformation_scrim_behavior = 2131755236;
			
			public const int fab_transformation_sheet_behavior = 2131755237;
			
			public const int facebook_app_id = 2131755238;
			
			public const int facebook_app_name = 2131755239;
			
			public const int favorites_no_results = 2131755240;
			
			public const int favorites_title = 2131755241;
			
			public const int fb_login_protocol_scheme = 2131755242;
			
			public const int fcm_fallback_notification_channel_label = 2131755243;
			
			public const int filter_availability = 2131755244;
			
			public const int filter_clean = 2131755245;
			
			public const int filter_cost = 2131755246;
			
			public const int filter_isit = 2131755247;
			
			public const int filter_proximity = 2131755248;
			
			public const int filter_rating = 2131755249;
			
			public const int filter_text = 2131755250;
			
			public const int filter_urgency = 2131755251;
			
			public const int filter_urgent = 2131755252;
			
			public const int forgot_text = 2131755253;
			
			public const int general_close = 2131755254;
			
			public const int generic_email_error = 2131755255;
			
			public const int generic_error = 2131755256;
			
			public const int generic_warning = 2131755257;
			
			public const int google_app_id = 2131755258;
			
			public const int Hello = 2131755009;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131755259;
			
			public const int history_no_results = 2131755260;
			
			public const int history_title = 2131755261;
			
			public const int home_doctor_at_home = 2131755262;
			
			public const int home_find_doctor = 2131755263;
			
			public const int home_find_service = 2131755264;
			
			public const int home_warnings = 2131755265;
			
			public const int info_age = 2131755266;
			
			public const int info_payment = 2131755267;
			
			public const int info_text = 2131755268;
			
			public const int invalid_card_number = 2131755269;
			
			public const int invalid_cvc = 2131755270;
			
			public const int invalid_expiry_month = 2131755271;
			
			public const int invalid_expiry_year = 2131755272;
			
			public const int invalid_shipping_information = 2131755273;
			
			public const int invalid_zip = 2131755274;
			
			public const int language_hint = 2131755275;
			
			public const int Languages_text = 2131755010;
			
			public const int less_than = 2131755276;
			
			public const int list_text = 2131755277;
			
			public const int location_hint = 2131755278;
			
			public const int location_success = 2131755279;
			
			public const int location_text = 2131755280;
			
			public const int map_text = 2131755281;
			
			public const int menu_about = 2131755282;
			
			public const int menu_contact = 2131755283;
			
			public const int menu_disclaimer = 2131755284;
			
			public const int menu_privacy = 2131755285;
			
			public const int menu_profile = 2131755286;
			
			public const int menu_sos = 2131755287;
			
			public const int messenger_send_button_text = 2131755288;
			
			public const int mobileno_text = 2131755289;
			
			public const int mtrl_chip_close_icon_content_description = 2131755290;
			
			public const int name_text = 2131755291;
			
			public const int next = 2131755292;
			
			public const int nif_text = 2131755293;
			
			public const int no_payment_methods = 2131755294;
			
			public const int notifications_cancel = 2131755295;
			
			public const int notifications_description = 2131755296;
			
			public const int notifications_details = 2131755297;
			
			public const int notifications_no_results = 2131755298;
			
			public const int notifications_title = 2131755299;
			
			public const int password_text = 2131755300;
			
			public const int password_toggle_content_description = 2131755301;
			
			public const int path_password_eye = 2131755302;
			
			public const int path_password_eye_mask_strike_through = 2131755303;
			
			public const int path_password_eye_mask_visible = 2131755304;
			
			public const int path_password_strike_through = 2131755305;
			
			public const int payment_method_add_new_card = 2131755306;
			
			public const int previous = 2131755307;
			
			public const int price_free = 2131755308;
			
			public const int privacy_policy_full = 2131755309;
			
			public const int profile_item_text = 2131755310;
			
			public const int profile_photo_camera = 2131755311;
			
			public const int profile_photo_gallery = 2131755312;
			
			public const int profile_photo_title = 2131755313;
			
			public const int radio_female__text = 2131755314;
			
			public const int radio_male_text = 2131755315;
			
			public const int save_text = 2131755316;
			
			public const int search_location = 2131755317;
			
			public const int search_menu_title = 2131755318;
			
			public const int search_text = 2131755319;
			
			public const int server_client_id = 2131755320;
			
			public const int services_call = 2131755321;
			
			public const int services_directions = 2131755322;
			
			public const int services_hospitals = 2131755323;
			
			public const int services_pharmacies = 2131755324;
			
			public const int services_title = 2131755325;
			
			public const int signin_birthday = 2131755326;
			
			public const int signin_country = 2131755327;
			
			public const int signin_gender_female = 2131755328;
			
			public const int signin_gender_male = 2131755329;
			
			public const int signin_languages = 2131755330;
			
			public const int signin_name = 2131755331;
			
			public const int signin_phone_number = 2131755332;
			
			public const int signin_reset_password_button = 2131755333;
			
			public const int signin_reset_password_message = 2131755334;
			
			public const int signin_vat = 2131755335;
			
			public const int social_media_text = 2131755336;
			
			public const int sos_call_unavailable = 2131755337;
			
			public const int sos_emergency = 2131755338;
			
			public const int sos_emergency_no_location = 2131755339;
			
			public const int sos_title = 2131755340;
			
			public const int specialization_hint = 2131755341;
			
			public const int status_bar_notification_info_overflow = 2131755342;
			
			public const int terms_text = 2131755343;
			
			public const int title_add_a_card = 2131755344;
			
			public const int title_add_an_address = 2131755345;
			
			public const int title_payment_method = 2131755346;
			
			public const int title_select_shipping_method = 2131755347;
			
			public const int tool_doctor_profile = 2131755348;
			
			public const int user_profile_title = 2131755349;
			
			public const int valid_digits = 2131755350;
			
			public const int validation_error_birthday_empty = 2131755351;
			
			public const int validation_error_birthday_under18 = 2131755352;
			
			public const int validation_error_country_empty = 2131755353;
			
			public const int validation_error_email_invalid = 2131755354;
			
			public const int validation_error_languages_empty = 2131755355;
			
			public const int validation_error_mobile_empty = 2131755356;
			
			public const int validation_error_name_empty = 2131755357;
			
			public const int validation_error_nif_invalid = 2131755358;
			
			public const int validation_error_password_weak = 2131755359;
			
			public const int zip_helper = 2131755360;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
