namespace HealthBooking.Utilities
{
    public static class ErrorCodes
    {
        /// <summary>
        /// Registration answered that the e-mail is in use: the sign-in screens retry as a login.
        /// </summary>
        public const int AlreadyRegistered = (int)DAL.Enum.ResponseCodes.HBOperationCodes.REGISTER_ERROR_EMAIL_IN_USE;
    }
}
