/*
 * Defines two sets of integer result codes, both nested inside one static holder class, so callers
 * refer to them as ResponseCodes.HBOperationCodes and ResponseCodes.ServicesResponseCodes. The
 * first set has one member per outcome of an operation on appointments, users, doctors, slots,
 * payments, invoices, services, banners and administrators, plus a single negative member for an
 * exception. The second set starts at zero with one general success member, followed by one
 * request-rejection member per endpoint action. Apart from the two explicit values, every member
 * takes the previous member's value plus one, so the numbering depends only on declaration order.
 */
namespace HealthBooking.DAL.Enum
{
    /// <summary>
    /// Declared static so it can't be instantiated; it holds no methods or state and only groups
    /// the two enums under one name.
    /// </summary>
    public static class ResponseCodes
    {
        #region HealthBooking Operations
        /// <summary>
        /// Members keep the default int underlying type. Success and error outcomes for the same
        /// action are separate members, mostly adjacent but not always in the same order. Code must
        /// therefore compare against the exact member and not assume that success is the lower
        /// value of a pair.
        /// </summary>
        public enum HBOperationCodes
        {
            /// <summary>
            /// The only negative value, -1, stands apart from every other member, since all the
            /// rest are zero or above, so a sign check alone separates it from every outcome code.
            /// </summary>
            ERROR_EXCEPTION = -1,
            /// <summary>
            /// Pinned to 0, and each following member counts up by one from here, so a member's
            /// value equals its position after this one: REGISTER_ERROR_EMAIL_IN_USE is 1 and
            /// LOGIN_ERROR_WRONG_CREDENTIALS is 3.
            /// </summary>
            REGISTER_LOGIN_SUCCESS = 0,
            REGISTER_ERROR_EMAIL_IN_USE,
            LOGIN_ERROR_USER_NOT_FOUND,
            LOGIN_ERROR_WRONG_CREDENTIALS,
            /// <summary>
            /// Worked value: this member sits four places after the zero member, so
            /// APPOINTMENT_GET_ALL_SUCCESS is 4, APPOINTMENT_NOT_FOUND lands on 11 and
            /// USER_GET_ALL_SUCCESS on 12.
            /// </summary>
            APPOINTMENT_GET_ALL_SUCCESS,
            APPOINTMENT_GET_ONE_SUCCESS,
            APPOINTMENT_CREATE_SUCCESS,
            APPOINTMENT_CREATE_ERROR,
            APPOINTMENT_UPDATE_SUCESS,
            APPOINTMENT_UPDATE_ERROR,
            APPOINTMENT_DELETE_SUCCESS,
            APPOINTMENT_NOT_FOUND,
            USER_GET_ALL_SUCCESS,
            USER_GET_ONE_SUCCESS,
            USER_CREATION_SUCCESS,
            USER_CREATION_ERROR,
            USER_UPDATE_SUCCESS,
            USER_UPDATE_ERROR,
            USER_NOT_FOUND,
            USER_DELETE_SUCCESS,
            /// <summary>
            /// SECURITY_TOKEN_GENERATE_ERROR is 20. Inserting a new member above this point would
            /// shift it to 21 and move every later member up by one as well, so any stored or
            /// transmitted integer would then map to a different name; appending at the end avoids
            /// that shift.
            /// </summary>
            SECURITY_TOKEN_GENERATE_ERROR,
            SECURITY_TOKEN_UPDATE_ERROR,
            USER_UPDATE_IMAGE_ERROR,
            USER_UPDATE_PASSWORD_ERROR,
            USER_UPDATE_PASSWORD_SUCCESS,
            USER_UPDATE_FAVORITE_ERROR,
            USER_UPDATE_FAVORITE_SUCCESS,
            USER_UPDATE_NOTIFICATIONS_ERROR,
            USER_UPDATE_NOTIFICATIONS_SUCCESS,
            ALERTS_RESULTS,
            DOCTOR_GET_ALL_SUCCESS,
            DOCTOR_ADD_SUCCESS,
            DOCTOR_ADD_ERROR,
            DOCTOR_NOT_FOUND,
            DOCTOR_UPDATE_SUCCESS,
            DOCTOR_UPDATE_ERROR,
            DOCTOR_UPDATE_PASSWORD_SUCCESS,
            DOCTOR_UPDATE_PASSWORD_ERROR,
            DOCTOR_UPDATE_NOTIFICATIONS_ERROR,
            DOCTOR_UPDATE_NOTIFICATIONS_SUCCESS,
            DOCTOR_UPDATE_HISTORY_SUCCESS,
            DOCTOR_UPDATE_HISTORY_ERROR,
            DOCTOR_UPDATE_AVAILABILITY_SUCCESS,
            DOCTOR_UPDATE_AVAILABILITY_ERROR,
            /// <summary>
            /// Here the error member comes before its success member (44, then 45), the reverse of
            /// most pairs; USER_GET_INVOICE_ERROR and USER_GET_INVOICE_SUCCESS further down follow
            /// the same reversed order (127, then 128).
            /// </summary>
            DOCTOR_GET_BY_SPEC_ERROR,
            DOCTOR_GET_BY_SPEC_SUCCESS,
            DOCTOR_CREATION_ERROR,
            DOCTOR_CREATION_SUCCESS,
            DOCTOR_LOGIN_USER_NOT_FOUND,
            DOCTOR_LOGIN_WRONG_CREDENTIALS,
            USER_DOWNLOAD_IMAGE_SUCCESS,
            DOCTOR_ADD_WORKPLACE_SUCCESS,
            DOCTOR_ADD_WORKPLACE_ERROR,
            DOCTOR_EDIT_WORKPLACE_SUCCESS,
            DOCTOR_EDIT_WORKPLACE_ERROR,
            DOCTOR_DELETE_WORKPLACE_SUCCESS,
            DOCTOR_DELETE_WORKPLACE_ERROR,
            DOCTOR_ADD_EXPERIENCE_SUCCESS,
            DOCTOR_ADD_EXPERIENCE_ERROR,
            DOCTOR_EDIT_EXPERIENCE_SUCCESS,
            DOCTOR_EDIT_EXPERIENCE_ERROR,
            DOCTOR_DELETE_EXPERIENCE_SUCCESS,
            DOCTOR_DELETE_EXPERIENCE_ERROR,
            DOCTOR_ADD_EDUCATION_SUCCESS,
            DOCTOR_ADD_EDUCATION_ERROR,
            DOCTOR_EDIT_EDUCATION_SUCCESS,
            DOCTOR_EDIT_EDUCATION_ERROR,
            DOCTOR_DELETE_EDUCATION_SUCCESS,
            DOCTOR_DELETE_EDUCATION_ERROR,
            DOCTOR_RESEND_EMAIL_SUCCESS,
            DOCTOR_RESEND_EMAIL_ERROR,
            DOCTOR_UPDATE_IMAGE_SUCCESS,
            DOCTOR_UPDATE_IMAGE_ERROR,
            SLOTS_ADD_SUCCESS,
            SLOTS_ADD_ERROR,
            SLOTS_OVERLAP_ERROR,
            SLOTS_GET_SUCCESS,
            SLOTS_GET_ERROR,
            SLOTS_GET_EMPTY,
            SEARCH_SLOTS_RESULTS,
            SEARCH_SLOTS_NO_RESULTS,
            APPOINTMENTS_GET_BOOKED,
            APPOINTMENTS_GET_REQUESTED,
            APPOINTMENT_APPROVE_SUCCESS,
            APPOINTMENT_APPROVE_NOT_FOUND,
            DOCTOR_GET_EXPERIENCE_SUCCESS,
            DOCTOR_GET_EXPERIENCE_NOT_FOUND,
            DOCTOR_GET_COMMENTS_SUCCESS,
            DOCTOR_GET_COMMENTS_NOT_FOUND,
            DOCTOR_ADD_COMMENT_SUCCESS,
            DOCTOR_ADD_COMMENT_ERROR,
            USER_GET_FAVORITES_SUCCESS,
            USER_GET_FAVORITES_ERROR,
            USER_GET_FAVORITES_DETAILS_SUCCESS,
            USER_CANCEL_APPOINTMENT_SUCCESS,
            USER_CANCEL_APPOINTMENT_CANNOT_DELETE,
            USER_CANCEL_APPOINTMENT_NOT_FOUND,
            USER_GET_NOTIFICATIONS_SUCCESS,
            USER_GET_NOTIFICATIONS_NOT_FOUND,
            DOCTOR_UPLOAD_CREDENTIALS_SUCCESS,
            DOCTOR_UPLOAD_CREDENTIALS_ERROR,
            DOCTOR_UPDATE_INFO_COMPLETED_SUCCESS,
            DOCTOR_UPDATE_INFO_COMPLETED_ERROR,
            DOCTOR_SEND_FORGOT_PASSWORD_EMAIL_SUCCESS,
            DOCTOR_SEND_FORGOT_PASSWORD_EMAIL_ERROR,
            DOCTOR_MANAGE_SLOT_SUCCESS,
            DOCTOR_MANAGE_SLOT_NOT_FOUND,
            DOCTOR_MANAGE_SLOT_IN_USE,
            DOCTOR_RESET_PASSWORD_SUCCESS,
            DOCTOR_RESET_PASSWORD_ERROR,
            USER_SEND_FORGOT_PASSWORD_EMAIL_SUCCESS,
            USER_SEND_FORGOT_PASSWORD_EMAIL_ERROR,
            USER_RESET_PASSWORD_SUCCESS,
            USER_RESET_PASSWORD_ERROR,
            /// <summary>
            /// PAYMENTS_CLIENT_TOKEN_OK is 114. The payment and invoice members use an _OK suffix
            /// where most others use _SUCCESS, so a search for SUCCESS-suffixed names won't find
            /// them.
            /// </summary>
            PAYMENTS_CLIENT_TOKEN_OK,
            PAYMENTS_CLIENT_TOKEN_ERROR,
            PAYMENTS_CREATE_PURCHASE_OK,
            PAYMENTS_CREATE_PURCHASE_ERROR,
            DOCTOR_ACTIVATE_ACCOUNT_SUCCESS,
            DOCTOR_ACTIVATE_ACCOUNT_ERROR,
            DOCTOR_DELETE_ALL_SLOT_SUCCESS,
            DOCTOR_DELETE_ALL_SLOT_NOT_FOUND,
            DOCTOR_VALIDATION_SUCCESS,
            INVOICES_CREATE_OK,
            INVOICES_CREATE_ERROR,
            INVOICES_GET_OK,
            INVOICES_GET_ERROR,
            USER_GET_INVOICE_ERROR,
            USER_GET_INVOICE_SUCCESS,
            PAYMENTS_CREATE_PURCHASE_OK_FAILED_SAVE_COLLECTION,
            PAYMENTS_GET_ALL_OK,
            PAYMENTS_GET_ALL_FAILED,
            PAYMENTS_GET_USER_OK,
            PAYMENTS_GET_USER_FAILED,
            DOCTOR_GET_INTERNSHIP_SUCCESS,
            DOCTOR_GET_INTERNSHIP_NOT_FOUND,
            DOCTOR_ADD_INTERNSHIP_SUCCESS,
            DOCTOR_ADD_INTERNSHIP_ERROR,
            DOCTOR_EDIT_INTERNSHIP_SUCCESS,
            DOCTOR_EDIT_INTERNSHIP_ERROR,
            DOCTOR_DELETE_INTERNSHIP_SUCCESS,
            DOCTOR_DELETE_INTERNSHIP_ERROR,
            DOCTOR_GET_INFO_COMPLETED_SUCCESS,
            ADMINISTRATOR_GET_ALL_SUCCESS,
            ADMINISTRATOR_GET_ONE_SUCCESS,
            ADMINISTRATOR_GET_ONE_NOT_FOUND,
            ADMINISTRATOR_CREATION_EMAIL_IN_USE,
            ADMINISTRATOR_CREATION_ERROR,
            ADMINISTRATOR_CREATION_SUCCESS,
            DOCTOR_LIST_OF_SPECIALITIES,
            PAYMENTS_GET_PAYMENT_FAILED,
            PAYMENT_NOT_FOUND,
            PAYMENT_DELETE_SUCCESS,
            SERVICE_GET_ALL_SUCCESS,
            SERVICE_HOME_SLOT_CREATION_ERROR,
            SERVICE_NOT_FOUND,
            SERVICE_GET_ONE_SUCCESS,
            SERVICE_UPDATE_SUCCESS,
            SERVICE_DELETE_SUCCESS,
            SERVICE_CREATE_ERROR,
            SERVICE_CREATE_SUCCESS,
            SERVICE_UPDATE_IMAGE_ERROR,
            GET_HISTORIC_SUCCESS,
            GET_HISTORIC_ERROR,
            NIF_VALIDATION_ERROR,
            ACCOUNT_DEACTIVATED_SUCCESS,
            ACCOUNT_DEACTIVATED_ERROR,
            ACCOUNT_DEACTIVATED_LOGIN,
            DOCTOR_ACTIVITY_SUCCESS,
            DOCTOR_ACTIVITY_ERROR,
            DOCTOR_DELETE_HAS_FUTURE_APPOINTMENTS,
            APPOINTMENT_REFUSE_SUCCESS,
            BANNER_GET_ALL_SUCCESS,
            BANNER_NOT_FOUND,
            BANNER_GET_ONE_SUCCESS,
            BANNER_CREATE_SUCCESS,
            BANNER_CREATE_ERROR,
            BANNER_DELETE_SUCCESS,
            BANNER_UPDATE_SUCCESS,
            BANNER_UPDATE_ERROR,
            BANNER_UPLOAD_IMAGE_ERROR,
            BANNER_UPLOAD_IMAGE_SUCCESS,
            BANNER_GET_ACTIVE_SUCCESS,
            BANNER_ACTIVATE_ERROR,
            BANNER_ACTIVATION_SUCCESS,
            BANNER_ACTIVATION_ERROR,
            ADMINISTRATOR_NOT_FOUND,
            ADMINISTRATOR_DELETE_SUCCESS,
            ADMINISTRATOR_SEND_FORGOT_PASSWORD_EMAIL_SUCCESS,
            ADMINISTRATOR_SEND_FORGOT_PASSWORD_EMAIL_ERROR,
            ADMINISTRATOR_RESET_PASSWORD_SUCCESS,
            /// <summary>
            /// Last member, at 191 places after the zero member, so it holds 191; adding new
            /// members after it leaves every existing value unchanged.
            /// </summary>
            ADMINISTRATOR_RESET_PASSWORD_ERROR            
        }
        #endregion

