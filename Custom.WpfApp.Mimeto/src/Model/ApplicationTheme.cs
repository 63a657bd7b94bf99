using Prism.Mvvm;
using System.Windows.Media;

namespace Custom.WpfApp.Mimeto.Model
{
    /// <summary>
    /// Model class to define a application theme with name, ColorBrush and BorderColorBrush. 
    /// </summary>
    public class ApplicationTheme : BindableBase
    {
        /// <summary>
        /// Name
        /// </summary>
        private string name;
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                SetProperty(ref this.name, value);
            }
        }

        /// <summary>
        /// Color brush.
        /// </summary>
        private Brush colorBrush;
        public System.Windows.Media.Brush ColorBrush
        {
            get
            {
                return this.colorBrush;
            }
            set
            {
                SetProperty(ref this.colorBrush, value);
            }
        }

        /// <summary>
        /// Border brush
        /// </summary>
        private Brush borderColorBrush;
        public System.Windows.Media.Brush BorderColorBrush
        {
            get
            {
                return this.borderColorBrush;
            }
            set
            {
                SetProperty(ref this.borderColorBrush, value);
            }
        }
    }
}
