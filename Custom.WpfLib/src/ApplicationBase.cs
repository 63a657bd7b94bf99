/*
 * Start of the WPF applications: routes unhandled exceptions to the exception handler, shows the
 * splash screen, stops the start with the help text or the argument messages when the command line
 * asks for it, and otherwise initializes the main model on the UI thread's synchronization context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Custom.Model;
using SplashScreen = Custom.WpfLib.Core.View.SplashScreen;
using Welvirel.Eaf.Core.Diagnostics;
using Welvirel.Eaf.Model;

namespace Custom.WpfLib
{
    public abstract class ApplicationBase : Welvirel.Eaf.WpfLib.Core.ApplicationBase
    {
        protected static ApplicationBase s_instance;

        public static ApplicationBase GetInstance()
        {
            return s_instance;
        }

        public static ApplicationBase Instance
        {
            get { return GetInstance(); }
        }

        protected override void OnRegisterExceptionHandlers()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => ExceptionHandler.HandleException(e.ExceptionObject as Exception);
            Application.Current.DispatcherUnhandledException += (sender, e) => e.Handled = ExceptionHandler.HandleException(e.Exception);
            TaskScheduler.UnobservedTaskException += (sender, e) =>
            {
                if (ExceptionHandler.HandleException(e.Exception))
                {
                    e.SetObserved();
                }
            };
        }

        protected override void OnApplicationStartup()
        {
            CustomMainModelBase mainModel = CustomMainModelBase.Instance;
            SplashScreen.Show(mainModel.ApplicationName, mainModel.ApplicationDescription);

            EnvironmentModelBase environmentModel = mainModel.EnvironmentModel;
            if (environmentModel.PreventAppStart)
            {
                ArgumentsBase arguments = environmentModel.Arguments;
                string message = arguments.ShowHelp ? arguments.GetHelpMessage() : string.Join(Environment.NewLine, arguments.ParseMessageList);
                SplashScreen.CloseSplash();
                MessageBox.Show(message, mainModel.ApplicationName);
                Application.Current.Shutdown();
                return;
            }

            mainModel.Init();
            MainModelBase.SetSynchronizationContext(SynchronizationContext.Current);
            SplashScreen.CloseSplash();

            Application.Current.Exit += (sender, e) => Teardown(e);
        }
    }
}
