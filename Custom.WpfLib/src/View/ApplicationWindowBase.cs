using Custom.Model;
using MahApps.Metro.Controls;

namespace Custom.WpfLib.View
{
    /// <summary>
    /// Base of the main window: its title is the main model's title.
    /// </summary>
    public class ApplicationWindowBase : MetroWindow
    {
        public ApplicationWindowBase()
        {
            Title = CustomMainModelBase.Instance.Title;
        }
    }
}
