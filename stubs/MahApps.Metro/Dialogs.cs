/*
 * Stand-in for MahApps.Metro's dialog types (MahApps.Metro is not served): the result, style and
 * settings that the message display service names, and a message dialog that does not block its caller.
 */
namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogResult
    {
        Negative = 0,
        Affirmative = 1
    }

    public enum MessageDialogStyle
    {
        Affirmative = 0,
        AffirmativeAndNegative = 1
    }

    public class MetroDialogSettings
    {
        public string AffirmativeButtonText { get; set; }

        public string NegativeButtonText { get; set; }

        public bool AnimateShow { get; set; }

        public bool AnimateHide { get; set; }
    }
}

namespace MahApps.Metro.Controls.Dialogs
{
    using System.Threading.Tasks;
    using System.Windows;
    using MahApps.Metro.Controls;

    /// <summary>
    /// Shows a message as a message box posted to the window's dispatcher, so the caller is not blocked:
    /// the task gives Affirmative for OK or Yes, Negative otherwise. A shutdown under way ends the dispatcher
    /// before a posted box is shown.
    /// </summary>
    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            MessageBoxButton buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.YesNo;
            return window.Dispatcher.InvokeAsync(() =>
            {
                MessageBoxResult result = MessageBox.Show(window, message, title, buttons);
                bool affirmative = result == MessageBoxResult.OK || result == MessageBoxResult.Yes;
                return affirmative ? MessageDialogResult.Affirmative : MessageDialogResult.Negative;
            }).Task;
        }
    }
}
