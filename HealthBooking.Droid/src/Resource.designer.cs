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
			
			public const int activity_appoitment_confirm = 2131558558;
			
			public const int activity_changepassword = 2131558559;
			
			public const int activity_dashboard = 2131558560;
			
			public const int activity_list = 2131558561;
			
			public const int activity_listview = 2131558562;
			
			public const int activity_other_details = 2131558563;
			
			public const int activity_service_appointment = 2131558564;
			
			public const int activity_signin = 2131558565;
			
			public const int activity_signin_home = 2131558566;
			
			public const int ActivityCompanyFilter = 2131558567;
			
			public const int ActivityFindService = 2131558568;
			
			public const int adapter_comment_list_details = 2131558569;
			
			public const int adapter_comment_list_section = 2131558570;
			
			public const int adapter_doctor_list_details = 2131558571;
			
			public const int adapter_doctor_list_section = 2131558572;
			
			public const int adapter_experience_list_details = 2131558573;
			
			public const int adapter_section_textview = 2131558574;
			
			public const int appointment = 2131558575;
			
			public const int appointment_cancel = 2131558576;
			
			public const int appointment_complete = 2131558577;
			
			public const int AppointmentAddress = 2131558578;
			
			public const int CalenderLayout = 2131558579;
			
			public const int countrylistviewlayout = 2131558580;
			
			public const int FindSpecialtyHeader = 2131558581;
			
			public const int HomeAppointment = 2131558582;
			
			public const int ItemSpealitiesAutoComplete = 2131558583;
			
			public const int list_child_checkbox = 2131558584;
			
			public const int list_group_availability_services = 2131558585;
			
			public const int list_group_warning = 2131558586;
			
			public const int list_header_view = 2131558587;
			
			public const int list_item_search_doctor = 2131558588;
			
			public const int list_item_warning = 2131558589;
			
			public const int ListLayout_Notification = 2131558590;
			
			public const int ListLayout_Section = 2131558591;
			
			public const int ListView_Favourite = 2131558592;
			
			public const int lytProfileDetailAdapterItem = 2131558593;
			
			public const int lytSectionAdapterItem = 2131558594;
			
			public const int marker_image = 2131558595;
			
			public const int MarkerDoctor = 2131558596;
			
			public const int ProfilePhotoLayout = 2131558597;
			
			public const int RegisterPersonalDetailLayout = 2131558598;
			
			public const int sectionviewlayout = 2131558599;
			
			public const int text_list_item = 2131558600;
			
			public const int View_Info_Map = 2131558601;
			
			public const int view_profile_marker = 2131558602;
			
			public const int WarningChildLayout = 2131558603;
			
			public const int WarningLayout = 2131558604;
			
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
			
			public const int ic_check_circle_8dp = 2131689578;
			
			public const int ic_check_empty_circle_8dp = 2131689579;
			
			public const int ic_hospital = 2131689580;
			
			public const int ic_store = 2131689581;
			
			public const int singlearrowforward = 2131689582;
			
			public const int tick = 2131689583;
			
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
			
			public const int age_x = 2131755361;
			
			public const int AlertsCivil = 2131755362;
			
			public const int AlertsHealth = 2131755363;
			
			public const int AlertsSecurity = 2131755364;
			
			public const int AlertsTerrorism = 2131755365;
			
			public const int AlertsTitle = 2131755366;
			
			public const int AlertsTravel = 2131755367;
			
			public const int appointment = 2131755368;
			
			public const int appointment_error = 2131755369;
			
			public const int AvailabilityTitle = 2131755370;
			
			public const int birthdayMandatoryFieldMinimum = 2131755371;
			
			public const int book = 2131755372;
			
			public const int camera_permission_message = 2131755373;
			
			public const int cameraPermissionError = 2131755374;
			
			public const int CanAccessNotification = 2131755375;
			
			public const int CannotGetUserDataFacebook = 2131755376;
			
			public const int change_photo_collection = 2131755377;
			
			public const int change_photo_take = 2131755378;
			
			public const int change_photo_title = 2131755379;
			
			public const int comments = 2131755380;
			
			public const int consultation_language_unavailable = 2131755381;
			
			public const int consultation_speciality_unavailable = 2131755382;
			
			public const int CostTitle = 2131755383;
			
			public const int could_not_find_country = 2131755384;
			
			public const int creatingPaymentNonce = 2131755385;
			
			public const int dashboard_appointment = 2131755386;
			
			public const int dashboard_doctor = 2131755387;
			
			public const int dashboard_filter_title_availability = 2131755388;
			
			public const int dashboard_filter_title_cost = 2131755389;
			
			public const int dashboard_filter_title_proximity = 2131755390;
			
			public const int dashboard_filter_title_rating = 2131755391;
			
			public const int dialog_invalid_title = 2131755392;
			
			public const int doctor = 2131755393;
			
			public const int doctor_name_unavailable = 2131755394;
			
			public const int doctor_no_description = 2131755395;
			
			public const int Error = 2131755396;
			
			public const int error = 2131755397;
			
			public const int error_title = 2131755398;
			
			public const int ErrorAppointmentPayTitle = 2131755399;
			
			public const int ErrorContent = 2131755400;
			
			public const int ErrorDefaultTitle = 2131755401;
			
			public const int estimated = 2131755402;
			
			public const int experience = 2131755403;
			
			public const int explanation_location_permission = 2131755404;
			
			public const int FavouriteDoctors = 2131755405;
			
			public const int FindServiceActivity_GroupKeyString = 2131755406;
			
			public const int general_practitioner = 2131755407;
			
			public const int GeneralPractitioner = 2131755408;
			
			public const int generic_endedin = 2131755409;
			
			public const int generic_free = 2131755410;
			
			public const int generic_generalpractice = 2131755411;
			
			public const int generic_min = 2131755412;
			
			public const int generic_normal = 2131755413;
			
			public const int geolocationpermission_denied_message = 2131755414;
			
			public const int geolocationpermission_granted_message = 2131755415;
			
			public const int GrantedAccess = 2131755416;
			
			public const int HealthStoreTitle = 2131755417;
			
			public const int hint_nif = 2131755418;
			
			public const int HospitalTitle = 2131755419;
			
			public const int HowItAccess = 2131755420;
			
			public const int invalidCard = 2131755421;
			
			public const int location_message = 2131755422;
			
			public const int location_perm_granted = 2131755423;
			
			public const int LocationCannotBeCero = 2131755424;
			
			public const int LocationDisclaimerBooking = 2131755425;
			
			public const int LocationGranted = 2131755426;
			
			public const int LocationGrantedPermissionText = 2131755427;
			
			public const int LocationGrantedPermissionTitle = 2131755428;
			
			public const int login_refresh_error = 2131755429;
			
			public const int mandatoryFieldMessage = 2131755430;
			
			public const int medicalHistory = 2131755431;
			
			public const int MensajeErrors_NeedUserLocation = 2131755432;
			
			public const int menu_licenses = 2131755433;
			
			public const int message_location_permission_deny = 2131755434;
			
			public const int message_location_permission_grant = 2131755435;
			
			public const int message_location_permission_not_available_title = 2131755436;
			
			public const int message_location_permission_not_supported_title = 2131755437;
			
			public const int NoHostiles = 2131755438;
			
			public const int notifications = 2131755439;
			
			public const int Ok = 2131755440;
			
			public const int Oops = 2131755441;
			
			public const int permission_denied = 2131755442;
			
			public const int permission_location_available = 2131755443;
			
			public const int permission_location_camera_available = 2131755444;
			
			public const int permission_location_rationale = 2131755445;
			
			public const int permission_location_request = 2131755446;
			
			public const int permission_location_required = 2131755447;
			
			public const int PermissionLocationGranted = 2131755448;
			
			public const int PermissionLocationRationale = 2131755449;
			
			public const int photoDialogOptionOne = 2131755450;
			
			public const int photoDialogOptionTwo = 2131755451;
			
			public const int photoDialogTitle = 2131755452;
			
			public const int profile_birthday_age_restriction = 2131755453;
			
			public const int ProximityTitle = 2131755454;
			
			public const int purchaseSuccessfull = 2131755455;
			
			public const int RatingTitle = 2131755456;
			
			public const int registration_mandatory_field = 2131755457;
			
			public const int search_doctor_book = 2131755458;
			
			public const int search_doctor_languages = 2131755459;
			
			public const int search_doctor_name = 2131755460;
			
			public const int search_doctor_profile = 2131755461;
			
			public const int search_doctor_specialty = 2131755462;
			
			public const int search_doctor_type = 2131755463;
			
			public const int see_profile = 2131755464;
			
			public const int SendEmailInstructionsCompleted = 2131755465;
			
			public const int service_caption_unavailable = 2131755466;
			
			public const int service_without_appointments = 2131755467;
			
			public const int SpecialityNoDefined = 2131755468;
			
			public const int title_book_appoitment_error = 2131755469;
			
			public const int title_error = 2131755470;
			
			public const int title_legal_text = 2131755471;
			
			public const int title_no_languages = 2131755472;
			
			public const int title_profile = 2131755473;
			
			public const int UnknownLocation = 2131755474;
			
			public const int version = 2131755475;
			
			public const int wait_time_unavailable = 2131755476;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Array {
			
			public const int languages = 2130903040;
			
			public const int specialties = 2130903041;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public partial class Attribute {
			
			public const int civ_border = 2130968576;
			
			public const int civ_border_width = 2130968577;
			
			public const int civ_gradient1 = 2130968578;
			
			public const int civ_gradient2 = 2130968579;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Color {
			
			public const int baby_blue = 2131099648;
			
			public const int colorAccent = 2131099649;
			
			public const int colorLightAccent = 2131099650;
			
			public const int colorPrimary = 2131099651;
			
			public const int colorPrimaryDark = 2131099652;
			
			public const int detail = 2131099653;
			
			public const int Primary = 2131099654;
			
			public const int primary = 2131099655;
			
			public const int whiteColor = 2131099656;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Drawable {
			
			public const int appointment_star_filled = 2131230720;
			
			public const int BallHeartGray = 2131230721;
			
			public const int BallHeartRed = 2131230722;
			
			public const int BallStarOrange = 2131230723;
			
			public const int check = 2131230724;
			
			public const int check_icon = 2131230725;
			
			public const int checked_off = 2131230726;
			
			public const int checked_on = 2131230727;
			
			public const int Favourites = 2131230728;
			
			public const int Favourites_Inactive = 2131230729;
			
			public const int ic_arrow_down = 2131230730;
			
			public const int ic_arrow_top = 2131230731;
			
			public const int ic_checkbox_checked = 2131230732;
			
			public const int ic_checkbox_unchecked = 2131230733;
			
			public const int ic_circle_status_blue = 2131230734;
			
			public const int ic_circle_status_green = 2131230735;
			
			public const int ic_favorite_clicked = 2131230736;
			
			public const int ic_favorite_unclicked = 2131230737;
			
			public const int ic_filter = 2131230738;
			
			public const int ic_gps_not_fixed_black_24px = 2131230739;
			
			public const int ic_heart_animation = 2131230740;
			
			public const int ic_icon_star = 2131230741;
			
			public const int ic_like_selected = 2131230742;
			
			public const int ic_list = 2131230743;
			
			public const int ic_list_selected = 2131230744;
			
			public const int ic_map = 2131230745;
			
			public const int ic_map_selected = 2131230746;
			
			public const int ic_my_location_black_24px = 2131230747;
			
			public const int ic_selected_speciality = 2131230748;
			
			public const int ic_selection_address = 2131230749;
			
			public const int ic_star_off = 2131230750;
			
			public const int ic_star_on = 2131230751;
			
			public const int ic_warning_advice = 2131230752;
			
			public const int ic_warning_alert = 2131230753;
			
			public const int ic_warning_origin = 2131230754;
			
			public const int ic_warning_pandemic = 2131230755;
			
			public const int ic_warning_spain = 2131230756;
			
			public const int star_empty = 2131230757;
			
			public const int star_filled = 2131230758;
			
			public const int star_yellow = 2131230759;
			
			public const int StarVote = 2131230760;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id {
			
			public const int actionEdit = 2131361792;
			
			public const int address = 2131361793;
			
			public const int ageTextView = 2131361794;
			
			public const int approducts_map = 2131361795;
			
			public const int availabilitySlider = 2131361796;
			
			public const int BackButton = 2131361797;
			
			public const int backButton = 2131361798;
			
			public const int birthday = 2131361799;
			
			public const int birthdayEditText = 2131361800;
			
			public const int birthdayErrorMessage = 2131361801;
			
			public const int birthdayErrorTextView = 2131361802;
			
			public const int bottom_navigation = 2131361803;
			
			public const int btn_apply = 2131361804;
			
			public const int btn_cancel = 2131361805;
			
			public const int btn_confirm = 2131361806;
			
			public const int btn_save = 2131361807;
			
			public const int btn_send = 2131361808;
			
			public const int btnBook = 2131361809;
			
			public const int btnCancel = 2131361810;
			
			public const int btnConfirm = 2131361811;
			
			public const int btnContinue = 2131361812;
			
			public const int btnDocIdioms = 2131361813;
			
			public const int btnNo = 2131361814;
			
			public const int btnOk = 2131361815;
			
			public const int btnProfile = 2131361816;
			
			public const int btnRead = 2131361817;
			
			public const int btnReadMore = 2131361818;
			
			public const int btnSave = 2131361819;
			
			public const int btnWarningback = 2131361820;
			
			public const int btnYes = 2131361821;
			
			public const int Button_Back = 2131361822;
			
			public const int button_back = 2131361823;
			
			public const int button_next = 2131361824;
			
			public const int Button_Save = 2131361825;
			
			public const int buttonDone = 2131361826;
			
			public const int buttonSave = 2131361827;
			
			public const int calendarView = 2131361828;
			
			public const int cancel = 2131361829;
			
			public const int cancelImageButton = 2131361830;
			
			public const int card = 2131361831;
			
			public const int changePasswordButton = 2131361832;
			
			public const int closeButton = 2131361833;
			
			public const int confirm = 2131361834;
			
			public const int contBanner = 2131361835;
			
			public const int costSlider = 2131361836;
			
			public const int countryEditText = 2131361837;
			
			public const int countryErrorTextView = 2131361838;
			
			public const int countryTextView = 2131361839;
			
			public const int drawer_layout = 2131361840;
			
			public const int drawerLayout = 2131361841;
			
			public const int editText_SearchTerm = 2131361842;
			
			public const int edt_message = 2131361843;
			
			public const int edt_subject = 2131361844;
			
			public const int edtAddress = 2131361845;
			
			public const int edtName = 2131361846;
			
			public const int emailErrorText = 2131361847;
			
			public const int emailText = 2131361848;
			
			public const int emailTextView = 2131361849;
			
			public const int emergencyButton = 2131361850;
			
			public const int et_search = 2131361851;
			
			public const int etSearch = 2131361852;
			
			public const int expandableListView = 2131361853;
			
			public const int facebookButton = 2131361854;
			
			public const int forgotPasswodButton = 2131361855;
			
			public const int googleButton = 2131361856;
			
			public const int goToProfileBtn = 2131361857;
			
			public const int gridLayout = 2131361858;
			
			public const int gridSearch = 2131361859;
			
			public const int HScrollViewMain = 2131361860;
			
			public const int id_btn_back = 2131361861;
			
			public const int id_btn_menu = 2131361862;
			
			public const int id_btn_seemore = 2131361863;
			
			public const int id_drawer_layout = 2131361864;
			
			public const int id_img_doctor = 2131361865;
			
			public const int id_img_fav = 2131361866;
			
			public const int id_img_star1 = 2131361867;
			
			public const int id_img_star2 = 2131361868;
			
			public const int id_img_star3 = 2131361869;
			
			public const int id_img_star4 = 2131361870;
			
			public const int id_img_star5 = 2131361871;
			
			public const int id_img_video = 2131361872;
			
			public const int id_rel_top = 2131361873;
			
			public const int id_txt_language = 2131361874;
			
			public const int id_txt_name = 2131361875;
			
			public const int id_txt_specility = 2131361876;
			
			public const int id_txt_top = 2131361877;
			
			public const int image_DoctorProfile = 2131361878;
			
			public const int imageArrow = 2131361879;
			
			public const int imageBack = 2131361880;
			
			public const int imageClearDate = 2131361881;
			
			public const int imageClearLanguage = 2131361882;
			
			public const int imageClearNearme = 2131361883;
			
			public const int imageClearSpecialization = 2131361884;
			
			public const int imageFilter = 2131361885;
			
			public const int imageList = 2131361886;
			
			public const int imageMap = 2131361887;
			
			public const int imageMenu = 2131361888;
			
			public const int imageNearMe = 2131361889;
			
			public const int imageUser = 2131361890;
			
			public const int img_rating1 = 2131361891;
			
			public const int img_rating2 = 2131361892;
			
			public const int img_rating3 = 2131361893;
			
			public const int img_rating4 = 2131361894;
			
			public const int img_rating5 = 2131361895;
			
			public const int imgArrowIcon = 2131361896;
			
			public const int imgBack = 2131361897;
			
			public const int imgBanner = 2131361898;
			
			public const int imgCancel = 2131361899;
			
			public const int imgClose = 2131361900;
			
			public const int imgDelete = 2131361901;
			
			public const int imgDoctor = 2131361902;
			
			public const int imgDoctorProfile = 2131361903;
			
			public const int imgFav = 2131361904;
			
			public const int imgFavorite = 2131361905;
			
			public const int imgFavourite = 2131361906;
			
			public const int imgInfo = 2131361907;
			
			public const int imgLogoHome = 2131361908;
			
			public const int imgLogoHome2 = 2131361909;
			
			public const int imgPicture = 2131361910;
			
			public const int imgProfile = 2131361911;
			
			public const int imgProfileImage = 2131361912;
			
			public const int imgRating = 2131361913;
			
			public const int imgRating1 = 2131361914;
			
			public const int imgRating2 = 2131361915;
			
			public const int imgRating3 = 2131361916;
			
			public const int imgRating4 = 2131361917;
			
			public const int imgStar1 = 2131361918;
			
			public const int imgStar2 = 2131361919;
			
			public const int imgStar3 = 2131361920;
			
			public const int imgStar4 = 2131361921;
			
			public const int imgStar5 = 2131361922;
			
			public const int imgType = 2131361923;
			
			public const int imgWarningIcon = 2131361924;
			
			public const int ItemName = 2131361925;
			
			public const int ItemStarDoc1 = 2131361926;
			
			public const int ItemStarDoc2 = 2131361927;
			
			public const int ItemStarDoc3 = 2131361928;
			
			public const int ItemStarDoc4 = 2131361929;
			
			public const int ItemStarDoc5 = 2131361930;
			
			public const int ivMarkerProfileImage = 2131361931;
			
			public const int languagesEditText = 2131361932;
			
			public const int languagesErrorTextView = 2131361933;
			
			public const int languageTextView = 2131361934;
			
			public const int lbl_disclaimer = 2131361935;
			
			public const int lbl_title_privacy = 2131361936;
			
			public const int lbl_version = 2131361937;
			
			public const int linearLayoutExpandableList = 2131361938;
			
			public const int lineLanguage = 2131361939;
			
			public const int logoutButton = 2131361940;
			
			public const int lvExp = 2131361941;
			
			public const int lvSearch = 2131361942;
			
			public const int mainNestedScrollView = 2131361943;
			
			public const int map = 2131361944;
			
			public const int MenuButton = 2131361945;
			
			public const int nameEditText = 2131361946;
			
			public const int nameErrorTextView = 2131361947;
			
			public const int nameTextText = 2131361948;
			
			public const int nameTextTextErrorMessage = 2131361949;
			
			public const int nameTextView = 2131361950;
			
			public const int navigation_agenda = 2131361951;
			
			public const int navigation_dashboard = 2131361952;
			
			public const int navigation_favourite = 2131361953;
			
			public const int navigation_history = 2131361954;
			
			public const int navigation_notification = 2131361955;
			
			public const int navigation_profile = 2131361956;
			
			public const int nextButton = 2131361957;
			
			public const int nextImageButton = 2131361958;
			
			public const int nifEditText = 2131361959;
			
			public const int nifErrorTextView = 2131361960;
			
			public const int nifTextView = 2131361961;
			
			public const int noResultsTxt = 2131361962;
			
			public const int notificationsRecyclerView = 2131361963;
			
			public const int parentView = 2131361964;
			
			public const int passwordErrorText = 2131361965;
			
			public const int passwordText = 2131361966;
			
			public const int phoneEditText = 2131361967;
			
			public const int phoneErrorTextView = 2131361968;
			
			public const int phonenumberTextView = 2131361969;
			
			public const int progressBar = 2131361970;
			
			public const int proximitySlider = 2131361971;
			
			public const int radio_female = 2131361972;
			
			public const int radio_male = 2131361973;
			
			public const int radioButtonFemale = 2131361974;
			
			public const int radioButtonMale = 2131361975;
			
			public const int ratingFifth = 2131361976;
			
			public const int ratingFirst = 2131361977;
			
			public const int ratingFourth = 2131361978;
			
			public const int ratingSecond = 2131361979;
			
			public const int ratingSlider = 2131361980;
			
			public const int ratingThird = 2131361981;
			
			public const int rcvItemsList = 2131361982;
			
			public const int rcvListView = 2131361983;
			
			public const int recy_comments = 2131361984;
			
			public const int recy_data = 2131361985;
			
			public const int recy_experience = 2131361986;
			
			public const int relative = 2131361987;
			
			public const int relativeDate = 2131361988;
			
			public const int RelativeDoctorAtHome = 2131361989;
			
			public const int relativeFilter = 2131361990;
			
			public const int RelativeFindDoctor = 2131361991;
			
			public const int relativeLanguage = 2131361992;
			
			public const int relativeLayout = 2131361993;
			
			public const int relativeList = 2131361994;
			
			public const int relativeLocation = 2131361995;
			
			public const int relativeLsit = 2131361996;
			
			public const int relativeMap = 2131361997;
			
			public const int RelativeService = 2131361998;
			
			public const int relativeSpecialization = 2131361999;
			
			public const int RelativeWarning = 2131362000;
			
			public const int resetPasswordButton = 2131362001;
			
			public const int rltrv = 2131362002;
			
			public const int saveButton = 2131362003;
			
			public const int searchEditText = 2131362004;
			
			public const int signInButton = 2131362005;
			
			public const int takePhoto = 2131362006;
			
			public const int text_favourite_title = 2131362007;
			
			public const int text_no_results = 2131362008;
			
			public const int textComments = 2131362009;
			
			public const int textView_countryEditText = 2131362010;
			
			public const int textView_countryError = 2131362011;
			
			public const int textView_languagesEditText = 2131362012;
			
			public const int textView_languagesError = 2131362013;
			
			public const int textView_NIFError = 2131362014;
			
			public const int textView_PhoneError = 2131362015;
			
			public const int textViewTitle = 2131362016;
			
			public const int titleText = 2131362017;
			
			public const int tv_clean = 2131362018;
			
			public const int tvAbout = 2131362019;
			
			public const int tvContactUs = 2131362020;
			
			public const int tvDate = 2131362021;
			
			public const int tvDisclaimer = 2131362022;
			
			public const int tvFilter = 2131362023;
			
			public const int tvLanguage = 2131362024;
			
			public const int tvLicenses = 2131362025;
			
			public const int tvList = 2131362026;
			
			public const int tvMap = 2131362027;
			
			public const int tvNearMe = 2131362028;
			
			public const int tvOnCall = 2131362029;
			
			public const int tvProfile = 2131362030;
			
			public const int tvSettingsPrivacy = 2131362031;
			
			public const int tvSpecialization = 2131362032;
			
			public const int txt_Address = 2131362033;
			
			public const int txt_Clean = 2131362034;
			
			public const int txt_Cost = 2131362035;
			
			public const int txt_DoctorName = 2131362036;
			
			public const int txt_Expertise = 2131362037;
			
			public const int txt_LocalName = 2131362038;
			
			public const int txt_WaitTime = 2131362039;
			
			public const int txtAbout = 2131362040;
			
			public const int txtAccount = 2131362041;
			
			public const int txtAddress = 2131362042;
			
			public const int txtAdvice = 2131362043;
			
			public const int txtAlertAdvice = 2131362044;
			
			public const int txtAlertDate = 2131362045;
			
			public const int txtAlertLevel = 2131362046;
			
			public const int txtAlertTitle = 2131362047;
			
			public const int txtAlphabate = 2131362048;
			
			public const int txtBadgeCount = 2131362049;
			
			public const int txtBannerSubtitle = 2131362050;
			
			public const int txtBannerText = 2131362051;
			
			public const int txtBannerTitle = 2131362052;
			
			public const int txtClinic = 2131362053;
			
			public const int txtComment = 2131362054;
			
			public const int txtCommentCount = 2131362055;
			
			public const int txtCommentsCount = 2131362056;
			
			public const int txtContact = 2131362057;
			
			public const int txtDate = 2131362058;
			
			public const int txtDay = 2131362059;
			
			public const int txtDescription = 2131362060;
			
			public const int txtDetailPrice = 2131362061;
			
			public const int txtDetails = 2131362062;
			
			public const int txtDisclaimer = 2131362063;
			
			public const int txtDistance = 2131362064;
			
			public const int txtDistanceSlot = 2131362065;
			
			public const int txtDocIdioms = 2131362066;
			
			public const int txtDocName = 2131362067;
			
			public const int txtDocSpeciality = 2131362068;
			
			public const int txtDoctorName = 2131362069;
			
			public const int txtDoctorPriceSymbolSlot = 2131362070;
			
			public const int txtExpertise = 2131362071;
			
			public const int txtFees = 2131362072;
			
			public const int txtFunction = 2131362073;
			
			public const int txtHospitalName = 2131362074;
			
			public const int txtHour = 2131362075;
			
			public const int txtHourSlot = 2131362076;
			
			public const int txtImediateServiceTitle = 2131362077;
			
			public const int txtItem = 2131362078;
			
			public const int txtItemName = 2131362079;
			
			public const int txtLanguage = 2131362080;
			
			public const int txtLanguageAvailability = 2131362081;
			
			public const int txtLanguages = 2131362082;
			
			public const int txtLevel = 2131362083;
			
			public const int txtLocation = 2131362084;
			
			public const int txtLocationAddress = 2131362085;
			
			public const int txtLocationName = 2131362086;
			
			public const int txtName = 2131362087;
			
			public const int txtname = 2131362088;
			
			public const int txtOtherInfo = 2131362089;
			
			public const int txtPayment = 2131362090;
			
			public const int txtPolicy = 2131362091;
			
			public const int txtPrice = 2131362092;
			
			public const int txtShowContent = 2131362093;
			
			public const int txtSOS = 2131362094;
			
			public const int txtSpeciality = 2131362095;
			
			public const int txtSpecialty = 2131362096;
			
			public const int txtTime = 2131362097;
			
			public const int txtTitle = 2131362098;
			
			public const int txtWarningGroup = 2131362099;
			
			public const int txtWhen = 2131362100;
			
			public const int urgentSwitch = 2131362101;
			
			public const int view_Color = 2131362102;
			
			public const int viewLineSeparator = 2131362103;
			
			public const int warningTxt = 2131362104;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Styleable {
			
			public static int[] CircularImageView = new int[] {
					2130968576,
					2130968577,
					2130968578,
					2130968579};
			
			public const int CircularImageView_civ_border = 0;
			
			public const int CircularImageView_civ_border_width = 1;
			
			public const int CircularImageView_civ_gradient1 = 2;
			
			public const int CircularImageView_civ_gradient2 = 3;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
