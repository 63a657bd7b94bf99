/*
 * Fixes the start-up order for a WPF application: Startup names the calling thread if it has no
 * name, then runs the derived class's exception-handler registration before its startup hook.
 * Teardown stops the logger and always reports exit code 0.
 */
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using Welvirel.Eaf.Core.Diagnostics;

// ******************************************************************************

namespace Welvirel.Eaf.WpfLib.Core
{
    public abstract class ApplicationBase
    {
        public ApplicationBase()
        {
        }

        protected abstract void OnRegisterExceptionHandlers();

        protected abstract void OnApplicationStartup();

        public void Startup()
        {
            // The null check matters because on .NET Framework a thread's name can be set only
            // once, and a second set throws InvalidOperationException.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = "MainApplicationThread";

            OnRegisterExceptionHandlers();

            OnApplicationStartup();
        }

        protected void Teardown(ExitEventArgs e)
        {
            Logger.StopLogger();

            e.ApplicationExitCode = 0;
        }
    }
}
