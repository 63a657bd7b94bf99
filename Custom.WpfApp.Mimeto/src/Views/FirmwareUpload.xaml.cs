/*
 * Code-behind for the firmware upload view. It builds the markup and clears the background at
 * runtime, while the designer keeps the background from the markup.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Custom.WpfApp.Mimeto.Views
{
    /// <summary>
    /// Interaction logic for FirmwareUpload.xaml
    /// </summary>
    public partial class FirmwareUpload : UserControl
    {
        public FirmwareUpload()
        {
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Background = Brushes.Transparent;
            }
        }
    }
}
