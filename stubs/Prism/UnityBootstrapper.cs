/*
 * Stand-in for Prism's Unity bootstrapper (Prism is not served here): Run creates the logger and
 * a Unity container, registers the container, the region manager and the service locator, then
 * creates the shell and makes it the application's main window.
 */
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Prism.Logging;
using Prism.Regions;

namespace Prism.Unity
{
    public abstract class UnityBootstrapper
    {
        protected ILoggerFacade Logger { get; set; }

        public IUnityContainer Container { get; protected set; }

        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            Logger = CreateLogger();
            Container = new UnityContainer();
            ConfigureContainer();
            Shell = CreateShell();
            if (Shell != null)
            {
                InitializeShell();
            }
        }

        protected virtual ILoggerFacade CreateLogger()
        {
            return new TextLogger();
        }

        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance<ILoggerFacade>(Logger);
            Container.RegisterInstance<IUnityContainer>(Container);
            Container.RegisterType<IRegionManager, RegionManager>(new ContainerControlledLifetimeManager());

            IUnityContainer container = Container;
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container));
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
            Application.Current.MainWindow = Shell as Window;
        }
    }
}
