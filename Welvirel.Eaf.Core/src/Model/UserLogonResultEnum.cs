/*
 * Logon outcomes, stored as short: DataAccessError (-2) and Unspecified (-1) are general failures,
 * Success is 0, and positive values give a specific reason for refusal.
 */
namespace Welvirel.Eaf.Core.Model
{
    using System.ComponentModel;

    public enum UserLogonResultEnum : short
    {
        [Description("Database Error")]
        DataAccessError = -2,

        [Description("Unspecified Error")]
        Unspecified = -1,

        [Description("Success")]
        Success = 0,

        /// <summary>
        /// Values count up from Success, so UserDoesNotExist is 1 and UserRightIsMissing is 6.
        /// </summary>
        [Description("User Does Not Exist")]
        UserDoesNotExist,

        [Description("Password Does Not Match")]
        PasswordDoesNotMatch,

        [Description("Password Is Expired")]
        PasswordIsExpired,

        [Description("User Is Locked Out")]
        UserIsLockedOut,

        [Description("Equipment Does Not Exist")]
        EquipmentDoesNotExist,

        [Description("User Right Is Missing")]
        UserRightIsMissing
    }
}
