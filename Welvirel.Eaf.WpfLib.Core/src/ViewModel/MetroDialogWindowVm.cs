using System.Windows;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    /// <summary>
    /// View model of a dialog window: its title and the element it shows.
    /// </summary>
    public class MetroDialogWindowVm : ViewModelBase
    {
        public MetroDialogWindowVm(string title, FrameworkElement content)
        {
            Title = title;
            Content = content;
        }

        public string Title { get; private set; }

        public FrameworkElement Content { get; private set; }
    }
}