        #region Endpoints
        /// <summary>
        /// A second code set, also with the default int type. Its values overlap those of
        /// HBOperationCodes, since both run upward from 0, so a raw integer can't show which set it
        /// came from; only the enum type distinguishes them.
        /// </summary>
        public enum ServicesResponseCodes
        {
            /// <summary>
            /// Zero is the single success member here, and every other member names an error or bad
            /// request, so any nonzero value means a failure case.
            /// </summary>
            OK = 0,
            ERROR_REGISTER_BAD_REQUEST,
            ERROR_LOGIN_BAD_REQUEST,

            /// <summary>
            /// The blank lines between groups don't affect numbering: this member is 3, directly
            /// after ERROR_LOGIN_BAD_REQUEST at 2.
            /// </summary>
            ERROR_APPOINTMENT_BAD_REQUEST,
            ERROR_APPOINTMENT_ID_BAD_REQUEST,

            ERROR_USER_CREATE_BAD_REQUEST,
            ERROR_USER_UPDATE_BAD_REQUEST,
            ERROR_USER_DELETE_BAD_REQUEST,
            ERROR_USER_GET_ONE_BAD_REQUEST,
            ERROR_USER_UPLOAD_IMAGE_FILE_BAD_REQUEST,
            ERROR_USER_UPLOAD_IMAGE_ID_BAD_REQUEST,
            ERROR_USER_UPDATE_PASSWORD_BAD_REQUEST,
            ERROR_USER_UPDATE_FAVORITE_BAD_REQUEST,
            ERROR_USER_UPDATE_NOTIFICATIONS_BAD_REQUEST,

