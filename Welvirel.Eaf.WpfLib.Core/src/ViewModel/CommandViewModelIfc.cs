/*
 * Pairs a RoutedCommand with the handlers for its CanExecute and Executed routed events and a
 * notifying enabled flag.
 */
using System.Windows.Input;
using Welvirel.Eaf.Core.Model.Notify;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    public interface CommandViewModelIfc
    {
        RoutedCommand Command { get; }

        NotifyIfc<bool> IsEnabled { get; }

        void OnQueryEnabled(object sender, CanExecuteRoutedEventArgs e);

        void OnExecute(object sender, ExecutedRoutedEventArgs e);
    }
}
