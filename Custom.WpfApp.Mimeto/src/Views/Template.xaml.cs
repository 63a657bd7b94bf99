/*
 * Code-behind for the template view; it only builds the markup.
 */
using Custom.WpfApp.Mimeto.ViewModels;

namespace Custom.WpfApp.Mimeto.Views
{

    /// <summary>
    /// Interaction logic for Template.xaml
    /// </summary>
    public partial class Template
    {
        public Template()
        {
            InitializeComponent();
        }
    }
}
