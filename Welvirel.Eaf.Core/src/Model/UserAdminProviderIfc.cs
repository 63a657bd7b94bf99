/*
 * User administration: the current username and logon flag with change notification, asynchronous
 * logon, logoff and password change that return result enums, checks of group authorization, and
 * information on password expiry.
 */
using System.Threading;
using System.Threading.Tasks;
using Welvirel.Eaf.Core.Model.MasterData;
using Welvirel.Eaf.Core.Model.Notify;

namespace Welvirel.Eaf.Core.Model
{
    public interface UserAdminProviderIfc
    {
        NotifyIfc<string> Username { get; }
        NotifyIfc<bool> LoggedOn { get; }

        /// <summary>
        /// The password comes from a PasswordProviderIfc rather than a string; logon and password
        /// change require a cancellation token, while logoff defaults it.
        /// </summary>
        Task<UserLogonResultEnum> LogonAsync(string username, PasswordProviderIfc passwordProvider, CancellationToken token);
        Task<UserLogoffResultEnum> LogoffAsync(CancellationToken token = default(CancellationToken));
        Task<ChangePasswordResultEnum> ChangePasswordAsync(string username, PasswordProviderIfc passwordProvider, CancellationToken token);

        bool IsAuthorized(UserGroup userGroup);
        int? PasswordRemainingDays { get; }
        bool PasswordChangeRequest { get; }
    }
}