            /// <summary>
            /// ERROR_ALERT_GET_BY_COUNTRY is 14 and lacks the BAD_REQUEST suffix its neighbours
            /// use; it still counts in the sequence like any other member.
            /// </summary>
            ERROR_ALERT_GET_BY_COUNTRY,

            ERROR_DOCTOR_GET_BAD_REQUEST,
            ERROR_DOCTOR_ADD_BAD_REQUEST,
            ERROR_DOCTOR_UPDATE_BAD_REQUEST,
            ERROR_DOCTOR_UPDATE_PASSWORD_BAD_REQUEST,
            ERROR_DOCTOR_UPDATE_NOTIFICATIONS_BAD_REQUEST,
            ERROR_DOCTOR_UPDATE_HISTORY_BAD_REQUEST,
            ERROR_DOCTOR_UPDATE_AVAILABILITY_BAD_REQUEST,
            ERROR_DOCTOR_GET_PASSWORD_BAD_REQUEST,

            ERROR_USER_DOWNLOAD_IMAGE_BAD_REQUEST,

            ERROR_DOCTOR_ADD_WORKPLACE_BAD_REQUEST,
            ERROR_DOCTOR_EDIT_WORKPLACE_BAD_REQUEST,
            ERROR_DOCTOR_DELETE_WORKPLACE_BAD_REQUEST,
            ERROR_DOCTOR_ADD_EXPERIENCE_BAD_REQUEST,
            ERROR_DOCTOR_EDIT_EXPERIENCE_BAD_REQUEST,
            ERROR_DOCTOR_DELETE_EXPERIENCE_BAD_REQUEST,
            ERROR_DOCTOR_ADD_EDUCATION_BAD_REQUEST,
            ERROR_DOCTOR_EDIT_EDUCATION_BAD_REQUEST,
            ERROR_DOCTOR_DELETE_EDUCATION_BAD_REQUEST,
            ERROR_DOCTOR_RESEND_CONFIRMATION_EMAIL,
            ERROR_DOCTOR_UPLOAD_PROFILE_PHOTO,

