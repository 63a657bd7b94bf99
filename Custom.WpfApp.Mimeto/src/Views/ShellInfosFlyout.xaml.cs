/*
 * Code-behind of the info flyout: it names itself so the flyout service can find it, and its close
 * button hides it.
 */
using System.Windows;
using Custom.WpfApp.Mimeto.ViewModels;

namespace Custom.WpfApp.Mimeto.Views
{
    /// <summary>
    /// Flyout with the version and build date.
    /// </summary>
    public partial class ShellInfosFlyout
    {
        public ShellInfosFlyout()
        {
            InitializeComponent();
            // ShowFlyout looks up flyouts by name, so a ShowFlyoutCommand must pass this name as
            // its parameter.
            Name = nameof(ShellInfosFlyout);
            DataContext = new ShellInfosFlyoutViewModel();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }
    }
}
