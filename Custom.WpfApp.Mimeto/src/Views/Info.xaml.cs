/*
 * Code-behind for the info view. It builds the markup and makes the background transparent at
 * runtime, while the designer preview keeps the markup background.
 */
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Ink;

namespace Custom.WpfApp.Mimeto.Views
{
    /// <summary>
    /// Interaction logic for Info.xaml
    /// </summary>
    public partial class Info : UserControl
    {
        public Info()
        {
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Background = Brushes.Transparent;
            }
        }
    }
}