            ERROR_SLOTS_ADD_BAD_REQUEST,
            ERROR_SLOTS_GET_BAD_REQUEST,

            ERROR_APPOINTMENT_APPROVE_BAD_REQUEST,

            ERROR_DOCTOR_GET_EXPERIENCE_BAD_REQUEST,

            ERROR_DOCTOR_GET_COMMENTS_BAD_RESQUEST,
            ERROR_DOCTOR_ADD_COMMENT_BAD_REQUEST,

            /*User mobile*/
            ERROR_USER_GET_FAVORITES_BAD_REQUEST,
            /// <summary>
            /// The block comments that label groups, such as the mobile ones, are not members and
            /// take no value, so ERROR_USER_GET_FAVORITES_BAD_REQUEST is 41 and this member is 42.
            /// </summary>
            ERROR_USER_GET_FAVORITES_DETAILS_BAD_REQUEST,
            ERROR_USER_CANCEL_APPOINTMENT_BAD_REQUEST,
            ERROR_USER_GET_NOTIFICATIONS_BAD_REQUEST,

            /*Doctor mobile*/
            ERROR_DOCTOR_UPLOAD_CREDENTIALS_BAD_REQUEST,
            ERROR_DOCTOR_INFO_COMPLETED_BAD_REQUEST,

