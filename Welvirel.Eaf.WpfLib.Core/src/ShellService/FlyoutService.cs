/*
 * Opens a flyout of the shell's flyout region, found by its Name, for callers such as
 * ApplicationCommandsProxy.
 */
using System.Linq;
using MahApps.Metro.Controls;
using Prism.Regions;
using Welvirel.Eaf.Core.Infrastructure.Constants;
using Welvirel.Eaf.Core.Infrastructure.Interfaces;

namespace Welvirel.Eaf.WpfLib.Core.ShellService
{
    /// <summary>
    /// Opens the flyouts of the flyout region by their names.
    /// </summary>
    public class FlyoutService : IFlyoutService
    {
        private readonly IRegionManager m_regionManager;

        public FlyoutService(IRegionManager regionManager)
        {
            m_regionManager = regionManager;
        }

        public void ShowFlyout(string flyoutName)
        {
            // Only views of type Flyout count, and the first with a matching Name wins. No match
            // does nothing, and other open flyouts stay open.
            Flyout flyout = m_regionManager[RegionNames.FlyoutRegion].Views.OfType<Flyout>().FirstOrDefault(view => view.Name == flyoutName);
            if (flyout != null)
            {
                flyout.IsOpen = true;
            }
        }
    }
}
