using System.Windows.Input;

namespace Welvirel.Eaf.Core.Infrastructure.Interfaces
{
    public interface IApplicationCommands
    {
        /// <summary>
        /// Opens a flyout; the command parameter is the flyout's name.
        /// </summary>
        ICommand ShowFlyoutCommand { get; }
    }
}
