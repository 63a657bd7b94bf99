/*
 * Stand-in for MahApps.Metro's dialog types (MahApps.Metro is not served): the result, style and
 * settings that the message display service names.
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