            ERROR_DOCTOR_SEND_FORGOT_PASSWORD_EMAIL_BAD_REQUEST,
            ERROR_DOCTOR_RESET_PASSWORD_BAD_REQUEST,

            /*User mobile*/
            ERROR_USER_SEND_FORGOT_PASSWORD_EMAIL_BAD_REQUEST,
            ERROR_USER_RESET_PASSWORD_BAD_REQUEST,

            /*Doctor account actiavtion*/
            ERROR_ACTIVATE_ACCOUNT_BAD_REQUEST,

            ERROR_SLOTS_DELETE_ALL_BAD_REQUEST,
            /*Doctor*/
            ERROR_DOCTOR_VALIDATION_BAD_REQUEST,

            ERROR_USER_GET_INVOICE_BAD_REQUEST,

            /*Internship*/
            ERROR_DOCTOR_GET_INTERNSHIP_BAD_REQUEST,
            ERROR_DOCTOR_EDIT_INTERNSHIP_BAD_REQUEST,
            ERROR_DOCTOR_DELETE_INTERNSHIP_BAD_REQUEST,

            ERROR_DOCTOR_GET_INFO_COMPLETED_BAD_REQUEST,

            /*Admin*/
            ERROR_ADMINISTRATOR_GET_ONE_BAD_REQUEST,
            ERROR_ADMINISTRATOR_CREATE_BAD_REQUEST,

