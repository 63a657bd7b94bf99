/*
 * Logoff outcomes, stored as short: negative values are database or unspecified errors, 0 is
 * success, and UserDoesNotExist (1) and EquipmentDoesNotExist (2) name the reason for refusal.
 */
using System.ComponentModel;

namespace Welvirel.Eaf.Core.Model
{
    public enum UserLogoffResultEnum : short
    {
        [Description("Database Error")]
        DataAccessError = -2,

        [Description("Unspecified Error")]
        Unspecified = -1,

        [Description("Success")]
        Success = 0,

        [Description("User Does Not Exist")]
        UserDoesNotExist,

        [Description("Equipment Does Not Exist")]
        EquipmentDoesNotExist
    }

}
