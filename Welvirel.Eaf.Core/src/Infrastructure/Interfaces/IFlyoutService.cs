namespace Welvirel.Eaf.Core.Infrastructure.Interfaces
{
    public interface IFlyoutService
    {
        /// <summary>
        /// Opens the flyout of the flyout region that has the given name.
        /// </summary>
        void ShowFlyout(string flyoutName);
    }
}
