/*
 * Configures the Prism/Unity start-up of the WPF application. ConfigureContainer registers the
 * command proxy, the flyout service and a localizer whose culture comes from the configured
 * language. CreateShell builds the main window as a named singleton, and InitializeShell adds two
 * flyout views to the flyout region and shows the window. Prism's bootstrapper runs
 * ConfigureContainer before CreateShell and InitializeShell, so these services are registered
 * before the window is resolved.
 */
using Welvirel.Eaf.WpfLib.Core;
using Welvirel.Eaf.WpfLib.Core.Infrastructure;
using Welvirel.Eaf.WpfLib.Core.ShellService;
using Welvirel.Eaf.WpfLib.Core.Themes;
using Welvirel.Eaf.Core.Infrastructure;
using Welvirel.Eaf.Core.Infrastructure.Constants;
using Welvirel.Eaf.Core.Infrastructure.Interfaces;
using Welvirel.Eaf.Core.Infrastructure.Services;
using Microsoft.Practices.Unity;
using Prism.Logging;
using Prism.Regions;
using Custom.Model.Mimeto;
using Custom.WpfApp.Mimeto.Views;
using System.Globalization;
using System.Windows;

namespace Custom.WpfApp.Mimeto
{
    public class Bootstrapper : Prism.Unity.UnityBootstrapper
    {
        protected override DependencyObject CreateShell()
        {
            // The window is registered with ContainerControlledLifetimeManager under
            // MainWindowName, so the resolve below and any later resolve of that name return the
            // same MainWindow instance.
            Container.RegisterInstance(typeof(Window), WindowNames.MainWindowName, Container.Resolve<MainWindow>(), new ContainerControlledLifetimeManager());
            return Container.Resolve<Window>(WindowNames.MainWindowName);
        }

        protected override void InitializeShell()
        {
            base.InitializeShell();

            IRegionManager regionManager = Container.Resolve<IRegionManager>();
            if (regionManager != null)
            {
                regionManager.RegisterViewWithRegion(RegionNames.FlyoutRegion, typeof(ShellSettingsFlyout));
                regionManager.RegisterViewWithRegion(RegionNames.FlyoutRegion, typeof(ShellInfosFlyout));
            }

            // ShowShell
            Application.Current.MainWindow.Show();
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            // register type with container
            Container.RegisterType<IApplicationCommands, ApplicationCommandsProxy>();

            // register service to container
            Container.RegisterInstance(typeof(IFlyoutService), Container.Resolve<FlyoutService>());
            
            // init services in unity container
            var language = MainModel.Instance.MainConfig.GeneralConfig.Language;
            string culture = null;
            try
            {
                // CultureInfo normalises the name, for example "en-us" gives "en-US"; an unknown
                // name throws CultureNotFoundException and leaves culture null.
                culture = new CultureInfo(language).Name;
            }
            catch (CultureNotFoundException)
            {
            }
            // Null or empty falls back to "de-DE"; an empty language gives the invariant culture,
            // whose Name is empty, so it falls back too.
            culture = string.IsNullOrEmpty(culture) ? "de-DE" : culture;
            Container.RegisterInstance(typeof(ILocalizerService), ServiceNames.LocalizerService, new LocalizerService(culture), new ContainerControlledLifetimeManager());
        }

        protected override ILoggerFacade CreateLogger()
        {
            return base.CreateLogger();
        }
    }
}
