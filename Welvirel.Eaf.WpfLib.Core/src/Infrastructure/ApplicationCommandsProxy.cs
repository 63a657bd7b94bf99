/*
 * Exposes one command that opens a flyout, by the name given as the command parameter, through the
 * flyout service passed in.
 */
using System.Windows.Input;
using Welvirel.Eaf.Core.Infrastructure.Interfaces;
using Welvirel.Eaf.WpfLib.Core.ViewModel;

namespace Welvirel.Eaf.WpfLib.Core.Infrastructure
{
    /// <summary>
    /// The application's commands, handed on to the shell's services.
    /// </summary>
    public class ApplicationCommandsProxy : IApplicationCommands
    {
        private readonly ICommand m_showFlyoutCommand;

        public ApplicationCommandsProxy(IFlyoutService flyoutService)
        {
            // The parameter is cast to string: null passes through, and any other type throws
            // InvalidCastException.
            m_showFlyoutCommand = new RelayCommand(flyoutName => flyoutService.ShowFlyout((string)flyoutName));
        }

        public ICommand ShowFlyoutCommand
        {
            get { return m_showFlyoutCommand; }
        }
    }
}
