/*
 * Outcomes of a password change, stored as short: negative values are database or unspecified
 * errors, zero is success, and positive values name a specific reason for refusal.
 */
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model
{
    public enum ChangePasswordResultEnum : short
    {
        [Description("Database Error")]
        DataAccessError = -2,

        [Description("Unspecified Error")]
        Unspecified = -1,

        [Description("Success")]
        Success = 0,

        /// <summary>
        /// Values count up from Success, so UserDoesNotExist is 1 and NewPasswordIsNotValid is 6.
        /// </summary>
        [Description("User Does Not Exist")]
        UserDoesNotExist,

        [Description("Old Password Does Not Match")]
        OldPasswordDoesNotMatch,

        [Description("Old Password Is Expired")]
        OldPasswordIsExpired,

        [Description("User Is Locked Out")]
        UserIsLockedOut,

        [Description("New Password Differs")]
        NewPasswordDiffers,

        [Description("New Password Is Not Valid")]
        NewPasswordIsNotValid
    }

}
