/*
 * Stand-in for MahApps.Metro's window and controls (MahApps.Metro is not served here): a window
 * with command bars left and right above its content and flyouts shown over the content, the
 * flyout itself, and the tab control. Plain WPF, no Metro styling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls.Dialogs")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        /// <summary>
        /// These are plain properties here. In MahApps.Metro, LeftWindowCommands,
        /// RightWindowCommands and Flyouts are dependency properties, so this stub cannot take
        /// bindings on them.
        /// </summary>
        public WindowCommands LeftWindowCommands { get; set; }

        public WindowCommands RightWindowCommands { get; set; }

        public FlyoutsControl Flyouts { get; set; }

        /// <summary>
        /// Once the markup is read, the content moves into a grid below the command bars, with the
        /// flyouts over it.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            UIElement content = Content as UIElement;
            Content = null;

            DockPanel commandBar = new DockPanel { LastChildFill = false };
            AddDocked(commandBar, LeftWindowCommands, Dock.Left);
            AddDocked(commandBar, RightWindowCommands, Dock.Right);

            Grid host = new Grid();
            host.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            host.RowDefinitions.Add(new RowDefinition());
            host.Children.Add(commandBar);
            AddToRow(host, content);
            AddToRow(host, Flyouts);
            Content = host;
        }

        private static void AddDocked(DockPanel panel, UIElement element, Dock dock)
        {
            if (element != null)
            {
                DockPanel.SetDock(element, dock);
                panel.Children.Add(element);
            }
        }

        private static void AddToRow(Grid host, UIElement element)
        {
            if (element != null)
            {
                Grid.SetRow(element, 1);
                host.Children.Add(element);
            }
        }
    }

    public class WindowCommands : ItemsControl
    {
        public WindowCommands()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }

    public class FlyoutsControl : ItemsControl
    {
        public FlyoutsControl()
        {
            HorizontalAlignment = HorizontalAlignment.Right;
        }
    }

    public class Flyout : HeaderedContentControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen", typeof(bool), typeof(Flyout), new PropertyMetadata(false, OnIsOpenChanged));

        public Flyout()
        {
            Visibility = Visibility.Collapsed;
            Background = Brushes.White;
            MinWidth = 250;
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Opening only switches Visibility, without the slide animation of MahApps.Metro's flyout.
        /// </summary>
        private static void OnIsOpenChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            ((Flyout)target).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// An ordinary TabControl: MahApps.Metro's version animates switching tab content, and this one
    /// does not.
    /// </summary>
    public class MetroAnimatedSingleRowTabControl : TabControl
    {
    }
}
