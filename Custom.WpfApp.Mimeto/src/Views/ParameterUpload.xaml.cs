/*
 * Code-behind for the parameter upload view. It builds the markup and makes the background
 * transparent, except in the designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Custom.WpfApp.Mimeto.Views
{
    /// <summary>
    /// Interaction logic for ParameterUpload.xaml
    /// </summary>
    public partial class ParameterUpload : UserControl
    {
        public ParameterUpload()
        {
            InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Background = Brushes.Transparent;
            }
        }
    }
}
