/*
 * Describes a menu item view model in a tree of items: ChildMenuItems nests items and Parent
 * points back up. Header and IsEnabled are notifying values, and the rest are plain properties.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Welvirel.Eaf.Core.Model.Notify;

namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    public interface MenuItemVmIfc
    {
        NotifyIfc<string> Header { get; }
        ObservableCollection<MenuItemVmIfc> ChildMenuItems { get; set; }
        MenuItemVmIfc Parent { get; }
        CommandViewModelIfc Command { get; set; }
        BitmapImage Icon { get; set; }
        bool IsCheckable { get; set; }
        string ToolTip { get; }
        NotifyIfc<bool> IsEnabled { get; }
        bool IsChecked { get; set; }
        Visibility Visibility { get; set; }
    }
}
