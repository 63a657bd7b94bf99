/*
 * The name given to the application's main window.
 */
namespace Welvirel.Eaf.Core.Infrastructure.Constants
{
    public static class WindowNames
    {
        public const string MainWindowName = "MainWindow";
    }
}
