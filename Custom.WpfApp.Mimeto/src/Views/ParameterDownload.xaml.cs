/*
 * Code-behind for the parameter download view. It loads the markup and makes the background
 * transparent at runtime, so the hosting window shows through.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Custom.WpfApp.Mimeto.Views
{
    /// <summary>
    /// Interaction logic for ParameterDownload.xaml
    /// </summary>
    public partial class ParameterDownload : UserControl
    {
        public ParameterDownload()
        {
            InitializeComponent();

            // In the designer the markup's own background is kept.
            if (!DesignerProperties.GetIsInDesignMode(this)) 
            {
                Background = Brushes.Transparent;
            }
        }
    }
}
