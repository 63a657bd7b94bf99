/*
 * The start: the main model first, since the application start and the bootstrapper read its
 * config; then the application start (splash, arguments, model init) and, unless the arguments
 * stopped the start, the bootstrapper with the main window.
 */
using System.Windows;
using Custom.Model.Mimeto;
using Welvirel.Eaf.Model;

namespace Custom.WpfApp.Mimeto
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            MainModelBase.SetInstance(new MainModel());
            MainApplication.Instance.Startup();
            if (!MainModel.Instance.EnvironmentModel.PreventAppStart)
            {
                new Bootstrapper().Run();
            }
        }
    }
}