            ERROR_PAYMENT_DELETE_BAD_REQUEST,

            /// <summary>
            /// Unlike its neighbours, this member has no ERROR_ prefix, yet it lies in the same
            /// failure range and holds 62.
            /// </summary>
            CREATE_PURCHASE_BAD_REQUEST,

            ERROR_SERVICE_GET_BAD_REQUEST,
            ERROR_SERVICE_GET_ONE_BAD_REQUEST,
            ERROR_SERVICE_ADD_BAD_REQUEST,
            ERROR_SERVICE_DELETE_BAD_REQUEST,
            ERROR_SERVICE_UPDATE_BAD_REQUEST,
            ERROR_SERVICE_UPLOAD_IMAGE_FILE_BAD_REQUEST,
            ERROR_SERVICE_UPLOAD_IMAGE_ID_BAD_REQUEST,
            ERROR_MANAGE_DAILY_SLOT_BAD_REQUEST,
            ERROR_MANAGE_SLOTS_BAD_REQUEST,

            ERROR_STATISTIC_REQUEST,
            ERROR_APPOINTMENT_MISSING_FIELDS,

            ERROR_GET_BANNER_BAD_REQUEST,
            ERROR_CREATE_BANNER_BAD_REQUEST,
            ERROR_UPDATE_BANNER_BAD_REQUEST,
            ERROR_DELETE_BANNER_BAD_REQUEST,
            ERROR_UPLOAD_BANNER_IMAGE_BAD_REQUEST,
            ERROR_ACTIVATE_BANNER_BAD_REQUEST,

            ERROR_ADMIN_DELETE_BAD_REQUEST,
            ERROR_ADMIN_SEND_FORGOT_PASSWORD_EMAIL_BAD_REQUEST,

            ERROR_USER_REMOVE_FAVORITE_BAD_REQUEST,
            ERROR_USER_TOGGLE_FAVORITE_BAD_REQUEST,

            /// <summary>
            /// Last member, value 84; as with the other enum, adding new members after it keeps all
            /// earlier values intact.
            /// </summary>
            ERROR_ADMIN_RESET_PASSWORD_BAD_REQUEST
        }
        #endregion
    }
}
