/*
 * Creates impersonating, privilege-enabled management connection options and opens a connected
 * management scope on a named machine with them; ConnectionScope accepts the options that
 * ProcessConnectionOptions builds.
 */
using System.Management;

namespace Welvirel.Eaf.Core.Communications
{
    internal class ProcessConnection
    {
        public static ConnectionOptions ProcessConnectionOptions()
        {
            ConnectionOptions options = new ConnectionOptions();
            options.Impersonation = ImpersonationLevel.Impersonate;
            options.Authentication = AuthenticationLevel.Default;
            options.EnablePrivileges = true;
            return options;
        }

        public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
        {
            ManagementScope connectScope = new ManagementScope();
            // The path is appended directly after the machine name, so it must begin with its own
            // backslash.
            connectScope.Path = new ManagementPath(@"\\" + machineName + path);
            connectScope.Options = options;
            connectScope.Connect();
            return connectScope;
        }
    }
}
