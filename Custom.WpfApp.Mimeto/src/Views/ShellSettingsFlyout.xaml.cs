/*
 * Code-behind of the settings flyout: it names itself so the flyout service can find it, and its
 * close button hides it.
 */
using System.Windows;
using Custom.WpfApp.Mimeto.ViewModels;

namespace Custom.WpfApp.Mimeto.Views
{
    /// <summary>
    /// Flyout with the language setting.
    /// </summary>
    public partial class ShellSettingsFlyout
    {
        public ShellSettingsFlyout()
        {
            InitializeComponent();
            // ShowFlyout looks up flyouts by name, so a ShowFlyoutCommand must pass this name as
            // its parameter.
            Name = nameof(ShellSettingsFlyout);
            DataContext = new ShellSettingsFlyoutViewModel();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }
    }
}
